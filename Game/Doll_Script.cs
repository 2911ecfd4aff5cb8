/*
 * Drives one prize doll from spawn to removal. Start hides it for the first moment of its fall,
 * may attach a special-effect particle and a mission marker, and each physics step then turns the
 * marker, reveals the doll below a height, tracks its distance to the hook for drop and talk
 * sounds, and drops finished mission marks. Touching the HoleBottom trigger scores the doll,
 * updates Generator's counters and regen list, records new names in BlackBox collections saved to
 * PlayerPrefs, and destroys it. State is shared through static fields on Main_Ctrl, Score_Logic,
 * Generator and BlackBox.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Doll_Script : MonoBehaviour
{
	public bool immission;
	
	public Transform DollCenterPos;
	
	public GameObject MMarkObj;
	public GameObject missionMark;
	public GameObject MMarkTarget;
	
	public SphereCollider offCollider;
	
	/// <summary>
	/// Height below which CheckHeight reveals the hidden doll; set to 5 only in the constructor.
	/// </summary>
	private float showMe_Max_height;
	
    public AudioSource audio_source_Doll = null;
    public AudioClip fx_faildrop = null;
    public AudioClip fx_sucessdrop = null;
    public AudioClip fx_dolltalk = null;
    private bool stoptalk;
	
	public GameObject Hook_Pos; // Interact with Doll's sound clip.
	private float safefallheight = 3f;
	private float mindisfromhook = 2.1f;
	

	/// <summary>
	/// Step of DollDropSoundChecker: 0 waits for the doll to be carried near the hook, 1 waits for
	/// it to leave the hook, 2 plays a sound and returns to 0.
	/// </summary>
	private int dropcheckstep = 0;
	private float dis_hook = 0;
	
	private Vector3 MMarkTargetPos;
	private float mspeed = 0.3F;
	private float mvel;
	
	private Renderer[] renderers;
	
	private bool imready = false;
	
	public Score_Logic importscore;
	public Generator importgen;
	public Main_Ctrl importmain;
	public BlackBox importblackbox;
	public GameObject mainsctobj;
	
	public GameObject sp_particle;
	public int myidnum;
	public string names;
	public string names_ko;
	public string names_jp;
	public string guide;
	public string guide_ko;
	public string guide_jp;
	public int char_score;
	public bool im_sp;
	public float sp_y_pos_fix = 0.5f; // Specail Effect Location Fix for Y IDK.
	public float sp_z_pos_fix;
	
	
	/// <summary>
	/// Set on the first HoleBottom contact so later trigger hits in the same fall never score
	/// twice.
	/// </summary>
	private bool imdone;

    public Doll_Script()
    {
        showMe_Max_height = 5f;
        safefallheight = 3f;
        mindisfromhook = 2.1f;
        mspeed = 0.3f;
        sp_y_pos_fix = 0.5f;
    }

	public virtual void Awake(){
		
		// If no object has this name, importmain keeps whatever value the Inspector gave it.
		mainsctobj = GameObject.Find("XXX Script XXX");
		
		if (mainsctobj != null){
			
			importmain = mainsctobj.GetComponent<Main_Ctrl>();
		
		}
		
	}

    public virtual void Start()
    {

		bool missionnotdone = true;
		
        // Special dolls only count as special in the scene named 3_MainGame.
        if (Application.loadedLevelName != "3_MainGame")
        {
            im_sp = false;
        }
		
        dropcheckstep = 0;
        GameObject dollfxsource = GameObject.Find("FX Sound Sources/FX Source For Doll");
        audio_source_Doll = dollfxsource.audio;
        Hook_Pos = GameObject.Find("Hook Group/Rope_B/Hook Rotation Point/Hook Connector");
				
		imready = false; // doesn't show doll at the first start of falling

		// The coroutine runs up to its first yield right now, so renderers is filled and hidden
		// before CheckHeight first reads it.
		StartCoroutine(FallStartAction());
		
		
		
		// SP Color Effect Will Show Between Player and Prize
		
		if (im_sp == true){
        
            float tempX = transform.position.x;
            float tempY = transform.position.y + sp_y_pos_fix;
            Vector3 tempV3 = transform.position;
            
            // Example: doll at (0, 2, 1) with fixes 0.5 and 0 puts the particle at (0, 2.5, 1);
            // parenting makes it follow and die with the doll.
            Vector3 sp_particle_pos = new Vector3(tempX, tempY, tempV3.z + sp_z_pos_fix);
			GameObject setspininstance = UnityEngine.Object.Instantiate(sp_particle, sp_particle_pos , Quaternion.identity) as GameObject;
			setspininstance.transform.parent = transform; // parenting the particle
		}
		
		immission = false;
		bool inmissionlist = false;
			
		if (Main_Ctrl.RecentMissionisDone == false){
		// check mission for dolls
			
			int tempint = 0;
			
			// Every matching list entry spawns a marker one unit above DollCenterPos and parents
			// it there so it moves with the doll.
			for (tempint = 0; tempint < BlackBox.MissionCNameList.Length; tempint++){
				if (names == BlackBox.MissionCNameList[tempint]){
					Vector3 temvec3 = DollCenterPos.position;
					float tempmX = temvec3.x;
					float tempmY = DollCenterPos.position.y + 1;
					Vector3 tempmV3 = DollCenterPos.position;
					
                    Vector3 missionMark_pos = new Vector3(tempmX, tempmY, tempmV3.z);
					
					missionMark = ((GameObject) (UnityEngine.Object.Instantiate(MMarkObj, missionMark_pos, Quaternion.identity)));
					
					missionMark.transform.parent = DollCenterPos;
					
					inmissionlist = true;
				}
			}
			
			// A name already in the done list cancels the mission even if it is in the mission
			// list.
			for (tempint = 0; tempint < BlackBox.DoneMissionNames.length; tempint++){
				string donename = BlackBox.DoneMissionNames[tempint].ToString();
					
				if (names == donename){
					
					missionnotdone = false;
					
                }
			}
			
			// The doll is a mission target only when listed and not yet done.
			if (inmissionlist == true && missionnotdone == true){
				immission = true;
			}
			
		}
		
		imdone = false;

	}

	private bool MMarkDoOnce = false;
	private float targetangle;
	/// <summary>
	/// Marker tilt in degrees moves between Min 25 for top view and Max 85 otherwise, by speed 1
	/// per physics step.
	/// </summary>
	private float Max = 85;
	private float Min = 25;
	private float swangel;
	private float speed = 1f;

	public void MMarkAction(){
		
		
		
		if (immission == true && missionMark != null){
			
			// The first call starts the angle at the end matching the current view, so the marker
			// does not sweep on spawn.
			if (MMarkDoOnce == false){
				
				if (importmain.currenttopviewpos == true){
					targetangle = Min;
				}else{
					targetangle = Max;
				}
				
				MMarkDoOnce = true;
				
			}
			
			// Aim from the marker toward MMarkTarget, then tilt back by targetangle about X; a
			// view switch from 85 to 25 takes 60 physics steps.
			Quaternion rot = Quaternion.LookRotation(MMarkTarget.transform.position - missionMark.transform.position);
			
			if (importmain.currenttopviewpos == true){
				
				targetangle -= speed;
				
				if (targetangle < Min){
					targetangle = Min;
				}
				
			}else{
				
				targetangle += speed;
				
				if (targetangle > Max){
					targetangle = Max;
				}
				
			}
			
			rot = rot * Quaternion.Euler(targetangle * -1, 0, 0);
			
			DollCenterPos.rotation = rot;
			
			// Spins the marker 8 degrees about its own Y axis every physics step.
			missionMark.transform.Rotate(0,8,0);
		}
	}


    public virtual void FixedUpdate()
    {

        MMarkAction();

        CheckHeight();

        DollDropSoundChecker();
        if (BlackBox.mission_new_on && immission == true){

            KillMissionMark();

        }

        // Marks are removed for any doll whose name appears among done missions, checked on every
        // step.
        for (int i = 0; i < BlackBox.DoneMissionNames.length; i++){

            if (names == (string)BlackBox.DoneMissionNames[i]) {
                
                KillMissionMark();
                
            }



        }

    }
	

    public virtual void KillMissionMark()
    {
        immission = false;
        UnityEngine.Object.Destroy(missionMark);
        missionMark = null;
    }
	

    public virtual void OnTriggerEnter(Collider hit)
    {

        // The second test uses Unity's object bool, which is also false for a destroyed collider.
        if((offCollider != null) && offCollider) {

            // A doll touching a CheckStucker area loses offCollider and, 1.5 seconds later, has
            // its capsule shrunk.
            if (hit.gameObject.tag == "CheckStucker"  && !imdone ) {
                offCollider.enabled = false;
                StartCoroutine(StuckPreventer());
            }

        }

        if (hit.gameObject.tag == "HoleBottom" && !imdone ){

            imdone = true;

            // Score values are handed over only while the game is not over; the doll is still
            // counted and removed.
            if (!Score_Logic.gameover)  {

                Score_Logic.ch_in_point = char_score;
                Score_Logic.ch_name = names;
            }

            // The doll named SandTimmer only flags extra time and skips counters, regen and
            // collections.
            if (names == "SandTimmer"){
                if (!Score_Logic.timeover) { Score_Logic.sandtimmerisin = true; }
            } else { 
                Generator.numoffall++;


				if (im_sp == true){
					Score_Logic.its_Sp = true;
					Generator.spcounter--;
					Score_Logic.speccounter++;
					
					if (Generator.spcounter < 0){
						
						Generator.spcounter = 0;
						
					}
				}
				
                // numoffall is one-based here: the third doll to fall writes its myidnum into
                // regenlist[2].
                Generator.regenlist[Generator.numoffall - 1] = myidnum;

                // Example: numofgen 10 and regenlefttriggernum 3 start regeneration once the
                // eighth doll falls.
                if ((Generator.numoffall > Generator.numofgen - Generator.regenlefttriggernum && !Score_Logic.timeover))
                {
                    Generator.regenstart = true;
                }

                importmain.CheckMissioninGame(names);

                AddChCollection();

                if (im_sp == true) { SPAddChCollection(); }
            }

            UnityEngine.Object.Destroy(gameObject);
        }

    }


    public virtual IEnumerator StuckPreventer()
    {
        yield return new WaitForSeconds(1.5f);

        // Unity's null check is also true once the doll is destroyed during the wait, so no
        // collider lookup happens then.
        if (this != null)
        {
            GetComponentInChildren<CapsuleCollider>().height = 0.05f;
        } 
    }


    /// <summary>
    /// Copies the current list, counts entries equal to names, and only when none match appends the
    /// name, rebuilds the array and saves it comma-joined; ["A","B"] plus "C" saves "A,B,C".
    /// </summary>
    public virtual void SPAddChCollection() {

        int length = BlackBox.SpChCollection.Length;
        int matchcount = 0;
        UnityScript.Lang.Array templist = new UnityScript.Lang.Array(length);
        
        string savestring = null;
        int i = 0;
        for (; i < length; i += 1)
        {
            if (names == BlackBox.SpChCollection[i])
            {
                matchcount++;
            }

            templist[i] = BlackBox.SpChCollection[i];
        }

        if (matchcount == 0)
        {
            Score_Logic.newdollfound = true;
            BlackBox.doll_new_on = true;


            templist.Push(names);

            // Changes Sp Collections ----


            BlackBox.SpChCollection = new string[templist.length];

            for (i = 0; i < templist.length; i += 1)
            {
                string item = (string)templist[i];
                BlackBox.SpChCollection[i] = item;

                if (i == 0){
                    savestring = item;
                } else { savestring = savestring + "," + item; }
            }

            PlayerPrefs.SetString("Lo_SPCCollection", savestring);
        }

    }


    /// <summary>
    /// Same as SPAddChCollection but for the regular collection and the Lo_CCollection key.
    /// </summary>
    public virtual void AddChCollection()
    {

        int length = BlackBox.ChCollection.Length;
        int matchcount = 0;
        UnityScript.Lang.Array templist = new UnityScript.Lang.Array(length);
        string savestring = null;
        int i = 0;
        for (; i < length; i += 1)
        {
            if (names == BlackBox.ChCollection[i])
            {
                matchcount++;
            }

            templist[i] = BlackBox.ChCollection[i];
        }

        if (matchcount == 0)
        {

            Score_Logic.newdollfound = true;
            BlackBox.doll_new_on = true;

            templist.Push(names);

            // Changes Ch List ----


            BlackBox.ChCollection = new string[templist.length];

            for (i = 0; i < templist.length; i += 1)
            {
                string item = (string)templist[i];
                BlackBox.ChCollection[i] = item;
                if (i == 0)
                {
                    savestring = item;
                }
                else
                {
                    savestring = savestring + "," + item;
                }
            }


            PlayerPrefs.SetString("Lo_CCollection", savestring);

        }
    }
	
	
	/// <summary>
	/// Enables collisions within layer 9 for all objects, hides every child renderer, and raises
	/// drag to 1.5 for 0.2 seconds before restoring the doll's own drag.
	/// </summary>
	public virtual IEnumerator FallStartAction(){
		
		Physics.IgnoreLayerCollision(9, 9, false);
		float tempdrag = gameObject.GetComponent<Rigidbody>().drag;
		
		gameObject.GetComponent<Rigidbody>().drag = 1.5f;
		
		renderers = gameObject.GetComponentsInChildren<Renderer>();
		
		int i = 0;
		
		for (i = 0; i < renderers.Length; i++ ){
			
			renderers[i].enabled = false;
		}
		
		yield return new WaitForSeconds(0.2f);
		
		gameObject.GetComponent<Rigidbody>().drag = tempdrag;
		
	}
	

	public virtual void CheckHeight()
    {
        if (false == imready)
        {
            // Reveals the doll once y is between -2 and showMe_Max_height; imready is set inside
            // the loop, so a doll with no renderers keeps checking.
            if (transform.position.y < showMe_Max_height) { if (transform.position.y > -2){

                for (int i = 0; i < renderers.Length; i += 1) {
                    renderers[i].enabled = true;
                    imready = true;
                }


            }}

        }

        // A doll falling below -2.5 counts as fallen and is removed without scoring.
        if (transform.position.y < -2.5f) {


            Generator.numoffall++;

            UnityEngine.Object.Destroy(gameObject);

        }
    
	}
	

    public virtual void DollDropSoundChecker()
    {
        if (Application.loadedLevelName == "3_MainGame")
        {
			
	        dis_hook = Vector3.Distance(Hook_Pos.transform.position, transform.position);
		
	        // Step 0 moves to 1 only while the game has started, the doll is above safefallheight
	        // and it is within mindisfromhook of the hook connector.
	        if (dropcheckstep == 0){
	            if (transform.position.y <= safefallheight){
	            }else{
	                if (Score_Logic.gamestart){
	                    if (dis_hook >= mindisfromhook){

	                    } else {
	                        dropcheckstep = 1;
	                    }
	                }else{
	                }
	            }
	        }
	
	        if (dropcheckstep == 1){
	            if (dis_hook >= mindisfromhook){

	                dropcheckstep = 2;
	            }	
	        }
	
	        // Leaving the hook plays the fail clip unless Main_Ctrl.rewindisdone is true; example:
	        // lifted to y 3.5 at 1.8 from the hook, then 2.3 away, plays once.
	        if (dropcheckstep == 2){
	            if (Main_Ctrl.rewindisdone == false){
					audio_source_Doll.loop = false;
	                audio_source_Doll.PlayOneShot(fx_faildrop, BlackBox.fxsoundvol);
	            }else{
	                audio_source_Doll.PlayOneShot(fx_sucessdrop, BlackBox.fxsoundvol);
	            }
	            dropcheckstep = 0;
	        }
	
	        // A new DollTalks coroutine starts on every physics step in this scene.
	        StartCoroutine(DollTalks());
        }
    }
	

    /// <summary>
    /// Plays the talk clip once while the hook is gripping and the doll is within 1.9 of it and
    /// below safefallheight; stoptalk blocks repeats until the doll is over 2.1 away and low, then
    /// clears after one second.
    /// </summary>
    public virtual IEnumerator DollTalks()
    {
        if (Main_Ctrl.hookisgrap) {

            if (dis_hook >= mindisfromhook - 0.2f) {

            } else {
                if (transform.position.y >= safefallheight) {

                } else {
                    if (stoptalk) { } else {
                        if (stoptalk == false) {
                            audio_source_Doll.PlayOneShot(fx_dolltalk, BlackBox.fxsoundvol);

                            stoptalk = true;
                        }
                    }

                }
            }
        }

        if (dis_hook <= mindisfromhook){  } else { if (transform.position.y >= safefallheight) {  } else { if (stoptalk) {
            yield return new WaitForSeconds(1f);
            stoptalk = false;
        } } }
    }
}
