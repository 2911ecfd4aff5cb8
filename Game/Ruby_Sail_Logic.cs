using UnityEngine;
using System.Collections;

/// <summary>
/// Drives the ruby shop popup: the in-app purchase list or the TabJoy-only panel chosen by market,
/// server crediting of rubies, retry of failed credits, and the scrolling product board.
/// </summary>
[System.Serializable]
public class Ruby_Sail_Logic : MonoBehaviour
{
	private bool jbstart;
	
	//"Google IAB command "
	private string savedsignature;  // Saved signature when I purchased
	public IABUIManager Ginapp_manager;
	public GoogleIABEventListener Ginapp_listener;
	public GoogleIAB Ginapp_command;
	private bool RubyListOn = true;
	//
	
	public bool iminMainScene;      // Am I the script active in MainmenuCenter Now???
	public GUIText Logtext;
	public GUIText Logtext2;        // Text for secondary output
	//"Tabjoy command"
	//TapjoyPlugin.cs Check
	public TapjoyPlugin importTabjoy;
	
	//XTapjoyManager.cs Check
	public TabJoyCtrlFunctions importTabjoyCtrl;
	private bool TabjoyMode;
	private int Total_TabJoy_Point;
	
	private bool pausedchk;
	private bool checkingearned;
	
	public GameObject TabJoyBlock;
	public GameObject TabJoyButton;
	//
	
	public PopKinds popup = new PopKinds();
	public AudioClip click0, cancel_fx, scrollhitsound;
	
	public BlackBox importblackbox;
	public MainMenu_Center importmainmenu;
	public Shop_Logic importshop;
	public StartLoader importstartloader;
	public Multi_Lang_Set importlang;
	
	public Camera maincamera;
	private RaycastHit hit;              // Mouse Raycast information
	private Ray ray;
	private bool buttonIsReady = true;   // Preventing multiple press
	
	public GameObject RubyDataBlock;     // Block shape flatform
	public Transform RubyListBoard;
	public Transform RubyListBoard2;
	private GameObject[] RubyProduct_Button;    // Button Game Object
	
	private string curinappstatus;              // Current Inapp conditin
	
	private int sel_PNum_indicator;             // Save order number that I have selected
	
	private string Selected_Product;            // Save Product name that I have selected
	
	private bool result_checker_on = false;
	
	private GameObject plist;                   // Adding button data
	
	// targetURL for in-game ruby that I bought
	private string targetURL;
	
	// For link and checker~
	private WWW ruby_pur_check;
	private WWW sendPurLog_check;
	//
	
	// Scroll Part
	public GameObject[] RankBlocks;
		
	public Transform List_Board;         // Board Object
	
	public Transform Scroll_Touch_Area;  // Mouse touch area box
	public Transform Scroll_Button;      // Button that moving the board
	public Transform Scroll_Base;        // Base that behind scroll button
	public GameObject Scroll_Mask;       // Scroll Mask 
	
	public Renderer Top_Limit_Indicator;        // Top limit moving indicator
	public Renderer Bottom_Limit_Indicator;     // Bottom limit moving indicator
	
	private float Sc_Up_Limit = 28.241f;     // Scroll Bar UP Limit
	private float Sc_Down_Limit = -64.496f;  // Scroll Bar Down Limit
	
	private float list_space = 25.2f;    // Default list space between blocks        
	private int listNum;                 // Displayed rank list number  
	private int numofBoardRange;         // Board Saved Range
	private int rankblockcounter=1;      // Check block count
	private float curScroll_Y_Pos;       // Check scroll Y axis position (range: SC_Up_Limit ~ SC_Down_Limit)
	
	// About scroll controlling and maker
	private bool scroll_touch_on;           // Checking scroll with "Scroll_Touch_Area" touch
	private bool scroll_button_touch_on;    // Checking scroll with "Scroll_Button" touch
	private bool ScrollButtonPartOn;        // Scrolling that part by scroll button
	private float scrollpercent;            // Board Scroll percent
	
	private float scrollspeed = 0.3f;        // Board Scroll speed
	private float oriscrollspeed;           // Record original scroll speed
	
	private float currenttarget;            // Record scroll board's target position
	private float scrolltarget;             // Scroll board's target position
	
	private float Touch_Time;                // Saving Touch time
	private float FirstTouchPos;            // Saving board's first position when do touch with mouse
	private float TopBoardLimit;            // Saving board's top limit
	private float BottomBoardLimit;         // Saving board's bottom limit
	
	private float touch_move_dis;           // How far moved touched mouse
	private float temptarget;               // For temporarily saving target position
	private float MousePosTarget;           // Actual scroll bar mouse position
	
	private float scrollvel;
	private bool buttonisready = true;       // Again preventing multiple press
	
	private int scrolladjust = 2;
	
	private bool IOSisOn;
	//
	
	public virtual void Awake() {
		// For test market
		if(BlackBox.selMarket=="LGU_Plus")
			RubyListOn=false;
		else
			RubyListOn=true;
		
		if(BlackBox.selMarket=="IOS_AppStore")
			IOSisOn=true;
		else
			IOSisOn=false;
		//
		
		// About test market
		SetRubyProduct();
	}


	// Set Scroll and start target page
	public virtual void Start() {
		// Collect ungotAD Ruby~
		CheckAnyTabPointIGot();
		
		ScrollReset();
		//
		
		// "popup.dimbg" object off, but other game objects are on to collect needed datas
		// Those 3 objects turn off at Start function			
		popup.dimbg.SetActive(false);
		
		// The windows are hidden only after Awake has built the product blocks.
		popup.tjwin.group.SetActiveRecursively(false);
		popup.mainwin.group.SetActiveRecursively(false);
		popup.resultmessage.group.SetActiveRecursively(false);
		// End of part //
		
		// For in-game ruby that I bought
		targetURL = BlackBox.targetUrl;
		//
		
		// Initialize save process
		curinappstatus = string.Empty;
	}

	// 
	public virtual void FixedUpdate() {
		if(IOSisOn) CheckIOSTabisActive();
		WaitGotTabPointMessage();
		WaitSpendPointMessage();
		
		// update Ray information using mouse
		if(!Input.GetKey(KeyCode.Escape)&&!BlackBox.escisready)
			BlackBox.escisready = true;
		
		ray = maincamera.ScreenPointToRay(Input.mousePosition);
		
		// The TabJoy window takes precedence, and the main window's input is only read when it is
		// closed.
		if(popup.tjwin.group.active) {
			if(Input.GetKey(KeyCode.Escape)&&buttonIsReady&&BlackBox.escisready) {
				StartCoroutine(TJButtonHit(popup.tjwin.xbutton,cancel_fx,0.5f,true));
			}
			
			if(Physics.Raycast(ray,out hit,80.0f)){
				// x button pressed
				if(hit.transform.position==popup.tjwin.xbutton.position){
					if(buttonIsReady && Input.GetMouseButton(0)){
						StartCoroutine(TJButtonHit(popup.tjwin.xbutton,cancel_fx,0.5f,true));
					}
				}
				
				// Ruby button pressed
				if(hit.transform.position==TabJoyButton.GetComponent<RubyList_Block>().BuyButton.position){
					if(buttonIsReady && Input.GetMouseButton(0)){
						StartCoroutine(TJButtonHit(TabJoyButton.GetComponent<RubyList_Block>().BuyButton,click0,0.5f,false));
					}
				}
			}
		}
		// Find ray hit
		else if(popup.mainwin.group.active) {
			if(Input.GetKey(KeyCode.Escape)&&buttonIsReady&&BlackBox.escisready) {
				StartCoroutine(ButtonHit(popup.mainwin.xbutton,cancel_fx,0.5f,true));
			}
			
			if(Physics.Raycast(ray,out hit,80.0f)){
				// x button pressed
				if(hit.transform.position==popup.mainwin.xbutton.position){
					if(buttonIsReady && Input.GetMouseButton(0)){
						StartCoroutine(ButtonHit(popup.mainwin.xbutton,cancel_fx,0.5f,false));
					}
				}
				
				// Ruby button pressed
				if(hit.transform.position==TabJoyButton.GetComponent<RubyList_Block>().BuyButton.position){
					if(buttonIsReady && Input.GetMouseButton(0)){
						StartCoroutine(ButtonHit(TabJoyButton.GetComponent<RubyList_Block>().BuyButton,click0,0.5f,false));
					}
				}
				
				// The first product whose button position matches is taken.
				for(int i=0;i<RubyProduct_Button.Length;i++){
					if(hit.transform.position==((RubyList_Block)RubyProduct_Button[i].GetComponent(typeof(RubyList_Block))).BuyButton.position){
						if(buttonIsReady && Input.GetMouseButton(0)){
							sel_PNum_indicator=i;
							StartCoroutine(ButtonHit(((RubyList_Block)RubyProduct_Button[i].GetComponent(typeof(RubyList_Block))).BuyButton,click0,0.5f,true));
							break;
						}
					}
				}
				
				// Grap of scroll bar button
				if(hit.transform.position==Scroll_Base.position&&!scroll_touch_on) {
					// Check "Scroll Button" mouse touched
					if(Input.GetMouseButton(0)){
						scroll_button_touch_on = true;
					}
				}
				
				// Check "Scroll_Touch_Area" mouse touched and "Scroll_Button" mouse not touched
				if(hit.transform.position==Scroll_Touch_Area.position&&!scroll_button_touch_on) {
					// Check "Scroll Touch Area" mouse touched
					if(Input.GetMouseButton(0)){
						scroll_touch_on = true;
					}
				}
			}
		}
		
		// Mainly used for "Debug" purpose (Message Pannel)
		if(popup.resultmessage.group.active) {
			if(Input.GetKey(KeyCode.Escape)&&buttonIsReady) {
				StartCoroutine(ButtonHit(popup.resultmessage.xbutton,cancel_fx,0.5f,true));
			}
			
			if(Physics.Raycast(ray,out hit,80.0f)){
				// x button pressed
				if(hit.transform.position==popup.resultmessage.xbutton.position){
					if(buttonIsReady && Input.GetMouseButton(0)){
						StartCoroutine(ButtonHit(popup.resultmessage.xbutton,cancel_fx,0.5f,true));
					}
				}
			}
		}
		
		// Result action, when I have purchased
		if(RubyListOn) ResultChecker(); 
		
		// Scroll checking action
		// IF (Main Panel is ON)
		if(popup.mainwin.group.active) ScrollAction();
		
		// Releasing buttonIsReady as setting false, after mouse button dropped
		if(!Input.GetMouseButton(0)&&buttonIsReady==false) buttonIsReady=true;
		
	}
	
	// Starting Draw-Action to player
	public virtual void InappActiveStart() {
		jbstart=true;
		
		// Display Black background
		popup.dimbg.SetActive(true);
		
		// Default
		if(RubyListOn) {
			// Reset Scroll
			ScrollReset();
			
			// Turning main window part object on
			popup.mainwin.group.SetActiveRecursively(true);
			
			if(IOSisOn) {} 
			else{
				// Collect nouse ungotAd Ruby~
				CheckAnyNotUseProduct();
				
				// Reseting way point position and target position and other arrays.
				for(int i=0; i<IABUIManager.skus.Length; i++) {
					// Button i is paired with sku i, so the sku count must not exceed
					// RubyProduct_Button.Length.
					RubyProduct_Button[i].GetComponent<RubyList_Block>().Start();
				}
				
				RubyProcessErrorRecover();
				
				//Initialize result checker array
				curinappstatus = string.Empty;
				// A status left in the listener would otherwise be read as the result of the next
				// purchase.
				Ginapp_listener.SetResult(curinappstatus);
			}
		}
		// TabJoy
		else popup.tjwin.group.SetActiveRecursively(true);
		
		// Check Main or shop scene ~
		if(iminMainScene){
			MainMenu_Center.Popis_On = true;
		}else{
			Shop_Logic.popupisOn = true;
		}
		
		//Initialize result checker array
		curinappstatus = string.Empty;
	}
	
	// Press button action (for common)
	public virtual IEnumerator TJButtonHit(Transform buttonname,AudioClip clicksound,float clicksize,bool clickonce){
		bool blockcommand = false;
		BlackBox.escisready = false;
		
		buttonIsReady = false; 
		// Debounce: a press on the same position as the last accepted click is ignored. With
		// clickonce true, the position stays stored, so the same button is blocked until another
		// button is clicked.
		if(BlackBox.justclickpos != buttonname.position) {
			// Saving Just Clicked position
			BlackBox.justclickpos = buttonname.position;
			blockcommand = false;
			
			// Play press button sound
			audio.clip = clicksound;
			audio.Play();
			
			// Button size up
			buttonname.transform.localScale =
				new Vector3(buttonname.transform.localScale.x + clicksize, 1, buttonname.transform.localScale.z + clicksize);
			
			// The button stays enlarged for exactly the length of the click sound. The command
			// runs only after that.
			yield return new WaitForSeconds(clicksound.length);
			
			// Button size returns
			buttonname.transform.localScale =
				new Vector3(buttonname.transform.localScale.x - clicksize, 1, buttonname.transform.localScale.z - clicksize);
			
			//Deleting Just Clicked position
			if(!clickonce) BlackBox.justclickpos=Vector3.zero;
		}
		else blockcommand = true;
		
		if(!blockcommand){
			// Button actions
			// x button
			if(buttonname == popup.tjwin.xbutton) {
				ExitAction();
			}
			else if(buttonname == TabJoyButton.GetComponent<RubyList_Block>().BuyButton) {
				TabjoyMode = true;
				TapjoyPlugin.ShowOffers();
			}
		}
		
	}
	
	// Press button action (for common)
	public virtual IEnumerator ButtonHit(Transform buttonname,AudioClip clicksound,float clicksize,bool clickonce){
		// Mainly used for "Debug" purpose (buying confirm button is hit)
		bool blockcommand = false;
		BlackBox.escisready = false;
						
		buttonIsReady = false; 
		if(BlackBox.justclickpos != buttonname.position) {
			// Saving Just Clicked position
			BlackBox.justclickpos = buttonname.position;
			blockcommand = false;
			
			// Play press button sound
			audio.clip = clicksound;
			audio.Play();
			
			// Button size up
			buttonname.transform.localScale =
				new Vector3(buttonname.transform.localScale.x + clicksize, 1, buttonname.transform.localScale.z + clicksize);
			
			// The command runs only after the wait, so the button is always back to its own scale
			// first.
			yield return new WaitForSeconds(clicksound.length);
			
			// Button size returns
			buttonname.transform.localScale =
				new Vector3(buttonname.transform.localScale.x - clicksize, 1, buttonname.transform.localScale.z - clicksize);
			
			//Deleting Just Clicked position
			if(!clickonce) BlackBox.justclickpos=Vector3.zero;
		}
		else blockcommand = true;
		
		if(!blockcommand){
			// Button actions
			// x button
			if(buttonname == popup.mainwin.xbutton) {
				ExitAction();
			}
			else if(buttonname == popup.resultmessage.xbutton) {
				ExitAction();
			}
			else if(buttonname == ((RubyList_Block)RubyProduct_Button[sel_PNum_indicator].GetComponent(typeof(RubyList_Block))).BuyButton) {
				TabjoyMode = false;
				// Set ResultCheck
				curinappstatus = string.Empty;
				// Polling is switched on before the purchase starts, so a result that arrives at
				// once is not missed.
				result_checker_on = true;
				Ginapp_listener.SetResult(curinappstatus);
				
				((RubyList_Block)RubyProduct_Button[sel_PNum_indicator].GetComponent(typeof(RubyList_Block))).BuyButton.collider.enabled = false;
				((RubyList_Block)RubyProduct_Button[sel_PNum_indicator].GetComponent(typeof(RubyList_Block))).BuyButton.renderer.material.mainTexture = 
					((RubyList_Block)RubyProduct_Button[sel_PNum_indicator].GetComponent(typeof(RubyList_Block))).BuyNo_Texture;
				
				if(IOSisOn) {} 
				else {
					// Starting purchase~
					Selected_Product = IABUIManager.skus[sel_PNum_indicator];
					Ginapp_manager.StartPurchase(Selected_Product);
				}
				//
				
				// Checking Purchase on server
				string sendPurLog = targetURL
									+"?appid="+WWW.EscapeURL(BlackBox.curAppId)
									+"&productnum="+ WWW.EscapeURL(Selected_Product)
									+"&command=55";
				sendPurLog_check = new WWW (sendPurLog);
			}
			else if(buttonname == TabJoyButton.GetComponent<RubyList_Block>().BuyButton) {
				TabjoyMode = true;
				TapjoyPlugin.ShowOffers();
			}
		}
	}
	
	// Message pannel X button activation switch
	public virtual void SwitchMessageXButton(bool sw){
		if(sw) {
			popup.resultmessage.xbutton.renderer.enabled = true;
			popup.resultmessage.xbutton.collider.enabled = true;
		} else {
			popup.resultmessage.xbutton.renderer.enabled = false;
			popup.resultmessage.xbutton.collider.enabled = false;			
		}
	}
	
	// Getting Ruby Product Quentity and cost datas from server and Build purchase list ~
	public virtual void SetRubyProduct(){		
		if(RubyListOn){
			// Turn off unneeded object
			RubyListBoard2=null;
			
			// Special Parsing (Quentity, Cost, Bonus with comma parsed)
			string[] getQ = BlackBox.curRuby_Quantity.Split(","[0]);
			string[] getC = BlackBox.curRuby_Cost.Split(","[0]);
			string[] getB = BlackBox.curRuby_Bonus.Split(","[0]);
			
			int Q_Size = getQ.Length;
				// The reason for that is there is one TabJoy BuyButton.
			listNum = Q_Size-1;
			
			// Initialize "list_space" when we use this function. (list position)
			list_space = 25.2f;
			
			Vector3 instpos=RubyListBoard.position;
			
			RubyProduct_Button = new GameObject[listNum];
			
			// Tabjoy block fisrt settle down with block position on top
			plist = (GameObject) Instantiate(TabJoyBlock, instpos, Quaternion.identity);
			plist.SetActive(false);
			plist.transform.parent = RubyListBoard;
			
			// TabJoy object set
			TabJoyButton = plist;
			
			// Tabjoy block position change
			instpos.y -= list_space;
						
			// Putting data by order
			for(int i=0; i<listNum; i++) {
				plist = (GameObject) Instantiate(RubyDataBlock, instpos, Quaternion.identity);
				// int.Parse throws on a quantity entry that is not a plain integer, which stops
				// the list build partway.
				plist.GetComponent<RubyList_Block>().RubyQuentity = int.Parse(getQ[i]);
				plist.GetComponent<RubyList_Block>().RubyCost.text = "$"+getC[i];
				plist.GetComponent<RubyList_Block>().RubyBonus.text = "Bonus +"+getB[i];
				plist.SetActiveRecursively(false);
				plist.transform.parent = RubyListBoard;
				RubyProduct_Button[i]=plist;
				
				instpos.y -= list_space;
			}
		}
		else {
			// Turn off unneeded object
			RubyListBoard=null;
			
			Vector3 instpos=Vector3.zero;
			
			plist = (GameObject) Instantiate(TabJoyBlock, instpos, Quaternion.identity);
			plist.SetActive(false);
			plist.transform.parent = RubyListBoard2;
			
			TabJoyButton = plist;
		}
	}
	
	// Cancel and exit actions
	public virtual void ExitAction() {
		// Initialize tabjoymode
		TabjoyMode = false;
		
		// Turning off my group objects 
		popup.dimbg.SetActive(false);
		popup.mainwin.group.SetActiveRecursively(false);
		popup.tjwin.group.SetActiveRecursively(false);
		popup.resultmessage.group.SetActiveRecursively(false);
		
		// Check Main or shop scene ~
		if(iminMainScene){
			MainMenu_Center.Popis_On = false;
			MainMenu_Center.buttonIsReady = true;
		}else{
			Shop_Logic.popupisOn = false;
			Shop_Logic.buttonIsReady = true;
			Shop_Logic.buttonisready = true;
		}
		
		//Initialize result checker array
		curinappstatus = string.Empty;
		Ginapp_listener.SetResult(curinappstatus);
	}
	
	// Launching ruby adding action for purchaser
	public virtual IEnumerator RubyRequesting(int product_id_order){
		string callForRubyAdd = default(string); // For Server access
		
		if(IOSisOn) {} 
		else {
			// Reset Signature for test.
			if(savedsignature==string.Empty || savedsignature==null) savedsignature = "none";
		}
		
		// Encrepting "ruby_quentity + userPoints_before"
		string hash = MD5functions.Md5SumAction(BlackBox.curAppId+(product_id_order+1)+"5"+BlackBox.secretKey);
		
		if(IOSisOn) {} 
		else {		
			callForRubyAdd = targetURL
							+"?appid="+WWW.EscapeURL(BlackBox.curAppId)
							+"&productnum="+(product_id_order+1)
							+"&sign="+WWW.EscapeURL(savedsignature)
							+"&command=5"
							+"&hash="+hash;
		}
		
		// connect ruby checking - send
		ruby_pur_check = new WWW (callForRubyAdd);
		
		yield return ruby_pur_check;
		
		if(IOSisOn) {}
		
		string[] errorcheck = ruby_pur_check.text.Split(","[0]);
		// A transport error or a reply whose first comma field is "Error" counts as a link
		// failure. That path records the product for a retry and does not consume it.
		if(!string.IsNullOrEmpty(ruby_pur_check.error) || errorcheck[0] == "Error") {
			purchaseLinkFailedEvent();
		} else {
			// PurchaseFail when adding server result is failed
			string[] pcheck = ruby_pur_check.text.Split("\n"[0]);
			// Only the first line of the reply is compared. Anything other than "PurchaseFail"
			// falls through to success.
			if(pcheck[0] == "PurchaseFail") {
				purchaseIllegalEvent();
			} else {
				// The purchase is consumed only after the server has accepted it, so a link
				// failure leaves it unconsumed and it can be sent again.
				Ginapp_manager.ConsumePurchase(Selected_Product);
				
				//Erase the previous purchase state
				PlayerPrefs.SetString("Lo_signature", "none");
				
				
				// At here, ruby_pur_check text something are expected to number value.
				// Just display one message include adding status and quentity text.
				if(BlackBox.AddRubyinError>0) {
					if(!popup.resultmessage.group.active) {
						popup.mainwin.group.SetActiveRecursively(false);
						popup.resultmessage.group.SetActiveRecursively(true);
					}
					
					popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg10", popup.resultmessage.messagetxt, false,0);
					BlackBox.AddRubyinError=0;
				}
				else
					popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg11", popup.resultmessage.messagetxt, false, 0);
				SwitchMessageXButton(true);
				
				// And update the one ruby number
				BlackBox.curRuby = int.Parse(ruby_pur_check.text);
				
				// Check Main or shop scene ~
				if(iminMainScene){
					importmainmenu.ResetDisplay();
				}else{
					importshop.UpdateDisplay();
				}
			}
		}
	}
	
	// Checking purchase result
	public virtual void ResultChecker(){
		// When I have clicked buying botton
		if(result_checker_on){
			curinappstatus = GoogleIABEventListener.curstaus;
			
			if(curinappstatus == "RESULT_OK") {
				//Store the signature
				PlayerPrefs.SetString("Lo_signature", GoogleIABEventListener.gotsignature);
				// Prefixing string.Empty turns a null signature into "", which RubyRequesting then
				// replaces with "none".
				savedsignature = string.Empty + GoogleIABEventListener.gotsignature;
				
				if(popup.mainwin.group.active) popup.mainwin.group.SetActiveRecursively(false);
				popup.resultmessage.group.SetActiveRecursively(true);
				
				popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg12", popup.resultmessage.messagetxt, false, 0);
				// The close button stays hidden while the server request runs. Each outcome of
				// RubyRequesting shows it again.
				SwitchMessageXButton(false);
							
				// Start Ruby adding action~
				StartCoroutine(RubyRequesting(sel_PNum_indicator));
				
				// The listener status is cleared and polling is switched off in the same step.
				// Otherwise the next FixedUpdate would see RESULT_OK again and start a second
				// server request.
				curinappstatus = string.Empty;
				Ginapp_listener.SetResult(curinappstatus);
				buttonIsReady = true;
				result_checker_on = false;
			} else if(curinappstatus == "RESULT_SERVICE_UNAVAILABLE" ||
							   curinappstatus == "RESULT_USER_CANCELED" ||
							   curinappstatus == "RESULT_ERROR") {
				if(popup.mainwin.group.active) popup.mainwin.group.SetActiveRecursively(false);
				
				purchaseCanceled();
				
				curinappstatus = string.Empty;
				Ginapp_listener.SetResult(curinappstatus);
				buttonIsReady = true;
				result_checker_on = false;
			} else if(IOSisOn) {}
		}
	}
	
	// When ruby adding server connection error occured, request again
	public virtual void RubyProcessErrorRecover(){
		if(BlackBox.AddRubyinError>0){
			// AddRubyinError holds the product index plus one, so 0 can mean "nothing pending".
			// For example, a failure on index 2 stores 3, and this retries order 2, which is sent
			// as productnum 3.
			int ProductLumberMinus = BlackBox.AddRubyinError-1;
			StartCoroutine(RubyRequesting(ProductLumberMinus));
		}
	}
	
	// Event for canceled Purchase : show a dialog box that alerts the user that the purchase was canceled
	public virtual void purchaseCanceled(){
		if(popup.mainwin.group.active) popup.mainwin.group.SetActiveRecursively(false);
		popup.resultmessage.group.SetActiveRecursively(true);
		
		popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg7", popup.resultmessage.messagetxt, false, 0);
		SwitchMessageXButton(true);
	}
	
	// Add ruby server connection error
	public virtual void purchaseLinkFailedEvent() {
		if(popup.mainwin.group.active) popup.mainwin.group.SetActiveRecursively(false);
		popup.resultmessage.group.SetActiveRecursively(true);
		
		popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg8", popup.resultmessage.messagetxt, false, 0);
		SwitchMessageXButton(true);
		
		// Getting which product is not added in server~
		BlackBox.AddRubyinError = sel_PNum_indicator + 1;
		
		PlayerPrefs.SetInt("Lo_RubyAddError", BlackBox.AddRubyinError);
	}
	
	public virtual void purchaseIllegalEvent() {
		// Show a dialog box that alerts the user the purchase might have been illegal
		if(popup.mainwin.group.active) popup.mainwin.group.SetActiveRecursively(false);
		popup.resultmessage.group.SetActiveRecursively(true);
		
		if(TabjoyMode) {
			popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg21", popup.resultmessage.messagetxt, false, 0);
			SwitchMessageXButton(true);
		} else {
			popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg9", popup.resultmessage.messagetxt, false, 0);
			SwitchMessageXButton(true);
		}
	}
	
	
	// Scroll bar controlling action
	public virtual void ScrollAction() {
		// Scroll controlling for touch area section using mouse drag
		if(scroll_touch_on && Input.GetMouseButton(0)){
			// buttonIsReady is set false at the end of this block, so this setup runs only on the
			// first frame of a drag.
			if(buttonIsReady) {
				buttonisready = false;
				ScrollButtonPartOn = false;
				
				// Backup scroll speed (original speed)
				oriscrollspeed = scrollspeed;
				
				// Backup target (original target)
				currenttarget = scrolltarget;
				
				// Set to fast to finger controlling
				scrollspeed = 0.05f;
				
				// Set 0 time
				Touch_Time = 0;
				
				// Save first mouse position
				FirstTouchPos = maincamera.ScreenToWorldPoint(Input.mousePosition).y;
				
				// for saving TopBoardLimit
				TopBoardLimit = list_space * (listNum-scrolladjust);
				
				// for saving BottomBoardLimit
				BottomBoardLimit = 0;
				
				buttonIsReady = false;
			}
			
			touch_move_dis = maincamera.ScreenToWorldPoint(Input.mousePosition).y - FirstTouchPos;
			temptarget = currenttarget + touch_move_dis;
			Touch_Time += Time.deltaTime;
			
			// Your finger is touching board area at page bottom
			if( temptarget >= TopBoardLimit ){ temptarget = TopBoardLimit; }
			// Your finger is touching board area at page top
			else if( temptarget <= BottomBoardLimit ) {temptarget = BottomBoardLimit;}
			
			scrolltarget = temptarget;
		}
		
		// When user release mouse button control back to normal~
		else if(scroll_touch_on){
			// A flick is a drag shorter than 0.4 s. It throws the target five times the dragged
			// distance, still clamped to the board limits.
			if(Touch_Time < 0.4f){			
				temptarget = currenttarget + touch_move_dis*5;
				
				// Your finger is touching board area at page bottom
				if( temptarget >= TopBoardLimit ) { temptarget = TopBoardLimit; }
				// Your finger is touching board area at page top
				else if( temptarget <= BottomBoardLimit ) { temptarget = BottomBoardLimit; }
				
				scrolltarget = temptarget;
				
				 Touch_Time = 0;
			}
			
			// Control speed set back
			scrollspeed = oriscrollspeed;
			
			scroll_touch_on = false;
			buttonIsReady = true;
			buttonisready = true;
		}
		
		// Scroll controlling for scroll button using mouse drag
		if(scroll_button_touch_on && Input.GetMouseButton(0)){
			if(buttonIsReady) {
				buttonisready = false; 
				ScrollButtonPartOn = true;
				Scroll_Button.localScale =
					new Vector3(Scroll_Button.localScale.x + 1, 1, Scroll_Button.localScale.z + 1);
				
				// Scroll hit sound play
				audio.clip = scrollhitsound;
				audio.Play();
				
				buttonIsReady = false;
			}			
			
			// Keep distance from scroll limit
			curScroll_Y_Pos = maincamera.ScreenToWorldPoint(Input.mousePosition).y;
			if(curScroll_Y_Pos >= Sc_Up_Limit) curScroll_Y_Pos = Sc_Up_Limit;
			else if(curScroll_Y_Pos <= Sc_Down_Limit) curScroll_Y_Pos = Sc_Down_Limit;
			
			Scroll_Button.position = new Vector3(Scroll_Button.position.x, curScroll_Y_Pos, Scroll_Button.position.z);
			
			// Get percent
			scrollpercent = ((Sc_Down_Limit-curScroll_Y_Pos) / (Sc_Up_Limit-Sc_Down_Limit)) * -100;
			
			// This is L * (1 - p/100), where L = list_space * (listNum - scrolladjust). So 100%
			// puts the board at 0 (top) and 0% puts it at L.
			scrolltarget = ((list_space * (listNum-scrolladjust)) * (scrollpercent/100) - list_space * (listNum-scrolladjust)) * -1;
		}
		// Release actioni when mouse button released
		else {
			if(scroll_button_touch_on)
			{
				Scroll_Button.localScale =
					new Vector3(Scroll_Button.localScale.x - 1, 1, Scroll_Button.localScale.z - 1);
				
				scroll_button_touch_on = false;
				buttonIsReady = true;
				buttonisready = true;
			}
			
			// When the button is not being dragged, it follows the board's position worked out on
			// the previous frame.
			if(!ScrollButtonPartOn) Scroll_Button.position = new Vector3(Scroll_Button.position.x, MousePosTarget, Scroll_Button.position.z);
		}
		
		// Board moving control
		List_Board.position = new Vector3(
			List_Board.position.x,
			Mathf.SmoothDamp(List_Board.position.y, scrolltarget, ref scrollvel, scrollspeed),
			List_Board.position.z
		);
		
		// Check for scroll percent
		float check_percent  = ((list_space * (listNum-scrolladjust))-List_Board.position.y)/(list_space *  (listNum-scrolladjust)) * 100;
		
		// Scroll button position setting
		MousePosTarget = ((Sc_Up_Limit - Sc_Down_Limit)*(check_percent/100)) - Sc_Down_Limit * -1;
		
		// When scroll button controlling, show percent of it.
		if(ScrollButtonPartOn) SetLimitIndicator(scrollpercent);
		// When scroll button do not controlling, show percent of it.
		else SetLimitIndicator(check_percent);
	}
	
	// Setting limit indicator
	public virtual void SetLimitIndicator(float percentage) {
		// Top of the scroll page
		if(percentage >= 99.9f) {
			Top_Limit_Indicator.enabled = false;
			Bottom_Limit_Indicator.enabled = true;
		}
		// Center of the scroll page
		else if(percentage <99.9f && percentage >0.2f) {
			Top_Limit_Indicator.enabled = true;
			Bottom_Limit_Indicator.enabled = true;
		}
		// Bottom of the scroll page
		else if(percentage <= 0.2f) {
			Top_Limit_Indicator.enabled = true;
			Bottom_Limit_Indicator.enabled = false;
		}
	}
	
	// Scroll reset
	public virtual void ScrollReset() {
		// The button at the up limit and the board at 0 both match the 100% end of the mappings
		// above.
		Scroll_Button.position =
			new Vector3(Scroll_Button.position.x, Sc_Up_Limit, Scroll_Button.position.z);
		
		// Saving target
		scrolltarget = 0;
		scrollvel = 0;
		
		// Board position back top
		List_Board.position =
			new Vector3(List_Board.position.x, 0, List_Board.position.z);
		
		// scroll button movement
		MousePosTarget = 0;
	}
	
	// Status Check "OnApplicationPause(bool impaused) function
	public virtual void OnApplicationPause(bool impaused) {
		if(impaused) {
			// pausedchk makes only the first pause event clear st_got. Resume triggers only after
			// a matching pause.
			if(!pausedchk) {
				TabJoyCtrlFunctions.st_got = string.Empty;
				pausedchk = true;
			}
		}
		else {
			if(pausedchk) {
				// Points are queried again only when the offer wall was opened from here.
				if(TabjoyMode) CheckAnyTabPointIGot();
				
				pausedchk = false;
			}
		}
	}
	
	// Launching ruby adding action for purchaser
	public virtual IEnumerator TabJoyRubyRequesting(int totaltappoint){
		//Saving earned point
		BlackBox.earnedtappoint = totaltappoint;
				
		// Encrepting "ruby_quentity + userPoints_before"
		string hash = MD5functions.Md5SumAction(BlackBox.curAppId+totaltappoint+"10"+BlackBox.secretKey);
		
		// connect ruby checking
		string TabJoycallForRubyAdd = targetURL
									 +"?appid="+WWW.EscapeURL(BlackBox.curAppId)
									 +"&tabpoint="+totaltappoint
									 +"&command=10"
									 +"&hash="+hash;
				
		// connect ruby checking - send
		ruby_pur_check = new WWW (TabJoycallForRubyAdd);
		
		yield return ruby_pur_check;
		
		string[] checkerror = ruby_pur_check.text.Split(","[0]);
		if(!string.IsNullOrEmpty(ruby_pur_check.error) || checkerror[0] == "Error") {
			purchaseLinkFailedEvent();
		} else {
			// PurchaseFail when adding server result is failed
			string[] tabpcheck = ruby_pur_check.text.Split("\n"[0]);
			if(tabpcheck[0] == "PurchaseFail") {
				purchaseIllegalEvent();
			} else {
				// "TooMuchRuby" only changes the message text. The ruby count and the windows stay
				// as they are.
				if(tabpcheck[0] == "TooMuchRuby") {
					popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg23", popup.resultmessage.messagetxt, false, 0);
				} else {
					// At here, ruby_pur_check text something are expected to number value.
					// Just display one message include adding status and quentity text.
					if(!popup.resultmessage.group.active) {
						
						if(RubyListOn) popup.mainwin.group.SetActiveRecursively(false);
						else popup.tjwin.group.SetActiveRecursively(false);
						
						// When open popup when mainscene loading was not complete, show waiting message
						// To player and jump out of loop with checking opennig main menu scene LOAD_COMPLATE message.
						if(iminMainScene && !jbstart) {
							// This holds the result popup until the main menu clears Popis_On,
							// when this popup was not opened by InappActiveStart.
							while(MainMenu_Center.Popis_On) {
								Logtext.text = "Waiting";
								yield return null;
							}
						}
						
						popup.resultmessage.group.SetActiveRecursively(true);
					}
					
					SwitchMessageXButton(true);
					popup.resultmessage.messagetxt.text = importlang.AutoTrans("GuidMsg20", popup.resultmessage.messagetxt, false, 0);
					
					// And update the one ruby number
					BlackBox.curRuby = int.Parse(ruby_pur_check.text);
					
					// Check Main or shop scene ~
					if(iminMainScene){
						// The flag is raised again because the result popup is now open over the
						// scene.
						MainMenu_Center.Popis_On = true;
						importmainmenu.ResetDisplay();
					}else{
						Shop_Logic.popupisOn = true;
						importshop.UpdateDisplay();
					}
					
					if(IOSisOn) checkingearned = false;
				}
			}
		}
	}
	
	// Checking got point message
	public virtual void CheckAnyTabPointIGot(){
		// Checking TabJoy currency spend all
		if(TabJoyCtrlFunctions.st_got != string.Empty) TabJoyCtrlFunctions.st_got = string.Empty;
		// The chain is as follows: GetTapPoints sets st_got, then WaitGotTabPointMessage spends
		// all points, then WaitSpendPointMessage credits the server. Status flags are cleared
		// first so an old message is not taken as the new reply.
		TapjoyPlugin.GetTapPoints();
	}
	
	// Checking spending point message
	public virtual void CheckSpentTabPoint(){
		// Checking TabJoy currency spend all
		if(TabJoyCtrlFunctions.st_spend != string.Empty) TabJoyCtrlFunctions.st_spend = string.Empty;
		TapjoyPlugin.SpendTapPoints(Total_TabJoy_Point);
	}
	
	// Waiting got point message
	public virtual void WaitGotTabPointMessage() {
		if(TabJoyCtrlFunctions.st_got == "GOT_TOTAL_POINT") {
			TabJoyCtrlFunctions.st_got = string.Empty;
			
			Total_TabJoy_Point = TabJoyCtrlFunctions.totaltappoint;
			
			// With zero points the chain stops here and no server request is made.
			if(Total_TabJoy_Point > 0) CheckSpentTabPoint();
		}
	}
	
	// Waiting Sending point to server message
	public virtual void WaitSpendPointMessage() {
		if(TabJoyCtrlFunctions.st_spend == "SPENT_POINT_PASSED") {
			TabJoyCtrlFunctions.st_spend = string.Empty;
			// Points are spent with TapJoy before the server is asked to add rubies, and the
			// server receives the spent total.
			StartCoroutine(TabJoyRubyRequesting(Total_TabJoy_Point));
		}
		
		// A failed spend is only cleared, so no rubies are requested for it.
		if(TabJoyCtrlFunctions.st_spend == "SPENT_POINT_FAILED") TabJoyCtrlFunctions.st_spend = string.Empty;
	}
	
	
	// Collect any point product that did not communicate with server
	public virtual void CheckAnyNotUseProduct() {
		// When recorded data is not empty
		if(GoogleIABEventListener.nospend != string.Empty && GoogleIABEventListener.nospend != null) {
			// To check pid is within range
			for(int i=0; i<IABUIManager.skus.Length; i++) {
				if(IABUIManager.skus[i] == GoogleIABEventListener.nospend) {
					// Selected_Product recorded
					Selected_Product = GoogleIABEventListener.nospend;
					
					// Save purchase state for server
					if(PlayerPrefs.HasKey("Lo_signature")==true) {
						savedsignature = PlayerPrefs.GetString("Lo_signature");
					}
					else {
						// Lost signature
						savedsignature = "Lost";
					}
					
					// Ununsed item erase
					GoogleIABEventListener.nospend = string.Empty;
					
					StartCoroutine(RubyRequesting(i));
					break;
				}
			}
		}
	}
	
	// When IOs TabJoy is active, inapp will pause
	public virtual void CheckIOSTabisActive() {
		if(IOSisOn) {
			// On iOS, pausesound acts as an edge trigger in place of OnApplicationPause. Each
			// change of TabIsActive is handled once.
			if(TapjoyPlugin.TabIsActive) {
				// When pausesound was turned off, turn on it as true
				if(!BlackBox.pausesound) {
					BlackBox.pausesound = true;
					
					// Checking TabJoy currency spend all
					if(TabJoyCtrlFunctions.st_got != string.Empty) TabJoyCtrlFunctions.st_got = string.Empty;
				}
			} else {
				// When pausesound was turned on, turn it off
				if(BlackBox.pausesound) {
					BlackBox.pausesound = false;
					
					// Checking got remains point
					if(TabjoyMode) CheckAnyTabPointIGot();
				}
			}
		}
	}
}
