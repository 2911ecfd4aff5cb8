/*
 * Spawns a batch of doll prefabs one at a time at random points inside one of two rectangular
 * areas, and may add a sand timer item at the end. Start resets the shared static counters and
 * raises genstart, and Update then starts the GeneratingModel coroutine once. When another script
 * raises the static regenstart flag before time runs out, Update shows a bonus-time popup and
 * briefly enables the blocker colliders. It then respawns as many models as numoffall counted. The
 * static fields are shared by every Generator instance and open to other scripts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Generator : MonoBehaviour {
   public GameObject GameCamera;

   public int GenNum = 0;
   public int ReGenTriggerNum = 0;
   public static int numofgen = 0;
   public static int regenlefttriggernum = 0;
   float SP_gen_addper = 1.0f;
	
   public float genfrequencytime= 0.2f;
   
   public int spcounterlimit = 1;
   public Transform genpoint;
   Vector3 prevgenpos= Vector3.zero;
   

   public GameObject[] model;
   public static int targetnum = 0;
   public static int[] regenlist;
   public Transform genmodelgroup;
   public static int numoffall = 0;

   public int idnum = 0;

   bool genstart = false;
   public static bool regenstart = false;
   public static bool genisdone = false;

   int modelnum = 0;
   int selectmodelnum = 0;
   bool regenisdone = true;
   int orinumofgen = 0;

   public static int spcounter = 0;

   public GeneratorPositionLimit1 gn1poslimit;
   public GeneratorPositionLimit2 gn2poslimit;

   //Blocker
   public Collider regenblocker;

   //CtCover
   public Collider holecover;

   float cur_sp_persent;
   float cur_st_persent;
   float sp_randomvalue;
   float st_randomvalue;

   int sandtimmercounter =0;

   public GameObject sandtimmeritem;

   public BlackBox importblackbox;
   public Score_Logic importscore;

   int usingTimeItem;

   //------------scriptBase------------------------
   public Generator()
   {
   gn1poslimit=new GeneratorPositionLimit1();
   gn2poslimit=new GeneratorPositionLimit2();
   }
   

	//---------유니티 오버라이딩 부류---------------

   public void Start () {

	sandtimmercounter =0;

	if (BlackBox.TimmerisOn == true)
		usingTimeItem=1;
	else
		usingTimeItem=0;

	// The blocker stays off until a respawn turns it on through RegenBlocker.
	regenblocker.collider.enabled= false;

	prevgenpos = genpoint.position;

	spcounter = 0;

	numofgen = GenNum;
	regenlefttriggernum = ReGenTriggerNum;
	orinumofgen = numofgen;
	regenstart =false;

	// The respawn id list is sized to the original batch count.
	regenlist = new int[numofgen];
	idnum = 0;

	genstart = true;
	genisdone = false;

	targetnum = 0;
	numoffall = 0;

	}
	
	public void Update ()
	{

	if (regenstart == true && Score_Logic.timeover==false)
	{
	Score_Logic.bonustimeison=true;
	string popupScoreStg = "BONUS TIME" +"\n"+ "+15 sec." ;
    importscore.PopTextShow(new Vector3 	(0f,	-3.18f,	0f), popupScoreStg, 3f, false, false);

	StartCoroutine(RegenBlocker());

	// A respawn makes one model for each counted fall, then clears the fall count for the next
	// round.
	numofgen = numoffall;
	numoffall = 0;
  
	genstart = true;
	regenstart = false;
	regenisdone = false;
	}

    if (genstart == true)
    {
	genisdone = false;
	StartCoroutine(GeneratingModel());
	genstart = false;
	}

	}

   //--------------커스템 함수 부류-----------------

  
    public IEnumerator GeneratingModel()
    {
	
	// Integer Random.Range excludes its upper bound, so with GenNum 5 the target is 1 to 5.
	targetnum = Random.Range( 1 , orinumofgen+1);

	// One roll serves the whole batch, so either every model is eligible for special status or
	// none is.
	sp_randomvalue = Random.Range(0f,100f);
	// The special chance rises by one point per level and is capped at 20, so level 8 gives 8
	// percent.
	cur_sp_persent =Mathf.Min(20,SP_gen_addper * BlackBox.curLevel);
	// The timer chance is 70 minus half the level, floored at 40, plus 30 with the time item;
	// level 10 gives 65, or 95 with the item.
	cur_st_persent =Mathf.Max(40,70- (BlackBox.curLevel*0.5f))+ (usingTimeItem*30);

	
		
	for (int i=0;i<numofgen;i++)
		{
		// A fresh batch counts ids upward, while a respawn reuses the ids stored in regenlist.
		if (regenisdone == true)
		idnum+=1;
		else
		idnum = regenlist[i];
	

		selectmodelnum = Random.Range(0, model.Length);

		// This moves genpoint before the model is spawned there.
		RandomSelect();

		GameObject genmodel = Instantiate(model[selectmodelnum], genpoint.position , genpoint.rotation) as GameObject;
		
		SP_Maker(genmodel);

		genmodel.transform.parent=genmodelgroup.transform;
		genmodel.GetComponent<Doll_Script>().myidnum =	idnum;
		genmodel.GetComponent<Doll_Script>().MMarkTarget = GameCamera;
  

  

         

        yield return new WaitForSeconds(genfrequencytime);

         }



		st_randomvalue = Random.Range(0f,100f);
		if (cur_st_persent <0)
		cur_st_persent = 0f;

		// At most six timers appear per Start, because sandtimmercounter is only reset there.
		if(st_randomvalue<=cur_st_persent && sandtimmercounter<6)
		{
        GameObject genmodel = Instantiate(sandtimmeritem, genpoint.position , genpoint.rotation) as GameObject;
		genmodel.transform.parent=genmodelgroup.transform;
		// Id 100 marks the timer item apart from dolls.
		genmodel.GetComponent<Doll_Script>().myidnum = 100;

		sandtimmercounter +=1;
		}

		genisdone = true;
		regenisdone = true;
		regenstart = false;
		// Restores the batch size after a respawn changed it.
		numofgen = orinumofgen;

    }

   public void SP_Maker(GameObject ch_obj)
   {

    // Special status is granted until spcounter reaches spcounterlimit; spcounter is reset only in
    // Start.
    if (sp_randomvalue <=cur_sp_persent && spcounter<spcounterlimit)
      {     
      ch_obj.GetComponent<Doll_Script>().im_sp = true;
      spcounter++;
	  
	  }       

      else
	  {
      ch_obj.GetComponent<Doll_Script>().im_sp = false;
	  }
   }

   public void RandomSelect()
   {

   // A coin flip picks the area, and the height of genpoint never changes.
   if(Random.Range(0,2)<1)
	{
	genpoint.position = new Vector3 (Random.Range(gn1poslimit.minx, gn1poslimit.maxx),
									genpoint.position.y,
									Random.Range(gn1poslimit.minz, gn1poslimit.maxz));
	}
	else
	{
	genpoint.position = new Vector3(Random.Range(gn2poslimit.minx, gn2poslimit.maxx),
									genpoint.position.y, 
									Random.Range(gn2poslimit.minz, gn2poslimit.maxz));
	}

   }

    /// <summary>
    /// Both colliders stay enabled for two seconds during a respawn.
    /// </summary>
    public IEnumerator RegenBlocker()
    {
      regenblocker.collider.enabled= true;
	  holecover.collider.enabled= true;
      yield return new WaitForSeconds(2);
      regenblocker.collider.enabled= false;
	  holecover.collider.enabled= false;
    }

}
