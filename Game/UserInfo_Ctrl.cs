/*
 * Shows a player's profile panel. CallUserInfo resets the cached fields to defaults and requests
 * either another player's profile or the local player's. It waits for the reply and parses its
 * comma-separated fields, and Setup then writes the cached values into the text meshes, the flag
 * and the two pictures. HideGroup is deactivated while the request is pending and activated once
 * the reply arrives. Start deactivates it and draws the defaults.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class UserInfo_Ctrl : MonoBehaviour {

	//Joy&Hook PhotoG
	public GameObject HideGroup;
	public GameObject JoyPrefeb;
	public GameObject HookPrefeb;
	
	//for imported scripts.
	public BlackBox importblackbox;
	public MainMenu_Center importmain;
	public Multi_Lang_Set importlang;
	
	//for UserInfo
	public GameObject Flag;
	public TextMesh NameText;
	public TextMesh UserLvText;
	public GameObject JoyWinPic;
	public GameObject HookWinPic;
	public TextMesh JoyNameText;
	public TextMesh HookNameText;
	public TextMesh BestScoreText;
	public TextMesh MissionLvText;
	public TextMesh BombLvText;
	public TextMesh HGLvText;
	public TextMesh Rank1Text;
	public TextMesh Rank2Text;
	public TextMesh Rank3Text;
	public TextMesh Rank4Text;
	/// <summary>
	/// These hold the values from the last reply; CallUserInfo resets them and Setup displays them.
	/// </summary>
	private int gotCountryNum = 0;
	private string gotName = "";
	private int gotUserLv = 0;
	private string gotJoyName = "NewJoy";
	private string gotHookName = "NewbiePick";
	private long gotBestScore = 0;
	private int gotMissionLv = 0;
	private int gotBombLv = 0;
	private int gotHGLv = 0;
	private int gotR1Num = 0;
	private int gotR2Num = 0;
	private int gotR3Num = 0;
	private int gotR4Num = 0;
	
	public string[] TempIDArray;
	
	public void Start() {
		HideGroup.SetActive(false);
		Setup();
	}
	
	public IEnumerator CallUserInfo(int rank, bool callmyinfo) {
		HideGroup.SetActive(false);
		gotCountryNum = 0;
		gotName = "YOU";
		gotUserLv = 1;
		gotJoyName = "NewJoy";
		gotHookName = "NewbiePick";
		gotBestScore = 0;
		gotMissionLv = 0;
		gotBombLv = 0;
		gotHGLv = 0;
		gotR1Num = 0;
		gotR2Num = 0;
		gotR3Num = 0;
		gotR4Num = 0;
				
		WWW gotUserProfile = null;
		string callingid = "";
		string getuserdata;
		if(callmyinfo == false){
			// rank indexes the comma-separated ID list, and the request sends that ID with command
			// 12. The own-profile branch sends the app id with command 122.
			TempIDArray = BlackBox.curtmpID.Split(","[0]);
			callingid = TempIDArray[rank];
			getuserdata = ""+ BlackBox.targetUrl + "?"
						+ "callid=" + WWW.EscapeURL(callingid) + "&" 
						+ "command=" + 12;
		}else{
			string myid = BlackBox.curAppId;
			getuserdata = ""+ BlackBox.targetUrl + "?"
					+ "appid=" + WWW.EscapeURL(myid) + "&" 
					+ "command=" + 122;
		}
		
		gotUserProfile = new WWW(getuserdata);
		// Yielding the WWW suspends the coroutine until the download finishes.
		yield return gotUserProfile;
		HideGroup.SetActive(true);
		
		Debug.Log("gotUserProfile.text : "+ gotUserProfile.text);
		// Fields are read by position: country, name, level, Joy name, Hook name, best score,
		// mission level, bomb level and HG level, then four counts in fields 9 to 12. Non-empty
		// numeric fields go through int.Parse or long.Parse, which throw on non-numeric text.
		string[] rawdata = gotUserProfile.text.Split(","[0]);
		
		// Either a transport error or a first field of "Error" shows the generic message, and the
		// panel shows the defaults set above.
		if(string.IsNullOrEmpty(gotUserProfile.error) == false || rawdata[0] == "Error"){
			//php error or webserver error
			importmain.popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg3", importmain.popup.message.messagetxt, false, 0);
			importmain.PopUpTurnOn(importmain.popup.message.group);	
			Setup();
			
		}else{
			//No error case
			//parsing more data
			if(rawdata[0] == "" || rawdata[0] == null){
				gotCountryNum = 0;
			}else{
				gotCountryNum = int.Parse(rawdata[0]);
			}
			
			if(rawdata[1] == "" || rawdata[1] == null){
				Debug.Log("rawdata[1] : "+ rawdata[1]);
				gotName = "YOU";
			}else{
				gotName = rawdata[1].ToString();
			}
			
			
			
			if(rawdata[2] == "" || rawdata[1] == null){
				gotUserLv = 1;
			}else{
				gotUserLv = int.Parse(rawdata[2]);
			}
			
			if(rawdata[3] == "" || rawdata[1] == null){
				gotJoyName = "NewJoy";
			}else{
				gotJoyName = rawdata[3].ToString();
			}
			
			if(rawdata[4] == "" || rawdata[1] == null){
				gotHookName = "NewbiePick";
			}else{
				gotHookName = rawdata[4].ToString();
			}
			
			if(rawdata[5] == "" || rawdata[1] == null){
				gotBestScore = 0;
			}else{
				gotBestScore = long.Parse(rawdata[5]); 
			}
			
			if(rawdata[6] == "" || rawdata[1] == null){
				// An empty mission-level field gives 1, unlike the 0 set before the request.
				gotMissionLv = 1;
			}else{
				gotMissionLv = int.Parse(rawdata[6]);
			}
			
			if(rawdata[7] == "" || rawdata[1] == null){
				gotBombLv = 0;
			}else{
				gotBombLv = int.Parse(rawdata[7]);
			}
			
			if(rawdata[8] == "" || rawdata[1] == null){
				gotHGLv = 0;
			}else{
				gotHGLv = int.Parse(rawdata[8]);
			}
			
			// An empty field 9 zeroes all four counts; otherwise fields 9 to 12 are all parsed, so
			// all four must be present.
			if(rawdata[9] == "" || rawdata[1] == null){
				gotR1Num = 0;
				gotR2Num = 0;
				gotR3Num = 0;
				gotR4Num = 0;
			}else{
				gotR1Num = int.Parse(rawdata[9]);
				gotR2Num = int.Parse(rawdata[10]);
				gotR3Num = int.Parse(rawdata[11]);
				gotR4Num = int.Parse(rawdata[12]);
			}
			
			Setup();
			
		}
	}
	
	/// <summary>
	/// Setup only reads the cached fields, so it can run before any reply to show the defaults.
	/// </summary>
	public void Setup() {
		
		//Country
		Flag.GetComponent<FlagPanScript>().SetFlag(gotCountryNum);
		NameText.text = gotName;
		Debug.Log("gotName : " + gotName);
		UserLvText.text = "" + gotUserLv;
		
		//Joy
		JoyNameText.text = gotJoyName;
		int joylength = JoyPrefeb.GetComponent<Joy_List_Logic>().joy.Length;
		// Pictures are matched by name; the last matching entry wins, and with no match the
		// previous picture stays.
		for(int q=0; q < joylength; q++){
			if(JoyPrefeb.GetComponent<Joy_List_Logic>().joy[q].name == gotJoyName){
				JoyWinPic.renderer.material.mainTexture = JoyPrefeb.GetComponent<Joy_List_Logic>().joy[q].photo;
			} 
		}
		//Hook
		HookNameText.text = gotHookName;
		// The hook picture uses the same name lookup.
		int hooklength = HookPrefeb.GetComponent<Hook_List_Logic>().hook.Length;
		for(int q=0; q < hooklength; q++){
			if(HookPrefeb.GetComponent<Hook_List_Logic>().hook[q].name == gotHookName){
				HookWinPic.renderer.material.mainTexture = HookPrefeb.GetComponent<Hook_List_Logic>().hook[q].photo;
			} 
		}
			
		//Record
		BestScoreText.text = importblackbox.ScoreDisplayManager(gotBestScore);
		MissionLvText.text = "" + gotMissionLv;
		BombLvText.text = "" + gotBombLv;
		HGLvText.text = "" + gotHGLv;
		
	    //Dolphin
		Rank1Text.text = "X " + gotR1Num;
		Rank2Text.text = "X " + gotR2Num;
		Rank3Text.text = "X " + gotR3Num;
		Rank4Text.text = "X " + gotR4Num;
		
	}
		
}
