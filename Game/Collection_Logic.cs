/*
 * Runs a collection screen with two tabs: a scrollable character list built at start from prefabs
 * and textures, and a mission tab of selectable entries with a mission-select popup, a completion
 * popup and an error message popup. Each frame, Update raycasts from the main camera and,
 * depending on which popup or tab group is active, starts the ButtonAction coroutine. ButtonAction
 * plays a sound, keeps the button enlarged until the mouse is released, then switches tabs, opens
 * popups or loads scenes. Two flags gate input: buttonisready blocks new presses until release,
 * and buttonIsReady is false while a list or scrollbar drag runs. ScrollAction then eases the list
 * container toward a target Y and keeps the scrollbar thumb and end indicators in step, with game
 * state kept in static BlackBox fields and PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Collection_Logic : MonoBehaviour {

	public GameObject MissionSelectPopGroup;
	public Transform MSP_XButotn;
	public TextMesh MSP_Mission_NumText;
	public TextMesh MSP_Mission_NameText;
	public Renderer MSP_Doma;

	public GameObject MessagePop;
	public Transform MessageXbutton;
	public TextMesh MessageText;
	public Renderer CCUpdateIcon;
	public Renderer MissionUpdateIcon;

	public Multi_Lang_Set importlang;
//==============================

	public static int missiontotalnum = 0;
	//ch list setting

	//Import parts
	public BlackBox importblackbox;
	public Mission_Logic importmission;
	/// <summary>
	/// Indexed in step with chTextureArray in MakeChList, so it needs at least as many entries as
	/// that array.
	/// </summary>
	public GameObject[] ChPrefabs;//for set using list lets be use just one GameObjects. but the number of GameObjects are use on counting line!
	//Sound List
	public AudioSource missionaudio;
	public AudioClip click0;//button bridge
	public AudioClip cancel_fx;//cancel button
	public AudioClip scrollhitsound;

	//normal parts
	public Transform Xbutton;
	//scroll parts
	public GameObject scroll_group;
	public Transform Scroll_Touch_Area;
	public Transform Scroll_Button;
	public Transform Scroll_Base;
	public GameObject Scroll_Mask;
	public Renderer Top_Limit_Indicator;
	public Renderer Bottom_Limit_Indicator;
	/// <summary>
	/// World Y range the scrollbar thumb is clamped to; it also converts thumb position to a
	/// percentage and back.
	/// </summary>
	private float Sc_Up_Limit = 31.7f;
	private float Sc_Down_Limit = -83.76f;

	/// <summary>
	/// Vertical world gap between list rows, and the scale of the scroll range
	/// list_space*(listNum-2); with 10 textures that range is 44*8 = 352.
	/// </summary>
	private float list_space = 44.0f;
	private int listNum;
	private float curScroll_Y_Pos;
	private bool scroll_touch_on;
	private bool scroll_button_touch_on;//스크롤바 입력시
	private bool ScrollButtonPartOn;//스크롤바 부분 조작.
	private float scrollpercent;
	/// <summary>
	/// SmoothDamp smoothing time; a list drag lowers it to 0.05 and restores it from oriscrollspeed
	/// on release.
	/// </summary>
	private float scrollspeed = 0.3f;
	private float oriscrollspeed;
	private float currenttarget;
	/// <summary>
	/// Target Y for targetfolder; currenttarget keeps the value it had when a list drag began.
	/// </summary>
	private float scrolltarget;
	//touche scroll parts
	private float Touch_Time;
	private float FirstTouchPos;
	private float TopBoardLimit;
	private float BottomBoardLimit;
	private float touch_move_dis;
	private float temptarget;
	private float MousePosTarget;
	/// <summary>
	/// Velocity passed by ref to SmoothDamp and carried across frames.
	/// </summary>
	private float scrollvel;
	/// <summary>
	/// False while a list or thumb drag is in progress, which keeps the drag setup in ScrollAction
	/// to its first frame.
	/// </summary>
	private bool buttonIsReady = true;//버튼 조작중이지 않음

	public GameObject ch_tab_group;
	public Transform chtab_button;
	public Texture[] chTextureArray;
	public GameObject chListBox;
	public Transform targetfolder;
	private GameObject listbox;
	private Vector3 list_position;
	public GameObject mi_tab_group;
	public Transform mitab_button;
	public GameObject[] Jupsis;
	private int Jupsi_select_num;
	public GameObject completepopup;
	public Transform Domafinal;
	public Transform completepopup_next_button;
	public TextMesh mission_next_buttonText;
	public TextMesh missionprize_Rubynumtxt;
	public EasyFontTextMesh mission_pop_title_num;
	//==============================
	public Camera maincamera;
	private RaycastHit hit;
	private Ray ray;
	/// <summary>
	/// Cleared by ButtonAction and drag starts, and set again in Update once the mouse is up and no
	/// drag is running.
	/// </summary>
	private bool buttonisready = true;//입력차단용. 버튼중복 방지임.
	//=============================
	private WWW missionpricecall;//서버에 미션보상 계산 요청.
	
	void Start () {
		MissionSelectPopGroup.SetActive(false);
		MessagePop.SetActive(false);
		missionaudio.volume = BlackBox.fxsoundvol;
		BlackBox.escisready = true;
		CheckUpdateIcons();

		//fix for dynamic ch list
		listNum = chTextureArray.Length;
		// Rows are instantiated before the tab groups are switched, so the new rows take the
		// character tab's active state.
		MakeChList(list_space);
		
		scroll_group.SetActiveRecursively(true);
		ch_tab_group.SetActiveRecursively(true);
		mi_tab_group.SetActiveRecursively(false);
		completepopup.SetActiveRecursively(false);
		// Entering from the storyboard acts as one press of the mission tab; clearing the flag
		// stops it repeating on later loads.
		if(BlackBox.directmission)
			{
				StartCoroutine(ButtonAction(mitab_button, click0, 0.5f));
				BlackBox.directmission = false;
			}//스토리보드에서 들어왔을때 처리' 이거 없으면 무슨 일이 일어날지몰라요'
	}
	
	void Update () {
		
		// Re-arms Escape only after the key is released; ButtonAction clears escisready, so a held
		// key fires one action.
		if(!Input.GetKey(KeyCode.Escape) && !BlackBox.escisready) BlackBox.escisready = true;
		// On the base screen Escape acts like the X button and returns to the main menu.
		if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready && !completepopup.active && !MissionSelectPopGroup.active) StartCoroutine(ButtonAction(Xbutton,cancel_fx,0.5f));				

		// The ray reaches 100 units, and hits are matched to buttons by comparing world positions,
		// not object identity.
		ray = maincamera.ScreenPointToRay(Input.mousePosition);
		if (Physics.Raycast (ray, out hit, 100))
			{
			// While the message or completion popup is shown, only its own button responds, and
			// the message popup is checked first.
			if(completepopup.active || MessagePop.active)
			{
			if(MessagePop.active)
			{	if(hit.transform.position == MessageXbutton.position && Input.GetMouseButton(0) && buttonisready) {
				StartCoroutine(ButtonAction(MessageXbutton, cancel_fx, 0.5f));}
			
			}
			else
			{//pop 일때 스크린으로 확인
			if(hit.transform.position == completepopup_next_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonAction(completepopup_next_button,click0,0.5f));
			
			}
						
			}
			else if(MissionSelectPopGroup.active)
			{
			// Escape closes the mission-select popup.
			if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)StartCoroutine(ButtonAction(MSP_XButotn,cancel_fx,0.5f));				

			if(hit.transform.position == MSP_XButotn.position && Input.GetMouseButton(0) && buttonisready) {
				
			
				StartCoroutine(ButtonAction(MSP_XButotn,cancel_fx,0.5f));}
			}
			else
			{
				
			//터치 이펙트 여부 결정
			if(ch_tab_group.active)
				{
					if(hit.transform.position == Scroll_Base.position && Input.GetMouseButton(0) && !scroll_touch_on) scroll_button_touch_on = true;
					if(hit.transform.position == Scroll_Touch_Area.position && Input.GetMouseButton(0) && !scroll_button_touch_on)
					{
							scroll_touch_on = true;
						}
				if(hit.transform.position == mitab_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonAction(mitab_button, click0, 0.5f));
				}
				
				
				if(mi_tab_group.active)
				{
					if(hit.transform.position == chtab_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonAction(chtab_button, click0, 0.5f));
				
				    // The hit entry's index is stored so ButtonAction can match and use the same
				    // entry after its delay.
				    for (int jpsCtrl = 0; jpsCtrl < Jupsis.Length; jpsCtrl++)
				    	{
				    		if(hit.transform.position == Jupsis[jpsCtrl].transform.position && Input.GetMouseButton(0) && buttonisready)
				    		{
								Jupsi_select_num = jpsCtrl;
				    			StartCoroutine(ButtonAction(Jupsis[Jupsi_select_num].transform,click0,0.5f));
							}
				    	}
				}
				
				}
			
			//버튼 클릭 대응
				
				if(hit.transform.position == Xbutton.position && Input.GetMouseButton(0) && buttonisready && !completepopup.active) StartCoroutine(ButtonAction(Xbutton,cancel_fx,0.5f));				
				

			}
				
		// Input unblocks only when the mouse is up and no drag is running.
		if(!Input.GetMouseButton(0) && buttonIsReady)
		{
			buttonisready = true;//입력차단 해제
			//버튼 조작시 입력차단을 하고, 마우스 뗄 때 입력 차단 해제.
		}		
		// Runs every frame, even without a hit, so easing continues after release.
		ScrollAction();//스크롤옵젝만 움직임.				
	}
	


/// <summary>
/// Clears both input flags, plays the sound, enlarges the button, waits for the clip length and
/// then for mouse release, and only after that acts on the button.
/// </summary>
IEnumerator ButtonAction (Transform buttonname, AudioClip clicksound, float enlargsize) {//버튼 입력에 따른 작동.


	BlackBox.escisready = false;
	buttonisready = false;//이 루틴을 실행되는 동안에는 button관련 icommand 입력 차단.
	missionaudio.clip = clicksound;
	missionaudio.Play();
	buttonname.localScale = new Vector3(buttonname.localScale.x + enlargsize, 1, buttonname.localScale.z + enlargsize);
	yield return new WaitForSeconds(clicksound.length);
		
	//재생 종료 후 루틴 시작
	while(Input.GetMouseButton(0))
		{
			yield return null;
		}
	buttonname.localScale = new Vector3(buttonname.localScale.x - enlargsize, 1, buttonname.localScale.z - enlargsize);//버튼 아이콘 처리.
	
	//========
		if(buttonname == Xbutton) {
		OffCharacterUpdateIcon();//캐릭터가 보유 카운트 아이콘을 끈다.
		OffMissionUpdateIcon();//미션 카운트 아이콘을 끈다.
		
			Application.LoadLevel("2_MainMenu");}//메인 씬으로 돌아감.
		else if(buttonname == chtab_button) {
			// Rebuilds the mission menu for the current mission before switching back to the
			// character tab.
			importmission.MenuListBuildByJupsi(BlackBox.curtMissionNum);
			OffCharacterUpdateIcon();//캐릭터가 보유 카운트 아이콘을 끈다.
			mi_tab_group.SetActiveRecursively(false);
			scroll_group.SetActiveRecursively(true);
			ch_tab_group.SetActiveRecursively(true);
			}
		else if(buttonname == mitab_button) {
			OffMissionUpdateIcon();//미션 카운트 아이콘을 끈다.
			scroll_group.SetActiveRecursively(false);
			ch_tab_group.SetActiveRecursively(false);
			mi_tab_group.SetActiveRecursively(true);
			//완료처리
			if(BlackBox.curtMissionNum == BlackBox.curtClearedMissionNum)
			{
				MissionFinishModeOnOff(true);
			}
			
			}
		else if(buttonname == completepopup_next_button){
			// The server request runs as its own coroutine, so the popup closes and SetNextMission
			// runs before the reply arrives.
			StartCoroutine(NextButtonAction());
			MissionFinishModeOnOff(false);
			}	
		else if(buttonname == MessageXbutton) Application.LoadLevel("5_Collection");
		else if(buttonname == Jupsis[Jupsi_select_num].transform){
			importmission.MenuListBuildByJupsi(Jupsi_select_num);
			// Shown number is one-based: entry 0 reads "Mission No. 1".
			MSP_Mission_NumText.text = "Mission No. "+(Jupsi_select_num+1);
			MSP_Mission_NameText.text = BlackBox.CurMissionName;
			importlang.SettingFontMat2(MSP_Mission_NameText, 2);

// With cleared number 3, entries 0 to 3 get the clear texture and entries from 4 get the empty
// one.
if(Jupsi_select_num > BlackBox.curtClearedMissionNum)
{
	MSP_Doma.material.mainTexture = importmission.DomaEmptyTexture[Jupsi_select_num];
} else{
	MSP_Doma.material.mainTexture = importmission.DomaClearTexture[Jupsi_select_num];
}

MissionSelectPopGroup.SetActive(true);

}
		else if(buttonname == MSP_XButotn)MissionSelectPopGroup.SetActive(false);

}

//==============================
//캐릭터목록 조절

public void MakeChList (float listspace)
{	
	string char_guide_Trans = null;
	string char_guide_description_Trans = null;
	string guideTemp = null;
	string[] devide_temp = new string[2];//초기화 안해 줄시 컴파일 에러 발생.
	
		// The first row sits at the template's position and each later row listspace lower; with a
		// template Y of 0 the rows land at 0, -44, -88.
		list_position = chListBox.transform.position;
		
	for (int scrolllist = 0;scrolllist < chTextureArray.Length;scrolllist++)
		{
		
		listbox = Instantiate (chListBox, list_position, Quaternion.identity) as GameObject;
		
		string DollCallNameRoma = ChPrefabs[scrolllist].GetComponent<Doll_Script>().names;
		
		string DollName;
		
	if(BlackBox.sysCountry == "KR")
	{
		guideTemp = ChPrefabs[scrolllist].GetComponent<Doll_Script>().guide_ko;
		// A guide holds a title and a description separated by ';'; index 1 is read, so each guide
		// needs a ';'. The description wraps at 13 for KR, 14 for JP and 12 otherwise.
		devide_temp = guideTemp.Split(";"[0]);
		char_guide_Trans = devide_temp[0];
		char_guide_description_Trans = importlang.FormatString2(devide_temp[1],13);		
		DollName = ChPrefabs[scrolllist].GetComponent<Doll_Script>().names_ko;
		}
	
		else if(BlackBox.sysCountry == "JP")
	{
		guideTemp = ChPrefabs[scrolllist].GetComponent<Doll_Script>().guide_jp;
		devide_temp = guideTemp.Split(";"[0]);
		char_guide_Trans = devide_temp[0];
		char_guide_description_Trans = importlang.JPSplitword(devide_temp[1],14);		
		DollName = ChPrefabs[scrolllist].GetComponent<Doll_Script>().names_jp;
		}
	else {
		guideTemp = ChPrefabs[scrolllist].GetComponent<Doll_Script>().guide;
		devide_temp = guideTemp.Split(";"[0]);
		char_guide_Trans = devide_temp[0];
		char_guide_description_Trans = importlang.FormatString2(devide_temp[1],12);		 
		DollName = DollCallNameRoma;
		}		
	
	TextMesh nametext = listbox.GetComponent<ChList_Logic>().nameText;
	TextMesh sushinametext = listbox.GetComponent<ChList_Logic>().sushiNameText;
	TextMesh desctext = listbox.GetComponent<ChList_Logic>().DescriptionText;

		nametext.text = importlang.AutoTrans(DollName, nametext, true, 0);
		
		sushinametext.text = char_guide_Trans;
		desctext.text = char_guide_description_Trans;
		
		importlang.SettingFontMat2(sushinametext,2);
		importlang.SettingFontMat2(desctext,2);
		
		listbox.GetComponent<ChList_Logic>().exText.text = "" + ChPrefabs[scrolllist].GetComponent<Doll_Script>().char_score + " P.";
		listbox.GetComponent<ChList_Logic>().picmaterial.material.mainTexture = chTextureArray[scrolllist];
		// A row is marked owned when its romanized name appears in ChCollection; the next loop
		// sets the special mark from SpChCollection.
		for  (int runway = 0;runway < BlackBox.ChCollection.Length;runway++)
		{
			if(DollCallNameRoma == BlackBox.ChCollection[runway]) {listbox.GetComponent<ChList_Logic>().picison = true;}
		}
		for  (int runway = 0;runway < BlackBox.SpChCollection.Length;runway++)
		{
			if(DollCallNameRoma == BlackBox.SpChCollection[runway]) {listbox.GetComponent<ChList_Logic>().imsp = true;}
		}//보유 캐릭여부 체크

		// Rows are parented to targetfolder, so moving that one transform scrolls the whole list.
		listbox.transform.parent = targetfolder;
		list_position.y = list_position.y - listspace;
		}

}
	
/// <summary>
/// Handles a list drag, a scrollbar-thumb drag and idle syncing, then eases targetfolder and
/// updates the indicators.
/// </summary>
public void ScrollAction()
{
	
	if(scroll_touch_on && Input.GetMouseButton(0))
		{
			// Runs on the first held frame only: it saves the speed, records the start Y and sets
			// the range 0 to list_space*(listNum-2).
			if(buttonIsReady)
			{
				OffCharacterUpdateIcon();
				
				buttonisready = false;
				ScrollButtonPartOn = false;
				oriscrollspeed = scrollspeed;
				currenttarget = scrolltarget;
				scrollspeed = 0.05f;
				Touch_Time = 0;
				FirstTouchPos = maincamera.ScreenToWorldPoint (Input.mousePosition).y;
				TopBoardLimit = list_space * (listNum-2);
				BottomBoardLimit = 0;
				buttonIsReady = false;
			}
			// Target is the start target plus the finger's travel, clamped to the range.
			touch_move_dis = maincamera.ScreenToWorldPoint (Input.mousePosition).y - FirstTouchPos;
			temptarget = currenttarget + touch_move_dis;
			Touch_Time += Time.deltaTime;
			if (temptarget > TopBoardLimit) temptarget = TopBoardLimit;
			else if (temptarget < BottomBoardLimit) temptarget = BottomBoardLimit;
			
			scrolltarget = temptarget;
						
		}
		else if (scroll_touch_on)//버튼 입력 차단.
		{
			// A release within 0.4 s counts as a flick: a 20 unit drag in 0.3 s moves the target
			// 100 from the start, clamped.
			if(Touch_Time < 0.4f)
			{
				temptarget = currenttarget + (touch_move_dis*5);
				if (temptarget > TopBoardLimit) temptarget = TopBoardLimit;
				else if (temptarget < BottomBoardLimit) temptarget = BottomBoardLimit;
			
				scrolltarget = temptarget;
				Touch_Time = 0;
			}		
			scrollspeed = oriscrollspeed;
			scroll_touch_on = false;
			buttonIsReady = true;
			buttonisready = true;
		}
	
		if(scroll_button_touch_on && Input.GetMouseButton(0))
		{
			
			if(buttonIsReady)
			{
				OffCharacterUpdateIcon();
				
				buttonisready = false;
				ScrollButtonPartOn = true;
				Scroll_Button.localScale = new Vector3(Scroll_Button.localScale.x + 1, 1, Scroll_Button.localScale.z + 1);

				missionaudio.clip = scrollhitsound;
				missionaudio.Play();
				buttonIsReady = false;
			}
			curScroll_Y_Pos = maincamera.ScreenToWorldPoint (Input.mousePosition).y;
			if(curScroll_Y_Pos > Sc_Up_Limit) curScroll_Y_Pos = Sc_Up_Limit;//상한
						else if (curScroll_Y_Pos < Sc_Down_Limit) curScroll_Y_Pos = Sc_Down_Limit;//하한

			Vector3 cScrollPos = Scroll_Button.position;
			cScrollPos.y = curScroll_Y_Pos;
			Scroll_Button.position = cScrollPos;
			// Maps thumb Y to 0 at Sc_Down_Limit and 100 at Sc_Up_Limit; Y = 31.7 gives
			// (-83.76-31.7)/115.46*-100 = 100.
			scrollpercent = (Sc_Down_Limit - curScroll_Y_Pos) / (Sc_Up_Limit - Sc_Down_Limit) * -100;
			
			// Equals R*(1-p/100) with R = list_space*(listNum-2): thumb at top gives 0, at bottom
			// R, and with R = 352 and p = 25 the result is 264.
			scrolltarget = ((list_space * (listNum-2)) * (scrollpercent/100) - (list_space * (listNum-2))) * -1;
		}
		else 
		{
			if(scroll_button_touch_on)
			{
				Scroll_Button.localScale = new Vector3(Scroll_Button.localScale.x - 1, 1, Scroll_Button.localScale.z - 1);

				scroll_button_touch_on = false;
				buttonIsReady = true;
				buttonisready = true;
			}
			
			// ScrollButtonPartOn stays true after a thumb drag, so the thumb keeps its dropped
			// spot until a list drag starts. Otherwise the thumb follows MousePosTarget from the
			// previous frame.
			if(!ScrollButtonPartOn)
			{
				Vector3 mScrollPos = Scroll_Button.position;
				mScrollPos.y = MousePosTarget;
				Scroll_Button.position = mScrollPos;
			}
		}

			
		float currentPos = Mathf.SmoothDamp(targetfolder.position.y, scrolltarget, ref scrollvel, scrollspeed);
		Vector3 cPos = targetfolder.position;
		cPos.y = currentPos;
		targetfolder.position = cPos;
		
		
		// 100 when the folder is at Y = 0 and 0 at Y = R; with R = 352 and Y = 88 it gives 75.
		float listpercent = ((list_space * (listNum-2) - targetfolder.position.y) / (list_space * (listNum-2))) * 100;
		
		// Adds Sc_Down_Limit to span*percent: 75% gives 115.46*0.75 - 83.76 ≈ 2.84.
		MousePosTarget = (Sc_Up_Limit - Sc_Down_Limit ) * (listpercent / 100) - Sc_Down_Limit * -1;
			
			if(ScrollButtonPartOn) SetLimitIndicator(this.scrollpercent);
			else SetLimitIndicator(listpercent);
				
}

/// <summary>
/// At 99.9 or more the top indicator hides, at 0.2 or less the bottom one hides, and in between
/// both show.
/// </summary>
public void SetLimitIndicator(float percentage)
{
	if(percentage >= 99.9f)
	{
	Top_Limit_Indicator.enabled = false;
	Bottom_Limit_Indicator.enabled = true;
	}
	else if(percentage < 99.9f && percentage > 0.2f)
	{
	Top_Limit_Indicator.enabled = true;
	Bottom_Limit_Indicator.enabled = true;
	}
	else if(percentage <= 0.2f)
	{
	Top_Limit_Indicator.enabled = true;
	Bottom_Limit_Indicator.enabled = false;
	}
		
}


/// <summary>
/// Asks the server with command 11 for the new ruby total and mission number, unless all missions
/// are done.
/// </summary>
public IEnumerator NextButtonAction()
{
	if(!BlackBox.AllMissionisDone)
	{
		string myAppId = BlackBox.curAppId;
		//현재 미션에 따라 적절한 코드를	제공하는 것은 서버에서 해줌.
		//미션 보상-루비 계산
		string calling = BlackBox.targetUrl+"?appid="+WWW.EscapeURL(myAppId)+"&command="+11;
		missionpricecall = new WWW(calling);
		yield return missionpricecall;
		// A transport error or the literal reply "Error" opens the message popup, whose X button
		// reloads the 5_Collection scene.
		if(!string.IsNullOrEmpty(missionpricecall.error) || missionpricecall.text == "Error")
		{
			MessageText.text = importlang.AutoTrans("GuidMsg3", MessageText, false, 0);
			MessagePop.SetActive(true);
		}
		else {
			string rawcallresult;	
			rawcallresult = missionpricecall.text;	
			// Reply is "rubies,mission"; int.Parse throws if either field is missing or not
			// numeric.
			string[] callresult = rawcallresult.Split(","[0]);
			int newrubynum = int.Parse(callresult[0]);
			BlackBox.ServerCurMission = int.Parse(callresult[1]);//서버의 curMission을 읽어옴.
			//여기서 체크해서 사기 방지한다.
			if(BlackBox.ServerCurMission != BlackBox.curtMissionNum+1) {
				BlackBox.curtMissionNum = BlackBox.ServerCurMission - 1;
				}
			
			// Prize is the difference from the stored total: 150 after 120 shows "+ 30".
			int missionprize = newrubynum - BlackBox.curRuby;//보상 산출
			BlackBox.curRuby = newrubynum;//보상 부여/
			missionprize_Rubynumtxt.text = "+ "+missionprize;
			}
		}
		
	}
	
	
	
/// <summary>
/// True fills and shows the completion popup; false clears saved mission progress, hides the popup
/// and advances to the next mission.
/// </summary>
public void MissionFinishModeOnOff(bool swt)
{
	if(swt){//보상 숫자 계산

	//미션 달라지면 여기

	if(BlackBox.curtMissionNum == 19 && BlackBox.curtClearedMissionNum == 19)
	{
		mission_next_buttonText.text = "All Clear";
		BlackBox.AllMissionisDone = true;
	}
	else mission_next_buttonText.text = "Next Mission";
	
	CCUpdateIcon.enabled = false;
	MissionUpdateIcon.enabled = false;
	
	
	// Shows progress one-based out of 20: cleared number 4 reads "5/20".
	mission_pop_title_num.Text = (BlackBox.curtClearedMissionNum+1) +"/20";
	
							Domafinal.renderer.material.mainTexture = importmission.DomaClearTexture [BlackBox.curtMissionNum];
							
					completepopup.SetActiveRecursively(true);
	}
	
	
	else
	{
//미션정보 저장.
		PlayerPrefs.DeleteKey("Lo_missionget");//미션 정보 저장.
		PlayerPrefs.DeleteKey("Lo_missionleft");//미션 정보 저장.
		BlackBox.mission_new_on = false;//업뎃아이콘 표시
		// Runs after mission_new_on is cleared, so the mission icon goes off.
		CheckUpdateIcons();
		completepopup.SetActiveRecursively(false);
		importmission.SetNextMission();//현재 미션 번호를 업데이트 해줌.
	}
}
//팝업 완료처리

//====================
//미션 체크 처리.
	
public void CheckUpdateIcons()
{
	// Icons mirror the BlackBox flags that are set elsewhere.
	if(BlackBox.doll_new_on) CCUpdateIcon.enabled = true;
	else CCUpdateIcon.enabled = false;
	
	if(BlackBox.mission_new_on) MissionUpdateIcon.enabled = true;
	else MissionUpdateIcon.enabled = false;
}
	
/// <summary>
/// Acts only when the icon is visible, so the flag and PlayerPrefs are written once per change.
/// </summary>
public void OffCharacterUpdateIcon()//캐릭터가 가 획득한 아이콘을 끈다.
{
	if(CCUpdateIcon.enabled)
		{
			CCUpdateIcon.enabled = false;
			BlackBox.doll_new_on = false;
			PlayerPrefs.SetInt("Lo_chupdateicon",0);
		}
}

public void OffMissionUpdateIcon()//미션 업데이트 아이콘을 끈다.
{
	if(MissionUpdateIcon.enabled)
		{
			MissionUpdateIcon.enabled = false;
			BlackBox.mission_new_on = false;
			PlayerPrefs.SetInt("Lo_missionupdateicon",0);
		}
}
	
	}
