/*
 * Shows popup text that pops in, floats upward and then removes itself. Start picks colours and an
 * icon from newdoll, then newmission, then neither. It takes a slot from the shared static counter
 * Score_Logic.numofPopText and raises itself by that slot times gap. Update scales the text along
 * the Boing curve and eases it toward a target height. Once DPTime seconds have passed, Imdone
 * waits 0.8 seconds, gives the slot back and destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TextPop_Logic : MonoBehaviour {

	public Score_Logic importscore;
	private float gap=1f;
	
	public float DPTime;
	
	public string ShowText;
	
	public EasyFontTextMesh displaytxt;
		
	public Renderer newDollIcon;		
	public Renderer newMissionIcon;		
	
		
	private float timecounter;
	private float counter;
	public bool newdoll;
	public bool newmission;

	private bool killme;

	private float speed=0.2f;
	private float val;
	private float moveupamount;
			
public	TextPop_Logic() {
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		
		Score_Logic.numofPopText++;
		
		// The slot wraps after four, so a fifth popup reuses slot 1 and sits one unit up.
		if(Score_Logic.numofPopText>4)
			Score_Logic.numofPopText=1;
		
		if(newdoll)
		{
		displaytxt.FontColorTop = new Color(0,0,1,1);
		displaytxt.FontColorBottom = new Color(0,0,1,1);
		
			newDollIcon.enabled=true;		
			newMissionIcon.enabled=false;	
			
		}
		else if(newmission)
		{
		displaytxt.FontColorTop = new Color(1f,0.77f,0.99f,1f);
		displaytxt.FontColorBottom = new Color(0.87f,0.44f,1,1);		
		
				
			newMissionIcon.enabled=true;		
			newDollIcon.enabled=false;		
		}		
		else
		{
		displaytxt.FontColorTop = new Color(1,1,0,1);
		displaytxt.FontColorBottom = new Color(1,0.48f,0,1);
		
			newDollIcon.enabled=false;								
			newMissionIcon.enabled=false;
		}
		
		// The target is taken before the gap offset is applied, and Update adds gap again. With
		// slot 2, the popup starts 2 up and comes to rest 1.5 + 2 above its spawn point.
		moveupamount=transform.position.y+1.5f;
		
		displaytxt.transform.localScale=Vector3.zero;
		killme=false;
		timecounter = Time.time;
		displaytxt.Text=ShowText;
		
		// gap starts at 1, so the slot number itself becomes the offset; for example, slot 3 gives
		// a gap of 3.
		gap=Score_Logic.numofPopText*gap;
		transform.position =new Vector3(transform.position.x,
										transform.position.y+gap,
										transform.position.z);
	}
	
	// Update is called once per frame
	public virtual void  Update (){
	counter = Time.time-timecounter;
	var boingscale =Boing(0,0.6f,counter);	
	displaytxt.transform.localScale=new Vector3(boingscale*1.8f,1,boingscale);
	
	//move up
	float newy = Mathf.SmoothDamp(transform.position.y, moveupamount + gap, ref val,speed);
	transform.position =new Vector3(transform.position.x,
									newy,
									transform.position.z);
	
	// killme makes sure Imdone is started only once, even though the counter stays past DPTime on
	// every later frame.
	if(counter>DPTime && killme==false)
	{
		killme=true;
		StartCoroutine(Imdone());
	}
	}
	public virtual float Boing (float start, float end, float value){
 value = Mathf.Clamp01( value );
 // At 0 this yields 0, and at 1 it yields sin(8π)·0 + 1 = 1, wobbling in between. So the scale
 // settles at 0.6 after one second, with x stretched by 1.8.
 value = ( Mathf.Sin( value * Mathf.PI * (8 * value * value * value) ) * Mathf.Pow( 1 - value, 1.3f ) + value ) * (1 + 1.2f * (1 - value));
 return start + (end - start) * value;

}

	public virtual IEnumerator Imdone ()
	{
		//pause then destroy
		yield return new WaitForSeconds(0.8f);
		
		
		// The guard keeps the shared counter from dropping below zero.
		if(Score_Logic.numofPopText>=1)
			Score_Logic.numofPopText--;
		
		
		if(newDollIcon.enabled)
			newDollIcon.enabled=false;
		else if(newMissionIcon.enabled==true)
			newMissionIcon.enabled=false;
		
		
		Destroy(gameObject);
	}
	public virtual void Main (){}
}
