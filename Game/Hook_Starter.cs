/*
 * Configures the hook at scene start. Awake publishes the child Animation to Main_Ctrl. Start then
 * applies the texture and connects the hook's hinge to the named connector. It also sets the child
 * hinge springs, scales the hook, limits both rope hinges, and finally computes ratings for the
 * inspector values.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Hook_Starter : MonoBehaviour {
	public string sethookname;
	public float sethookpickpower;
	public float setSidearmPower;
	public float sethooksize;
	public float setstability;
	private float maxrate = 8f;
	private float minpower = 800;
	private float minsize = 0.18f;
	private float minstability = 60F;
	
	private float maxpower = 6000;
	private float maxsize = 0.4f;
	private float maxstability = 1;

	public int powerrate;
	public int sizerate;
	public int stabilityrate;
	
	public Texture hooktextures;
	public Material hookmaterial;
	
	private Main_Ctrl importmainctrl;
	
	private GameObject Connecter;
	private GameObject Rope_A;
	private GameObject Rope_B;

	void Awake () {
		Main_Ctrl.pickingani = GetComponentInChildren<Animation>();
	}
	

	void Start () {
		hookmaterial.mainTexture = hooktextures;
		
		Connecter = GameObject.Find("Hook Group/Rope_B/Hook Rotation Point/Hook Connector");
		
		Rope_A =GameObject.Find("Hook Group/Hook Upper Link/Middle Link");
		Rope_B = GameObject.Find("Hook Group/Rope_B");

		GetComponent<Rigidbody>().hingeJoint.connectedBody = Connecter.GetComponent<Rigidbody>();
		
		Component[]	hinges = GetComponentsInChildren<HingeJoint>();

		foreach (HingeJoint hj in hinges){
			
			JointSpring tempJSpring  =  hj.spring;
			tempJSpring.spring = sethookpickpower;
			hj.spring = tempJSpring;
						
			// SideHook first receives the pick power like every hinge, then has it replaced by the
			// side-arm power.
			if (hj.name == "SideHook"){
				
				JointSpring tempJSpring2  =  hj.spring;
				tempJSpring2.spring = setSidearmPower;
				hj.spring = tempJSpring2;
				
			}
			
		}
		
		transform.localScale = new Vector3(sethooksize,sethooksize,sethooksize);

		
        // JointLimits is a struct, so each edited copy must be assigned back; setstability 30
        // gives limits of -30 to 30 degrees.
        JointLimits tempjointlimit = Rope_A.GetComponent<Rigidbody>().hingeJoint.limits;
		
		tempjointlimit.min = setstability * -1;
		Rope_A.GetComponent<Rigidbody>().hingeJoint.limits = tempjointlimit;
		
		
        JointLimits tempjointlimit2 = Rope_A.GetComponent<Rigidbody>().hingeJoint.limits;
		
		tempjointlimit2.max = setstability;
		Rope_A.GetComponent<Rigidbody>().hingeJoint.limits = tempjointlimit2;
		
		
        JointLimits tempjointlimit3 = Rope_B.GetComponent<Rigidbody>().hingeJoint.limits;
		
		tempjointlimit3.min = setstability * -1;
		Rope_B.GetComponent<Rigidbody>().hingeJoint.limits = tempjointlimit3;
		
        JointLimits tempjointlimit4 = Rope_B.GetComponent<Rigidbody>().hingeJoint.limits;
		
		tempjointlimit4.max = setstability;
		Rope_B.GetComponent<Rigidbody>().hingeJoint.limits = tempjointlimit4;
		
		
		GetHookAutoRate();
	}
	
	public virtual void GetHookAutoRate () {
		

		// Maps a value linearly so its minimum gives 1 and its maximum gives 9, truncated; power
		// 3400 gives 8/5200*2600+1 = 5.
		powerrate = (int)((maxrate / (maxpower - minpower) * (sethookpickpower - minpower)) + 1);
		
		sizerate = (int)((maxrate / (maxsize - minsize) * (sethooksize - minsize)) + 1);
		
		// Stability is inverted: 60 is the low end and 1 the high end, so setstability 30.5 gives
		// 8/59*29.5+1 = 5.
		stabilityrate = (int)((maxrate / (minstability - maxstability) * (minstability - setstability)) + 1);
	}
	

}
