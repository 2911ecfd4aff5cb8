/*
 * Runs the main-menu scene. Start reads player state from the static BlackBox fields, places the
 * name and score texts, builds a scrolling ranking board from comma-separated strings, and may
 * open the tutorial, the daily-bonus message or an invitation popup. Each FixedUpdate casts a ray
 * from the mouse. While Popis_On is false it matches the hit object's position against the menu
 * buttons; while it is true, WhenPopIsOn matches it against popup buttons. Every match starts
 * ButtonHit, which plays a click, pulses the button's scale and then runs that button's action,
 * sometimes after a WWW request to targetURL. The static buttonIsReady flag blocks new presses
 * until the mouse is released.
 */
using System;
using UnityEngine;
using System.Collections;
[Serializable]
public class MainMenu_Center : MonoBehaviour
{// mark serializable to be okay for pusting in to Dictionary
	
	//GoogleIAB Check
	public GoogleIAB GInapp;
	   //User info
	   public Transform mainUserInfoButton;     // I can use the one already exist on the menu
	   /// <summary>
	   /// Shown when the player opens their own profile and hidden when they open another player's
	   /// row, so the invitation controls appear only on the player's own profile.
	   /// </summary>
	   public GameObject profileInvitationGroup;
	   /// <summary>
	   /// Index of the last digit key and letter key hit. WhenPopIsOn sets them just before
	   /// starting ButtonHit, and the keypad branches of ButtonHit read them and reset them to 0.
	   /// </summary>
	   private int keynumselectnum = 0, keyselectnum = 0;
	   /// <summary>
	   /// Current shift state of the on-screen keypad. The shift button flips it, and ShiftOnOff
	   /// pushes the new state to every key.
	   /// </summary>
	   private bool shiftison;
	   //TUTRIAL
	   public Tutorial_Logic importtu;
	   //Name&EX&Level
	   public TextMesh youtext,youbesttext;
	   //mission
	   public Ruby_Sail_Logic importrubysail;
       public Multi_Lang_Set importlang;
	   //Ranking Scroller
	   private int setscrollmin = 5;//5
	   private int scrollmin;
	   public string Top_Line = "---Top Line------------------";
	   /// <summary>
	   /// Awake turns on either this group or AndroidMenu, depending on BlackBox.selMarket.
	   /// ResetDisplay fills both sets of ruby and coin texts, so either group shows the same
	   /// numbers.
	   /// </summary>
	   public GameObject IOSMenu;  
	   public Transform IOS_RubyAdd_Button; 
	   public Transform IOS_CoinAdd_Button; 
	   
	   public GameObject AndroidMenu;
	   public Transform RubyAdd_Button; 
	   public Transform CoinAdd_Button; 
	   
	   public Transform Exit_Button; 
	  
	  //================== left Top Group============================
	  public Transform Ex_Bar;
	  /// <summary>
	  /// Shows the experience percentage computed in Reset, capped at 99.
	  /// </summary>
	  public TextMesh MyExPercent;
	  
	  public TextMesh RubyNum_Android_Txt;
	  public TextMesh CoinNum_Android_Txt;
	  
	  public TextMesh RubyNum_IOS_Txt;
      public TextMesh CoinNum_IOS_Txt;
	  
	  public TextMesh LevelNum_Txt;
	  
      //================== Rank List ====================
	  private float expresent;
	  private float barpersent;
      public string Middle_Line = "---Middle Line-------------";

      /// <summary>
      /// Start moves this group horizontally so it sits left of the best-score text, never further
      /// right than x = 3.
      /// </summary>
      public Transform RCDText_Group;
      public TextMesh YouJustGotScoretxt;
      public TextMesh YourBestScoretxt;
		public Transform Scroll_Touch_Area;
		public Transform Scroll_Button;
		public Transform Scroll_Base;
		public GameObject Scroll_Mask;
	  /// <summary>
	  /// Enabled and disabled by SetLimitIndicator according to how far the ranking board has
	  /// scrolled.
	  /// </summary>
	  public Renderer Top_Limit_Indicator,Bottom_Limit_Indicator;
	  /// <summary>
	  /// World-space Y range of the scroll handle. A handle Y inside this range maps linearly to
	  /// 0..100 percent, with Sc_Down_Limit giving 0 and Sc_Up_Limit giving 100.
	  /// </summary>
	  public float Sc_Up_Limit = 42.5f;// (49.5)upper : 35.4lower
	  public float Sc_Down_Limit = -24.4f;// (-25.5)

        /// <summary>
        /// scroll_touch_on marks a drag that started on Scroll_Touch_Area, and
        /// scroll_button_touch_on marks a drag that started on Scroll_Base. FixedUpdate sets each
        /// one only while the other is false, so only one drag mode runs at a time.
        /// </summary>
        private bool scroll_touch_on;
        private bool scroll_button_touch_on;
        private float curScroll_Y_Pos;
		
        /// <summary>
        /// 1-based number of the folder the board is currently in. ScrollAction compares the
        /// board's Y against multiples of list_space * BoardBlockSize to move it forward or back
        /// and to change which folders are active.
        /// </summary>
        private int rankblockcounter = 1;//rankb is using 0,1,2
		
		/// <summary>
		/// Smooth time passed to Mathf.SmoothDamp. A finger drag drops it to 0.05 so the board
		/// follows the finger closely, and oriscrollspeed holds the value to restore on release.
		/// </summary>
		private float scrollspeed = 0.3f;
		private float oriscrollspeed;
		/// <summary>
		/// temptarget is the candidate board Y before clamping, and scrollvel is the velocity state
		/// SmoothDamp keeps between calls.
		/// </summary>
		private float temptarget;
		private float scrollvel;
		private float scrolltarget;
		/// <summary>
		/// FirstTouchPos and currenttarget record the finger's world Y and the board target when a
		/// drag starts. touch_move_dis is the distance moved since then, and Touch_Time is how long
		/// the drag has lasted, used to tell a flick from a drag.
		/// </summary>
		private float FirstTouchPos;
		private float touch_move_dis;
        private float currenttarget;
        private float Touch_Time;

		
		//Stop var
		private float TopBoardLimit;
		private float BottomBoardLimit;
		
		/// <summary>
		/// Handle Y derived from the board's position at the end of each ScrollAction. When the
		/// handle is not being dragged, it is moved here on the next step so it tracks the board.
		/// </summary>
		private float MousePosTarget;
		
        /// <summary>
        /// True once the last drag began on the scroll handle. It selects which percentage feeds
        /// SetLimitIndicator and stops the handle from being pulled back to the board's position.
        /// </summary>
        private bool ScrollButtonPartOn;

        /// <summary>
        /// Handle position as a percentage, from 0 at Sc_Down_Limit to 100 at Sc_Up_Limit.
        /// </summary>
        private float scrollpercent;

	   public string Bottom_Line = "---Bottom Line-------------";
	   public Transform Bomb_Button; 
       public Transform Start_Button; 
       public Transform Timmer_Button; 
       
       public TextMesh Bomb_RubyCost_txt;
	   public TextMesh Timmer_RubyCost_txt;
        /// <summary>
        /// Each pair is a material texture offset that selects a region of the button's texture.
        /// BombandSandWatchChecker and the toggle branches of ButtonHit switch between the On and
        /// NoHit offsets.
        /// </summary>
        private Vector2 BombNoHit_V2 = new Vector2(0f,0.5f);
        private Vector2 BombHit_V2 = new Vector2(0.5f,0.5f);
        private Vector2 BombOn_V2 = new Vector2(0.5f,0f);
	    private Vector2 BombNotAble_V2 = new Vector2(0f,0f);
        private Vector2 StartNoHit_V2 = new Vector2(0f,0.5f);
        private Vector2 StartHit_V2 = new Vector2(0f,0f);
	    private Vector2 TimmerNoHit_V2 = new Vector2(0f,0.5f);
        private Vector2 TimmerHit_V2 = new Vector2(0.5f,0.5f);
        private Vector2 TimmerOn_V2 = new Vector2(0.5f,0f);
	    private Vector2 TimmerNotAble_V2 = new Vector2(0f,0f);
		
        /// ==========MENU Icon indicator============
		public Renderer Item_UnLock_Icon;
		public Renderer CC_UnLock_Icon;
		public Renderer Mission_UnLock_Icon;
		
		public Transform Speaker_Button;
        public Transform Colleation_Button;
	   	public Transform Shop_Button;
		//popUp
        private float buttonenlargesize = 0.9f;
		/// <summary>
		/// Record which volume slider is being dragged. A drag on one slider can start only while
		/// the other is off.
		/// </summary>
		private bool volbgctrl_isOn = false;
		private bool volfxctrl_isOn = false;
		/// <summary>
		/// The slider knob's X is kept within -19..19, which maps to volume 0..1 through vol = x /
		/// 38 + 0.5. For example, x = 0 gives 0.5 and x = -9.5 gives 0.25.
		/// </summary>
		private float volctrl_maxPos = 19f;
		private float volctrl_minPos = -19f;
		private float volctrlPos;
        private Vector2 SpeakerNoHit_V2 = new Vector2(0f,0.5f);
        private Vector2 SpeakerHit_V2 = new Vector2(0f,0f);

        private Vector2 ColleationNoHit_V2 = new Vector2(0f,0.5f);
        private Vector2 ColleationHit_V2 = new Vector2(0f,0f);

        private Vector2 ShopNoHit_V2 = new Vector2(0f,0.5f);
        private Vector2 ShopHit_V2 = new Vector2(0f,0f);
	   
	    /// <summary>
	    /// Holds each popup's group object and its buttons. Opening and closing a popup means
	    /// activating or deactivating its group.
	    /// </summary>
	    public PopUpWindows popup = new PopUpWindows();
		//
        public BlackBox importblackbox;
	    public StartLoader importstartloader;
		
		//Audio manage
		[NonSerialized]
		public static bool buttonIsReady = true;
		/// <summary>
		/// Single audio source for all menu click sounds and the effects-volume test sound.
		/// ButtonHit swaps its clip before each Play.
		/// </summary>
		public AudioSource mainmenuaudio;
		public AudioClip click0,enter_fx,cancel_fx,keyboardfx,select_fx,scrollhitsound,testfx,startsound;
		
		//Ray Casting
	    public Camera maincamera;
		/// <summary>
		/// Shared by FixedUpdate, WhenPopIsOn and SpeakerPopAction. SpeakerPopAction reads the hit
		/// left by the raycast that WhenPopIsOn makes just before calling it.
		/// </summary>
		private RaycastHit hit;
		private Ray ray;
		private bool GamePaused;
	    /// <summary>
	    /// Popis_On tells FixedUpdate to send input to the popups instead of the menu.
	    /// CheckTodayCoinBonusChecker and InvitationAction also wait for it to become false before
	    /// opening a popup of their own.
	    /// </summary>
	    [NonSerialized]
	    public static bool Popis_On;
	    private bool buttOnProcess = false;
	    private Transform targetButotn;
	    private string setkind = "none";
	    /// <summary>
	    /// Coin exchange tier picked in the coin popup. It indexes coinex_button and is sent to the
	    /// server; 0, 1 and 2 add 10, 100 and 1000 coins.
	    /// </summary>
	    private int coinex_selectnum = 0; //0 bronze ...
	   
	   //Ranking List Block
	   public GameObject ranking_list_Block, emptyfolder;
	    
	   /// <summary>
	   /// Parent of every ranking folder. Scrolling moves only this transform's Y; the rows keep
	   /// their local offsets.
	   /// </summary>
	   public Transform Ranking_Board;
		
       /// <summary>
       /// RankBlocks holds one folder object per BoardBlockSize rows. AllRankBlock holds every row
       /// in rank order, so index i is rank i + 1.
       /// </summary>
       public GameObject[] RankBlocks;
	   private GameObject[] AllRankBlock;
	
	   /// <summary>
	   /// Index into AllRankBlock of the row last tapped. It is also passed to
	   /// UserInfo_Ctrl.CallUserInfo when the player's own profile is opened.
	   /// </summary>
	   private int SelUserNum = 1;//This variabel for inform userinfo box which EX has been choiced
	
	   private GameObject R_List;
	   private GameObject R_Folder;
	   
       /// <summary>
       /// Vertical world distance between rows. Rank r sits (r - 1) * list_space below the first
       /// row, so raising the board by that much brings it to the first row's place.
       /// </summary>
       private float list_space = 13.935f;
	   /// <summary>
	   /// Replaced in RankingBlockSetup by the number of parsed rows. FixedUpdate's row loop then
	   /// runs over exactly AllRankBlock.Length entries.
	   /// </summary>
	   private int listNum = 1000;
	   /// <summary>
	   /// Rows per folder. Only a couple of folders are active at once, and ScrollAction switches
	   /// them as the board moves.
	   /// </summary>
	   private int BoardBlockSize = 50;//50
	   /// <summary>
	   /// Number of folders, equal to listNum / BoardBlockSize rounded up.
	   /// </summary>
	   private int numofBoardRange;

	    /// <summary>
	    /// Set once the board has been moved to the player's own rank, so that jump happens only on
	    /// the first ScrollAction.
	    /// </summary>
	    private bool autofocusdone;
		
		
		//For ranking Data Save and Load
       public string targetURL; 
	   /// <summary>
	   /// Handle for the coin exchange request, awaited inside ButtonHit.
	   /// </summary>
	   public WWW coin_ex_check;
       public WWW ruby_pur_check;
       public WWW Start_Check;

	
	   /// <summary>
	   /// Player's world rank. Start sets it to 1001 when BlackBox reports "out", which is above
	   /// 1000 and so skips the jump to the player's row in ScrollAction.
	   /// </summary>
	   public int myrank;

        /// <summary>
        /// Hides the three unlock icons until UpdateIconIndicator decides them in Start, then shows
        /// only the store menu that matches the market in BlackBox.selMarket.
        /// </summary>
        public virtual void Awake()
        {
            Item_UnLock_Icon.enabled = false; CC_UnLock_Icon.enabled = false; Mission_UnLock_Icon.enabled = false;
			if (BlackBox.selMarket == "IOS_AppStore")
			{
				AndroidMenu.SetActive(false);
				IOSMenu.SetActive(true);
			}
			else
			{
				IOSMenu.SetActive(false);
				AndroidMenu.SetActive(true);
			}
        }
		
        /// <summary>
        /// Lays out the scene from BlackBox state. RankingBlockSetup has to run before any
        /// ScrollAction, because FixedUpdate indexes AllRankBlock and RankBlocks. CheckTurisOn and
        /// CheckInvitation come last, after Popis_On is cleared, because the popups they open wait
        /// for it to be false.
        /// </summary>
        public virtual void Start()
		{
           // Puts the bomb and timer buttons on the textures that match their saved on/off state.
           BombandSandWatchChecker(); 
		   
		   // An empty stored name falls back to the label "YOU".
		   if(BlackBox.curname != string.Empty)
			youtext.text = BlackBox.curname;
		   else
		    youtext.text = "YOU";
		    
			// Places the user-info button 6 world units left of the name text's left edge, so it
			// follows the name's rendered width.
			float mynameendpoint = youtext.renderer.bounds.min.x-6;
			Vector3 ninputpos = mainUserInfoButton.transform.position;
			ninputpos.x = mynameendpoint;
			mainUserInfoButton.transform.position = ninputpos;
			
			// Clearing the last-pressed position means the first press in this scene is never
			// mistaken for a repeat in ButtonHit.
			BlackBox.justclickpos = Vector3.zero;
			
			// Menu clicks use the effects volume.
			mainmenuaudio.volume = BlackBox.fxsoundvol;
			buttonIsReady = true;
			BlackBox.pausegame = false;
			/////////////
			UpdateIconIndicator();
			////////////
			autofocusdone = false;
			popup.message.xbutton.renderer.enabled = true;
			////
			YouJustGotScoretxt.text = importblackbox.ScoreDisplayManager(BlackBox.SavedLocalRecentScore);
			YourBestScoretxt.text = importblackbox.ScoreDisplayManager(BlackBox.SavedLocalScore);
			
			Bounds bestbounds = YourBestScoretxt.renderer.bounds;
			// Sets the group's X to the smaller of 3 and five units left of the best score's left
			// edge. A left edge at 10 gives 5, which is more than 3, so X becomes 3; a left edge
			// at 6 gives X = 1.
			if(bestbounds.min.x-5 > 3)
			{
				float inputpoint = 3;
			    Vector3 vinputpos = RCDText_Group.transform.position;
			    vinputpos.x = inputpoint;
			    RCDText_Group.transform.position = vinputpos;
			}
			else
			{
				float inputposit = bestbounds.min.x-5;
			    Vector3 inputpos2 = RCDText_Group.transform.position;
			    inputpos2.x = inputposit;
			    RCDText_Group.transform.position = inputpos2;
			}
			
			// Any value other than "out" has to be an integer string, because int.Parse throws
			// otherwise.
			if(BlackBox.curMyWorldRank == "out")
			  myrank = 1001;
			else
			  myrank = int.Parse(BlackBox.curMyWorldRank);
			
			targetURL = BlackBox.targetUrl;
			///////////////////
			
			RankingBlockSetup();
			
			// Places the volume sliders, fills the counters and experience bar, and hides every
			// popup group.
			Reset();
			
			Popis_On = false;
			
			// May open the tutorial or queue the daily-bonus message; CheckInvitation may then
			// queue an invitation popup behind it.
			CheckTurisOn();	
			CheckInvitation();
			
		}
		
        /// <summary>
        /// Runs the per-step input loop. Escape and the menu buttons are handled only while no
        /// popup is open, button presses need buttonIsReady, and ScrollAction runs on every step
        /// whatever the popup state.
        /// </summary>
        public virtual void FixedUpdate() 
		{   
                    // Escape counts again only after it has been released, so holding the key
                    // fires one action instead of one per step.
                    if (!Input.GetKey(KeyCode.Escape) && !BlackBox.escisready)
			        	BlackBox.escisready = true;
					
			    	// The ray is built every step so WhenPopIsOn and SpeakerPopAction can raycast
			    	// with it too.
			    	ray = maincamera.ScreenPointToRay(Input.mousePosition);
			    	
				    if(!GamePaused)
				    {
						////////////////////////////////////////////
                        if(Popis_On)
                        {
                            WhenPopIsOn();
                        }
						else
						{
							// Escape goes through the same ButtonHit path as tapping the exit
							// button, so it opens the exit popup.
							if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
							{
								StartCoroutine(ButtonHit(Exit_Button,cancel_fx,0.5f,true,false));
							}
								 
							// Buttons are recognised by comparing the hit object's world position
							// with each button's position, not by reference. Two objects at the
							// same position would therefore both match.
							if (Physics.Raycast(ray, out hit, 80))
							{
								//coin,ruby Ex
                                  if(hit.transform.position == RubyAdd_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								  	// The ruby button's action starts the in-app purchase flow
								  	// through Ruby_Sail_Logic.
								  	StartCoroutine(ButtonHit(RubyAdd_Button,click0,0.5f,true,false));
								  }
								  
							      if(hit.transform.position == CoinAdd_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
                                  	StartCoroutine(ButtonHit(CoinAdd_Button,click0,0.5f,true,false));
								  }
								  
								  if(hit.transform.position == Exit_Button.position && buttonIsReady && Input.GetMouseButton(0))
                                  {
                                  	StartCoroutine(ButtonHit(Exit_Button,cancel_fx,0.5f,true,false));
								  }
								  				  
								  // Looks for the tapped row's user-info button among all rows and
								  // stops at the first one whose position matches.
								  for( int ij = 0; ij < listNum; ij++)
								  {//ranking_user_info
									if(hit.transform.position == AllRankBlock[ij].GetComponent<ScoreList_Block>().userinfobutton.transform.position && buttonIsReady && Input.GetMouseButton(0))
									{   
										// Converts only the mouse's screen Y to world Y. Taps on a
										// row button outside the world band from -29 to 45 are
										// ignored, but the loop still stops there.
										Vector3 inputwinpos =  maincamera.ScreenToWorldPoint(new Vector3(0,Input.mousePosition.y,0));
										
										if(!(inputwinpos.y >= 45) && !(inputwinpos.y <= -29))
										{ 
                                        	// Recorded before ButtonHit runs, so its row branch
                                        	// knows which row to open.
                                        	SelUserNum = ij;
											
											StartCoroutine(ButtonHit(AllRankBlock[ij].GetComponent<ScoreList_Block>().userinfobutton.transform,click0,0.5f,true,false));
										}
										break;
									}  
								  }
								  
								  if(hit.transform.position == mainUserInfoButton.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								  	StartCoroutine(ButtonHit(mainUserInfoButton,click0,0.5f,true,false));
								  }
								 
								  if(hit.transform.position == Bomb_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								 	StartCoroutine(ButtonHit(Bomb_Button,click0,0.5f,false,false));
								  }
								  
								  if(hit.transform.position == Start_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
										StartCoroutine(ButtonHit(Start_Button,startsound,0.5f,true,false));
								  }
								   
								  if(hit.transform.position == Timmer_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								 	StartCoroutine(ButtonHit(Timmer_Button,click0,0.5f,false,false));
								  }
								  
								  if(hit.transform.position == Speaker_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								  	StartCoroutine(ButtonHit(Speaker_Button,click0,0.5f,true,false));
								  }
								  
								  if(hit.transform.position == Colleation_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								  	StartCoroutine(ButtonHit(Colleation_Button,click0,0.5f,true,false));
								  }
								  
								  if(hit.transform.position == Shop_Button.position && buttonIsReady && Input.GetMouseButton(0))
								  {
								  	StartCoroutine(ButtonHit(Shop_Button,click0,0.5f,true,false));
								  }
								  
								  // A press on Scroll_Base starts a handle drag and a press on
								  // Scroll_Touch_Area starts a board drag. Neither needs
								  // buttonIsReady, and ScrollAction acts on them later in this
								  // same step.
								  if(hit.transform.position == Scroll_Base.position && ! scroll_touch_on && Input.GetMouseButton(0))
								   scroll_button_touch_on = true;
						          
						          if(hit.transform.position == Scroll_Touch_Area.position && ! scroll_button_touch_on && Input.GetMouseButton(0))
						           scroll_touch_on = true;  
						   }
						}
						///////////////////////////////////////////
						

					}
				//moving touch
				if(!Input.GetMouseButton(0) && !buttonIsReady)
				{   //when the player was moving someting,and is just stopped :release button instanly will activate button function
					// Releasing the mouse re-arms presses. Drags and ButtonHit both clear
					// buttonIsReady, so nothing new fires until the button is let go.
					buttonIsReady = true;
					if(buttOnProcess)
					  buttOnProcess = false;
				}
				///////////////////////////////////////////
				ScrollAction();
		}
		
		/// <summary>
		/// Writes the ruby and coin counts to the Android texts and copies them to the iOS texts.
		/// The level text's character size shrinks from 1.25 to 0.8 at level 100 and above, where
		/// it has three digits.
		/// </summary>
		public virtual void ResetDisplay()
		{
		    RubyNum_Android_Txt.text = "X " + importblackbox.NumDisplayManager(BlackBox.curRuby);
		    CoinNum_Android_Txt.text = "X " + importblackbox.NumDisplayManager(BlackBox.curCoin);
		    RubyNum_IOS_Txt.text = RubyNum_Android_Txt.text;
		    CoinNum_IOS_Txt.text = CoinNum_Android_Txt.text;
			
			if(BlackBox.curLevel >= 100)
			   LevelNum_Txt.characterSize = 0.8f;
            else
			   LevelNum_Txt.characterSize = 1.25f;
			LevelNum_Txt.text = string.Empty + BlackBox.curLevel;
			
		}
		
		/// <summary>
		/// Puts the menu in its resting state: single touch, sliders placed from the saved volumes,
		/// cost labels, experience bar, and all popup groups hidden. Start calls it after the
		/// ranking board is built.
		/// </summary>
		public virtual void Reset()
        {
		    ///////////Multi-Touch Allow///////////////////
            Input.multiTouchEnabled = false;
			////////////Popup PopMessage/////
	        BlackBox.bgsoundindex = 1;
			// Inverse of the slider mapping: x = vol * 38 - 19. A volume of 1 gives 19, 0 gives
			// -19, and 0.25 gives -9.5.
			float vol_transparent = BlackBox.bgsoundvol/(1f/(volctrl_maxPos*2)) - volctrl_maxPos;
			Vector3 Vol_pos = popup.speaker.bgm_vol_ctrl_button.position;
			
			Vol_pos.x = vol_transparent;
			popup.speaker.bgm_vol_ctrl_button.position = Vol_pos;
			/// fx
			vol_transparent = BlackBox.fxsoundvol/(1f/(volctrl_maxPos*2)) - volctrl_maxPos;
			Vol_pos = popup.speaker.fx_vol_ctrl_button.position;
			
			Vol_pos.x = vol_transparent;
			popup.speaker.fx_vol_ctrl_button.position = Vol_pos;
			
			////For ex Display
			ResetDisplay();
			////////Bomb & SandWatch Postion & txtdisplay////
			Bomb_RubyCost_txt.text = string.Empty + BlackBox.Bomb_Coin_Cost;
			// Shows the configured coin costs of the bomb and timer options.
			Timmer_RubyCost_txt.text = string.Empty + BlackBox.Timmer_Coin_Cost;
			/////////ex percent/////////////////
            long myex = 0;
			// The points needed come from LvlClearPoint on level 1. On higher levels they come
			// from totalremainpoint, falling back to LvlClearPoint when that is 0.
			long getEx = 0;
			if(BlackBox.curLevel == 1)
			   myex = BlackBox.LvlClearPoint;
		     else
		     {
			   if(BlackBox.totalremainpoint != 0)
			     myex = BlackBox.totalremainpoint;
			   else
			     myex = BlackBox.LvlClearPoint;
			 }
			
			 getEx = BlackBox.dpgettingscore;
			 
             // Works out 100 * getEx / myex in float. For example, 50 points earned of 200 needed
             // gives 25.
             expresent = 100 / ((float)myex/(float)getEx);
             long xpdisplay = (long)expresent;
        	 // Truncates to a whole number and never shows more than 99%.
        	 if(xpdisplay >= 100)
                xpdisplay = 99;
        	 MyExPercent.text = xpdisplay  +"%";
        
        	 // 25% becomes a mask offset of -0.25, so the bar fills as the offset moves negative.
        	 barpersent = expresent / 100 * (-1);
        	 Ex_Bar.renderer.material.SetTextureOffset ("_Mask", new Vector2(barpersent,0));
			///////
			
			Scroll_Mask.SetActive(true);
			// Every popup starts closed; Popis_On is cleared later in Start.
			popup.exitpop.group.SetActive(false);
			popup.message.group.SetActive(false);
			
			popup.speaker.group.SetActive(false);
		}
		
		/// <summary>
		/// Builds the ranking board. Rows are instantiated top to bottom with their rank, name,
		/// score and country, grouped into folders of BoardBlockSize rows, and only the first two
		/// folders are left active. The name and country strings need at least as many
		/// comma-separated entries as the score string, and score and country entries have to parse
		/// as numbers.
		/// </summary>
		public virtual void RankingBlockSetup()
		{
			//part01
			string[] preRankNameData = BlackBox.curRankNameData.Split(","[0]);
			string[] preRankScoreData = BlackBox.curRankScoreData.Split(","[0]);
			string[] preRankCountryData = BlackBox.curRankCountryData.Split(","[0]);
			
			// The last split element is not used as a row, so a score string ending in a comma,
			// such as "30,20,10,", gives three rows.
			listNum = preRankScoreData.Length - 1;
			//Scroller setting
			if(listNum > setscrollmin)
		      scrollmin = setscrollmin;
			 else
			  scrollmin = 1;
			
			Vector3 getnewpos = Ranking_Board.position; 
			
			// Folder count rounded up: 120 rows give 120 / 50 = 2.4, the integer division gives 2,
			// and since 2.4 > 2 it becomes 3. Exactly 100 rows give 2.
			float listnumfloat = listNum; 
			float boardrangefloat = listnumfloat / BoardBlockSize;
            numofBoardRange = listNum / BoardBlockSize;
			
			if(boardrangefloat > (float)numofBoardRange)
			  numofBoardRange += 1;
			
			RankBlocks = new GameObject[numofBoardRange];
			AllRankBlock = new GameObject[listNum];
			
			///////part02
			int foldernum = 1;
			// Creates the folders at the board's position and parents them to it, so moving the
			// board moves every folder.
			for(int gh = 0; gh <= numofBoardRange-1; gh++)
			{
				R_Folder = (GameObject)Instantiate(emptyfolder, Ranking_Board.position, Quaternion.identity);
				R_Folder.name = "Range" + (gh+1);
				R_Folder.transform.parent = Ranking_Board;
				RankBlocks[gh] = R_Folder;// mark on array for folding
			}
			///////part02.5
			for(int rk = 0; rk <= listNum - 1; rk++)
			{
			   // Each row starts list_space below the previous one, because getnewpos.y drops
			   // after each row.
			   R_List = (GameObject)Instantiate(ranking_list_Block, getnewpos, Quaternion.identity);
			   R_List.GetComponent<ScoreList_Block>().ranktxt.text = string.Empty + (rk + 1);
			   R_List.GetComponent<ScoreList_Block>().nametxt.text = preRankNameData[rk];
			   R_List.GetComponent<ScoreList_Block>().scoretxt.text = importblackbox.ScoreDisplayManager(long.Parse(preRankScoreData[rk]));
			   R_List.GetComponent<ScoreList_Block>().countrynum = int.Parse(preRankCountryData[rk]);
			   R_List.name = "rank" + (rk+1);
			   AllRankBlock[rk] = R_List;
			   
			   // Odd-indexed rows lose their background block, which gives alternating row
			   // backgrounds.
			   if(rk % 2 == 1)
		       {
		       	 Destroy(R_List.GetComponent<ScoreList_Block>().bgblock);
		       }
			   //neatly classify each file
			  	 if(rk < BoardBlockSize * foldernum)
				 {
			  	   // Folders from the third onward (index 2 and up) are switched off as they are
			  	   // filled, so only the first two start active.
			  	   if(foldernum > 2)// for leav two bucket active = true
				     RankBlocks[foldernum-1].SetActive(false);// clear space for taking big exbuffningProgress
					R_List.transform.parent = RankBlocks[foldernum-1].transform;

				   // After the last row of a folder, for example index 49, later rows go into the
				   // next folder.
				   if(rk == BoardBlockSize * foldernum - 1)
				   	 foldernum++;
				  } 
			 getnewpos.y -= list_space;
			 //////
			}
		}
		
		/// <summary>
		/// Shows the top and bottom limit indicators from a 0..100 scroll percentage. At 99.9 or
		/// more only the bottom one shows, at 0.2 or less only the top one shows, and in between
		/// both show.
		/// </summary>
		public virtual void SetLimitIndicator(float percentage)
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
		/// Moves the ranking board every step. The board's Y eases toward scrolltarget, which is
		/// set by finger drags, flicks or the scroll handle and clamped to 0..list_space * (listNum
		/// - scrollmin). Folders are switched on and off as the board crosses their edges, and the
		/// handle and limit indicators are then updated from the board's position.
		/// </summary>
		public virtual void ScrollAction()
		{
			if(myrank <= 1000 && !autofocusdone)
		   {
		     // First-frame jump so the player's own row sits where rank 1 starts. Rank 3 gives
		     // 13.935 * 3 - 13.935 = 27.87, and rank 1 gives 0.
		     float go2pos = (list_space * myrank) - list_space;
		     Vector3 go2mypos = Ranking_Board.position;
		     go2mypos.y = go2pos;
			 Ranking_Board.position = go2mypos;
			
			 scrolltarget = Ranking_Board.position.y;
			 autofocusdone = true;
		   }
			///
			//when user is touching the board
			if(scroll_touch_on && Input.GetMouseButton(0))
			{
                // buttonIsReady is still true on the first step of a drag, so this block records
                // the drag's starting state once.
                if(buttonIsReady)
                { //first touch
                  ScrollButtonPartOn = false;
				  oriscrollspeed = scrollspeed;
				  currenttarget = scrolltarget;
				  // Small smooth time so the board follows the finger closely during the drag.
				  scrollspeed = 0.05f;
				  Touch_Time = 0f;
				  FirstTouchPos = maincamera.ScreenToWorldPoint(Input.mousePosition).y;
	   		      //Stop var
				  TopBoardLimit = (list_space * (listNum - scrollmin));
				  BottomBoardLimit = 0;
				  //
				  buttonIsReady = false;
				}
				
				  // Finger movement in world units since the press. An upward drag gives a
				  // positive distance and raises the board.
				  touch_move_dis = maincamera.ScreenToWorldPoint(Input.mousePosition).y - FirstTouchPos;
				  
				  //Stop
				  temptarget = currenttarget + touch_move_dis;  
				  
				  // Accumulates how long the finger has been down, used on release to tell a flick
				  // from a drag.
				  Touch_Time += Time.deltaTime;
				  
				  // When the target passes the top limit, it is clamped and buttonIsReady is set
				  // back to true. The next step then re-runs the first-touch block, which restarts
				  // the drag from the finger's current position.
				  if(temptarget > TopBoardLimit)
				  {
				  	  temptarget = TopBoardLimit;
		  		      buttonIsReady = true;
				  }
		  		  else if( temptarget < BottomBoardLimit)
		  		  {
		  		  	  temptarget = BottomBoardLimit;
				  }
                  /////Examine if it is a normal touch or slime touch if it is slime touch activate slime mode
			      scrolltarget = temptarget;
			}

            /////when user is not touching the board
		    else if(scroll_touch_on)
		    {
		    	// A release within 0.4 s counts as a flick and throws the target five times the
		    	// dragged distance from where the drag started. For example, 10 units becomes 50,
		    	// then it is clamped to the range.
		    	if(Touch_Time < 0.4f)
                {
                     temptarget = currenttarget  + (touch_move_dis * 5);  
				  
                  if(temptarget > TopBoardLimit)
				      temptarget = TopBoardLimit;
		  		  else if( temptarget < BottomBoardLimit)
		  		      temptarget = BottomBoardLimit;
                  
                  scrolltarget = temptarget;///

                   Touch_Time = 0;
                }
			    // Ends the board drag, restores the smooth time from oriscrollspeed and re-arms
			    // buttons.
			    scrollspeed = oriscrollspeed;
			  	scroll_touch_on = false;
				buttonIsReady = true;
			}
			//when user is touing scroll button
			if(scroll_button_touch_on && Input.GetMouseButton(0))
			{
				// On the first step of a handle drag, the handle grows by 1 on X and Z and plays
				// the scroll sound. The matching shrink happens on release.
				if(buttonIsReady)
				{//one hit
				  ///hit button
				  ScrollButtonPartOn = true;
				  Scroll_Button.localScale = new Vector3(Scroll_Button.localScale.x + 1,1,Scroll_Button.localScale.z + 1);
				  mainmenuaudio.clip = scrollhitsound;
				  mainmenuaudio.Play();
				/////
				  buttonIsReady = false;
			    }
			    // The handle follows the finger's world Y, clamped to Sc_Down_Limit..Sc_Up_Limit.
			    curScroll_Y_Pos = maincamera.ScreenToWorldPoint(Input.mousePosition).y;
			    //traped it whale finger is moving
			    if(curScroll_Y_Pos > Sc_Up_Limit)
			       curScroll_Y_Pos = Sc_Up_Limit;
			     else if(curScroll_Y_Pos < Sc_Down_Limit)
			       curScroll_Y_Pos = Sc_Down_Limit;
			    //
                float setbuttonpos = curScroll_Y_Pos;//var transform
			    //set the scroll button y-pos
			    Vector3 setbpos = Scroll_Button.position;
			    setbpos.y = setbuttonpos;
			    Scroll_Button.position = setbpos;//var transform
			    
			    //set the position to percentage
				scrollpercent = (Sc_Down_Limit - curScroll_Y_Pos)/(Sc_Up_Limit - Sc_Down_Limit) * (-100);
				
				// Turns the handle percentage into a board target: range * (1 - percent / 100).
				// With the default limits a handle at 9.05 is 50%, which targets half the range;
				// 100% targets 0, the top of the list.
				scrolltarget = (((list_space * (listNum - scrollmin) * (scrollpercent / 100)) - (list_space * (listNum - scrollmin))) * (-1));   
			}
			else
			{
				// On release, the handle shrinks back by the 1 it grew and buttons are re-armed.
				if(scroll_button_touch_on)
				{
				  Scroll_Button.localScale = new Vector3(Scroll_Button.localScale.x - 1, 1, Scroll_Button.localScale.z - 1 );
                  scroll_button_touch_on = false;
			  	  buttonIsReady = true;
                }
			
			   // When the handle is not being dragged, it is moved to the Y derived from the board
			   // on the previous step, clamped to its limits. With one row or none the board has
			   // no range, so the handle is parked at 0.
			   if(!ScrollButtonPartOn)
			   {
				  //equalize the board ypos and button ypos
				  if(listNum <= 1)
				  	 MousePosTarget = 0;
				  
				  if(MousePosTarget > Sc_Up_Limit)
				  	 MousePosTarget = Sc_Up_Limit;
				  else if (MousePosTarget < Sc_Down_Limit)
				  	 MousePosTarget = Sc_Down_Limit;
				  //
				  float setbuttonpos = MousePosTarget;//var transform
				  //set the scroll button y-pos
				  Vector3 setbpos = Scroll_Button.position;
				  setbpos.y = setbuttonpos;
				  Scroll_Button.position = setbpos;//var transform
				  /////////////////////
			    }
			}
			//
			//Activate nearest folder
		
			if(Ranking_Board.position.y > (list_space * BoardBlockSize)*(rankblockcounter) && RankBlocks[rankblockcounter-1].active)
		    {
		    	// Moving forward past the end of the current folder (list_space * 50 * counter,
		    	// which is 696.75 per folder) turns off the folder being left and turns on the one
		    	// after the next. About two folders stay active around the board's position, and
		    	// the last folder is never turned off here.
		    	if(numofBoardRange-1 != rankblockcounter)// to prevent index out of bounds exceton
		          RankBlocks[rankblockcounter-1].SetActive(false);//old blocks
		        // The checks against numofBoardRange keep every index inside RankBlocks and stop
		        // the counter at the last folder.
		        if(rankblockcounter+1 < numofBoardRange)
				  RankBlocks[rankblockcounter+1].SetActive(true);// New blocks
				if(rankblockcounter < numofBoardRange -1)
		      	  rankblockcounter+= 1;
			}
		    //cent      
		    if(Ranking_Board.position.y < (list_space * BoardBlockSize)*(rankblockcounter-1))
		    {
		      	// Moving back above the start of the current folder steps the counter down,
		      	// reactivates that folder and turns off the folder two ahead, undoing the forward
		      	// swap.
		      	if(rankblockcounter > 1)
		      		 rankblockcounter -= 1;
		      	if(!RankBlocks[rankblockcounter-1].active)
		      	{
				  RankBlocks[rankblockcounter-1].SetActive(true);//old blocks
		        
		          if(rankblockcounter+1 < numofBoardRange)
		            RankBlocks[rankblockcounter+1].SetActive(false);// New blocks// Range block position just move ....
		        }
		    } 
		    ///
		    //Scrollinzy place
		    float Get_y_pos;
			
			// Eases the board's Y toward scrolltarget using scrollvel as SmoothDamp's velocity
			// state and scrollspeed as its smooth time.
			Get_y_pos = Mathf.SmoothDamp(Ranking_Board.position.y,scrolltarget,ref scrollvel,scrollspeed);
			Vector3 boardpos =  Ranking_Board.position;
		    boardpos.y = Get_y_pos;
		    Ranking_Board.position = boardpos;
		    
		    //position to scroll percentage
		    float nonspercent = ((list_space * (listNum - scrollmin)) - Ranking_Board.position.y)/(list_space * (listNum - scrollmin)) * 100;//percent
		    
		    // Maps the board's percentage back to a handle Y: (Up - Down) * p / 100 + Down. 100%
		    // gives 42.5 and 0% gives -24.4 with the defaults.
		    MousePosTarget = (((Sc_Up_Limit - Sc_Down_Limit) * (nonspercent/100)) -  Sc_Down_Limit * (-1));
			
			// While the handle drives scrolling, the indicators follow the handle's percentage;
			// otherwise they follow the board's percentage.
			if(ScrollButtonPartOn)
		       SetLimitIndicator(scrollpercent);
			else
			   SetLimitIndicator(nonspercent);
		}
		
		/// <summary>
		/// Handles a press on a button. It blocks further presses, plays the click clip, grows the
		/// button by clicksize (on X and Y when yzconvert is true, otherwise on X and Z with Y
		/// forced to 1), waits for the clip to finish, shrinks it back, and then runs the action
		/// chosen by comparing the Transform with each known button. With clickonce, a second press
		/// at the position stored in BlackBox.justclickpos is ignored until another button has been
		/// pressed.
		/// </summary>
		public virtual IEnumerator ButtonHit(Transform buttonname, AudioClip clicksound, float clicksize, bool clickonce, bool yzconvert)
		{	
            string[] chkerror = null;
            
			bool blockcommand = false;
			
			// Cleared at once so a held mouse button or Escape does not start another ButtonHit on
			// the next FixedUpdate.
			BlackBox.escisready = false;
			buttonIsReady = false;
		    //It needed to avoid multiple clicking
		    if(BlackBox.justclickpos != buttonname.position)
		    {
		    // Stores the pressed button's position so the repeat check above can catch a second
		    // press of the same button.
		    BlackBox.justclickpos = buttonname.position;
		    blockcommand = false;
			//sound
			    mainmenuaudio.clip = clicksound;
			    mainmenuaudio.Play();
			
			// Keypad keys pass yzconvert, so they grow on X and Y; other buttons grow on X and Z.
			if(yzconvert)
			  buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x + clicksize,buttonname.transform.localScale.y + clicksize,buttonname.transform.localScale.z);
			else
		      buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x + clicksize,1,buttonname.transform.localScale.z + clicksize);
		    
		    // The action below runs only after the click sound has finished playing.
		    yield return new WaitForSeconds(clicksound.length);//0.2f
		    
		    //to original
		     if(yzconvert)
			   buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x - clicksize,buttonname.transform.localScale.y - clicksize,buttonname.transform.localScale.z);
		     else
		    	buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x - clicksize,1,buttonname.transform.localScale.z - clicksize);
		     
			 // Buttons that may be pressed repeatedly, such as toggles, volume ends and keypad
			 // keys, clear the stored position so the next press is not blocked.
			 if(! clickonce )
			 {
		      BlackBox.justclickpos = Vector3.zero;
			 }
		   }
		   else
           {
              blockcommand = true;
           }

			// Each branch below compares Transform references, unlike the position matching used
			// to detect the hit.
			if(!blockcommand)
			{
			//Action
			Transform btn = buttonname;
			///
			//======================
			 if(btn == RubyAdd_Button)
			 {
                 // Hands the ruby purchase to Ruby_Sail_Logic.
                 importrubysail.InappActiveStart();
			 }
			else if(btn == CoinAdd_Button)
			 {
				 // Opens the coin exchange popup and re-arms buttons right away, so the popup's
				 // buttons respond without waiting for a release.
				 popup.coinadd.group.SetActive(true);
				 
				 Popis_On = true;
				 buttonIsReady = true;
			 }
			else if(btn == popup.coinadd.xbutton)
			 {
				 popup.coinadd.group.SetActive(false);
				 Popis_On = false;
				 buttonIsReady = true;
			 }
			 else if(btn == popup.coinadd.coinex_button[coinex_selectnum])
			 {
			 	 // coinex_selectnum was set by WhenPopIsOn just before this coroutine started, so
			 	 // the branch above matches the tier that was actually tapped.
			 	 print("coinex_selectnum : " + coinex_selectnum);
			 	 // Request with the escaped app id, the tier and command 4. The reply is read
			 	 // below.
			 	 string callforCoinEx = targetURL + "?appid=" + WWW.EscapeURL(BlackBox.curAppId) + "&coinexnum=" + coinex_selectnum + "&command=" + 4;
		  		 coin_ex_check = new WWW(callforCoinEx);
				 
				  yield return coin_ex_check;
				  // The reply is split only when there is no transport error. The || below stops
				  // chkerror[0] from being read when chkerror is still null.
				  if(string.IsNullOrEmpty(coin_ex_check.error))
                     chkerror = coin_ex_check.text.Split(","[0]);
				
				  // A network error or a reply whose first comma field is "Error" closes the coin
				  // popup and shows the server-busy message with its close button enabled.
				  if(!string.IsNullOrEmpty(coin_ex_check.error) || chkerror[0] == "Error")// prevent checkerError
				  {	
					  popup.coinadd.group.SetActive(false);
					  popup.message.group.SetActive(true);
					  popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg3", popup.message.messagetxt,false,0);//"Sorry.\n Server is busy.\n Pleass try again later."
					  SwitchMessageXButton(true);
					  buttonIsReady = true;
				  }
				  else
				  {   
				    // A first line of "NotenoughRuby" sends the player to the ask popup in
				    // ruby-charging mode. Any other reply is parsed whole as the new ruby balance.
				    string[] check = coin_ex_check.text.Split("\n"[0]);
                    if(check[0] == "NotenoughRuby")
					{
					  popup.coinadd.group.SetActive(false);
					  popup.askpop.messagetxt.text = importlang.AutoTrans("GuidMsg13", popup.askpop.messagetxt,false,0);
					  popup.askpop.group.SetActive(true);
					  // With charge_ruby true, the ask popup's confirm button starts a ruby
					  // purchase instead of reopening the coin popup.
					  popup.askpop.charge_ruby = true;
					  Popis_On = true;
					  buttonIsReady = true;
					}
					else
					{
					   // The ruby balance comes from the server, while the coin amount is added
					   // locally by tier.
					   BlackBox.curRuby = int.Parse(coin_ex_check.text);
					   switch(coinex_selectnum)
					   {
						 case 0: BlackBox.curCoin += 10; break;
						 case 1: BlackBox.curCoin += 100; break;
						 case 2: BlackBox.curCoin += 1000; break;
					   } 
					  // Saves the new coin total under "Lo_coin" before refreshing the counters.
					  PlayerPrefs.SetInt("Lo_coin",BlackBox.curCoin);
					  ResetDisplay();
					  
					  // Resets the tier so the next time the popup opens, the button check starts
					  // from the first tier.
					  coinex_selectnum = 0;
					 
					  popup.coinadd.group.SetActive(false);
					  
					  Popis_On = false;
					  buttonIsReady = true;
				    }
				  }
			 }
			 else if (btn == Exit_Button)
			 {
			 	 popup.exitpop.group.SetActive(true);
				 
				 Popis_On = true;
			 }
			 else if(btn == popup.exitpop.xbutton)
			 {
			 	 popup.exitpop.group.SetActive(false);
				 
				 Popis_On = false;
			 }
			 else if(btn == popup.exitpop.obutton)
			 {
			 	 // Unbinds the Google billing service before quitting the application.
			 	 EndGinapp();
			   	 Application.Quit();
			 }
			 
			 else if(btn == Bomb_Button)
             {
			 		//to check what's BombSoundMode,allow player to pick one of them
				  if(!BlackBox.BombisOn)
				  {
				 	 // Toggles the bomb option, switches the texture and saves 1 or 0 under
				 	 // "Lo_BombSwitch". The timer branch below does the same under
				 	 // "Lo_SandWatchSwitch".
				 	 BlackBox.BombisOn = true;
				 	 Bomb_Button.renderer.material.mainTextureOffset = BombOn_V2;
				 	 PlayerPrefs.SetInt("Lo_BombSwitch",1);
				  }
				  else
				  {
			     	 BlackBox.BombisOn = false;
				 	 Bomb_Button.renderer.material.mainTextureOffset = BombNoHit_V2;
				 	 PlayerPrefs.SetInt("Lo_BombSwitch",0);
				  }
				  
			 }
			 else if(btn == Timmer_Button)
             {
			 		//to check what's BombSoundMode,allow player to pick one of them
				  if(!BlackBox.TimmerisOn)
				  {
				 	 BlackBox.TimmerisOn = true;
				 	 Timmer_Button.renderer.material.mainTextureOffset = TimmerOn_V2;
				 	 PlayerPrefs.SetInt("Lo_SandWatchSwitch",1);
				  }
				  else
				  {
			     	 BlackBox.TimmerisOn = false;
				 	 Timmer_Button.renderer.material.mainTextureOffset = TimmerNoHit_V2;
				 	 PlayerPrefs.SetInt("Lo_SandWatchSwitch",0);
				  }
				 
			 }
			 
			 else if(btn == Start_Button)
             {
				 // A game costs one coin plus the cost of each enabled option. With 10 coins, bomb
				 // cost 3 and timer cost 2, 10 - 1 - 3 - 2 = 4, so the game starts with 4 coins
				 // left; with 5 coins the result is -1 and the ask popup opens instead.
				 int mycointest = 0;
				 mycointest = BlackBox.curCoin - 1;
				 
				 if(BlackBox.BombisOn)
				   mycointest -= BlackBox.Bomb_Coin_Cost;
				 if(BlackBox.TimmerisOn)
				   mycointest -= BlackBox.Timmer_Coin_Cost;
				 
				 if(mycointest < 0)
				 {
				   mycointest = 0;
				   popup.askpop.messagetxt.text = importlang.AutoTrans("GuidMsg5", popup.askpop.messagetxt,false,0);
				   popup.askpop.group.SetActive(true);
				   // With charge_ruby false, the ask popup's confirm button opens the coin
				   // exchange popup.
				   popup.askpop.charge_ruby = false;
				   Popis_On = true;
				 }
				 else
				 {
				  // A message is shown with its close button hidden while the game scene loads,
				  // and the coins are deducted and saved before loading starts.
				  popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg1", popup.message.messagetxt,false,0);//"Please don't go.\n You don't have a lot of coins."
				  PopUpTurnOn(popup.message.group);
				  SwitchMessageXButton(false);
				  Popis_On = true;
				  BlackBox.curCoin = mycointest;
				  CoinNum_Android_Txt.text = string.Empty + BlackBox.curCoin;
				  PlayerPrefs.SetInt("Lo_coin",BlackBox.curCoin);
				  ResetDisplay();
				  // Loads "3_MainGame" asynchronously, and the coroutine waits until loading has
				  // finished.
				  AsyncOperation loadingscene = Application.LoadLevelAsync("3_MainGame");
				  yield return loadingscene;
				 }
			  }
			 
			 /////about popups
			 //speaker & Options
			 
			 else if(btn == Speaker_Button)
			 {
			 	 popup.speaker.group.SetActive(true);
				 Popis_On = true;
			 }
			 else if (btn == popup.speaker.xbutton)
			 {
				 
			 	 // Volume changes are saved to PlayerPrefs only when the speaker popup is closed
			 	 // here or through the tutorial button.
			 	 PlayerPrefs.SetFloat("Lo_BGVol",BlackBox.bgsoundvol);
				 PlayerPrefs.SetFloat("Lo_FXVol",BlackBox.fxsoundvol);
				 popup.speaker.group.SetActive(false);
				 
				 Popis_On = false;
			 }
			 else if (btn == popup.speaker.bgm_max_button)
			 {
				 // The max and min buttons set the volume to 1 or 0 and move the slider knob to
				 // the matching end, 19 or -19.
				 BlackBox.bgsoundvol = 1;
				 float vol_transparent = volctrl_maxPos;
			     Vector3 Vol_pos = popup.speaker.bgm_vol_ctrl_button.position;
			    
			     Vol_pos.x = vol_transparent;
			     popup.speaker.bgm_vol_ctrl_button.position = Vol_pos;
			 }
			 else if (btn == popup.speaker.bgm_min_button)
			 {
				 BlackBox.bgsoundvol = 0;
				 float vol_transparent = volctrl_minPos;
			     Vector3 Vol_pos = popup.speaker.bgm_vol_ctrl_button.position;
			    
			     Vol_pos.x = vol_transparent;
			     popup.speaker.bgm_vol_ctrl_button.position = Vol_pos;
			 }
			  else if (btn == popup.speaker.fx_max_button)
			 {
				 BlackBox.fxsoundvol = 1;
				 float vol_transparent = volctrl_maxPos;
			     Vector3 Vol_pos = popup.speaker.fx_vol_ctrl_button.position;
			    
			     Vol_pos.x = vol_transparent;
			     popup.speaker.fx_vol_ctrl_button.position = Vol_pos;
			 }
			 else if (btn == popup.speaker.fx_min_button)
			 {
				 BlackBox.fxsoundvol = 0;
				 float vol_transparent = volctrl_minPos;
			     Vector3 Vol_pos = popup.speaker.fx_vol_ctrl_button.position;
			    
			     Vol_pos.x = vol_transparent;
			     popup.speaker.fx_vol_ctrl_button.position = Vol_pos;
			 }
			 
			 else if(btn == popup.speaker.tushow_button)
			 {
			     // Saves both volumes, closes the speaker popup and starts the tutorial.
			     PlayerPrefs.SetFloat("Lo_BGVol",BlackBox.bgsoundvol);
				 PlayerPrefs.SetFloat("Lo_FXVol",BlackBox.fxsoundvol);
				 popup.speaker.group.SetActive(false);
				 importtu.TutrorialStarter();
			 }
			 else if(btn == popup.speaker.Off_button)
			 {
			 	 // Turns the tutorial off and shows the "off" marker, saving 0 under "Lo_tuison".
			 	 // CheckTurisOn reads this key on the next Start.
			 	 popup.speaker.OnV.renderer.enabled = false;
				 popup.speaker.OffV.renderer.enabled = true;
				 BlackBox.TutorialisOn = false;
				 PlayerPrefs.SetInt("Lo_tuison",0);
			 }
			 else if(btn == popup.speaker.On_button)
			 {
			 	 BlackBox.TutorialisOn = true;
			 	 popup.speaker.OnV.renderer.enabled = true;
				 popup.speaker.OffV.renderer.enabled = false;
				 PlayerPrefs.SetInt("Lo_tuison",1);
			 }
			 ///=
			  else if(btn == Colleation_Button)
			 {
			 	// The collection and shop buttons leave the menu by loading another scene
			 	// synchronously.
			 	Application.LoadLevel("5_Collection");
			 }
			 
			 else if(btn == Shop_Button)
			 {
			 	Application.LoadLevel("4_StoreScene");
			 }
			
			 /////================
              
			else if(btn == popup.message.xbutton)
			{
				popup.message.group.SetActive(false);
				
				Popis_On = false;
			}
			 
			else if(btn == popup.askpop.xbutton)
			{
				popup.askpop.group.SetActive(false);
				
				Popis_On = false;	
			}
			
			else if(btn == popup.askpop.obutton)
			{
				// The ask popup's confirm button either starts a ruby purchase or swaps to the
				// coin exchange popup, depending on charge_ruby.
				if(popup.askpop.charge_ruby)
				{
				   popup.askpop.group.SetActive(false);
				   importrubysail.InappActiveStart();
				}	
				else
				   PopUpTurnOn(popup.coinadd.group);
				
				Popis_On = true;
				buttonIsReady = true;
    	    }
				
			/////user info
			
			else if(btn == mainUserInfoButton)
			{
				 // Opens the profile popup and closes the others, then waits each frame until the
				 // group reports active before filling it. The player's own profile shows the
				 // invitation controls and is requested with true; the row branch below hides them
				 // and passes false.
				 PopUpTurnOn(popup.userinfopop.group);
			   
			   //wait until whom you hit was able to change (popup))
               while(! popup.userinfopop.group.active){
					yield return null;
			   }
			   
			   popup.userinfopop.invgentext.text = string.Empty;
			   //Show Invitation Button
			   profileInvitationGroup.SetActive(true);
			   
			   // Requests the profile for SelUserNum through UserInfo_Ctrl.CallUserInfo.
			   StartCoroutine_Auto(popup.userinfopop.group.GetComponent<UserInfo_Ctrl>().CallUserInfo(SelUserNum,true));
			}
			
			else if(SelUserNum < AllRankBlock.Length && btn == AllRankBlock[SelUserNum].GetComponent<ScoreList_Block>().userinfobutton.transform)
			{
			   // The SelUserNum bounds check above keeps the AllRankBlock lookup in range.
			   PopUpTurnOn(popup.userinfopop.group);
               
			    //wait until whom you hit was able to change (popup))
                while(! popup.userinfopop.group.active){
					yield return null;
			   }
			   
			   popup.userinfopop.invgentext.text = string.Empty;
			   //Hide Invitation Button
			   profileInvitationGroup.SetActive(false);
			   
			
			   StartCoroutine_Auto(popup.userinfopop.group.GetComponent<UserInfo_Ctrl>().CallUserInfo(SelUserNum,false));
			}			
			
			else if(btn == popup.userinfopop.xbutton)
			{
				   popup.userinfopop.group.SetActive(false);
				
				   Popis_On = false;
			}
			
			else if(btn == popup.userinfopop.invgenbutton)
			{
				// Asks the server for this player's invitation code and shows it in the profile
				// popup.
				StartCoroutine_Auto(InvGenerator());
			}
			
			else if(btn == popup.invBonusPop.confirmbutton)
			{
				popup.invBonusPop.group.SetActive(false);
				Popis_On = false;
				
				// Applies a pending ruby balance only when one is positive, then clears it so it
				// is not applied twice.
				if(BlackBox.curRubyUpdate > 0)//but only if there is ruby to update
				{
				  BlackBox.curRuby = BlackBox.curRubyUpdate;
				  ResetDisplay();
				  BlackBox.curRubyUpdate = 0;
				}
			}
			
			///////////////////////////////////// inv input View
			else if(btn == popup.invinputpop.idtextboxbutton)
			{
				// Tapping the code field reopens the keypad if it was closed.
				if (!popup.keybpop.group.active)
				   popup.keybpop.group.SetActive(true);
			}
			
			else if(btn == popup.invinputpop.skipbutton)
			{//When player touch it just got nothing
				popup.invinputpop.group.SetActive(false);
				popup.keybpop.group.SetActive(false);
				Popis_On = false;
				// Skipping saves the same "Lo_InvitationRecord" flag as a successful code.
				PlayerPrefs.SetInt("Lo_InvitationRecord",1);
			}
			
			else if(btn == popup.invinputpop.confirmbutton)
			{
				// Sends whatever has been typed, including spaces.
				string finalinvcode = popup.invinputpop.idtext.text;
				
				StartCoroutine_Auto(EnterInvitationCode(finalinvcode));
			}
		
			///////////////////////////////////// input view
			
			 else if(btn == popup.keybpop.num_bt[keynumselectnum].transform)
			 {
			 	 // Appends the key's current label, which follows the shift state through
			 	 // KeyPad_Logic.
			 	 string getnumtext = popup.keybpop.num_bt[keynumselectnum].GetComponent<KeyPad_Logic>().keytext.text;
				 string newnum = popup.invinputpop.idtext.text + getnumtext;// num always automatically net shifon check 
				 popup.invinputpop.idtext.text = newnum;
				 
				 keynumselectnum = 0;
			 }
			 
			  else if(btn == popup.keybpop.key_bt[keyselectnum].transform)
			 {
				 string getkeytext = popup.keybpop.key_bt[keyselectnum].GetComponent<KeyPad_Logic>().keytext.text;
				 string newkey = popup.invinputpop.idtext.text + getkeytext;
				 popup.invinputpop.idtext.text = newkey;
				 
				 keyselectnum = 0;
			 }
			 
			 else if(btn == popup.keybpop.shift_bt)
			 {
			 	if(shiftison)
			 	{
                 
                  // Flips the shift state and relabels every key through ShiftOnOff.
                  ShiftOnOff(false);
				  shiftison = false;
			    }
			 	else
			 	{
                  
                  ShiftOnOff(true);
				  shiftison = true;
			    }
			  }
			 
			  else if(btn == popup.keybpop.space_bt)
			 {
				 string newkey = popup.invinputpop.idtext.text + " ";
				 popup.invinputpop.idtext.text = newkey;
			 }
			 
			 else if(btn == popup.keybpop.back_bt)// if you hit back, just delete last character
			 {
			 	// Removes the last character; an empty field is left unchanged.
			 	if(popup.invinputpop.idtext.text != string.Empty && popup.invinputpop.idtext.text.Length > 0)
				{
				   popup.invinputpop.idtext.text = popup.invinputpop.idtext.text.Remove(popup.invinputpop.idtext.text.Length -1);
				}
			  }
			 
			  else if(btn == popup.keybpop.enter_bt)
			 {//close keypad
				 // The enter key only closes the keypad; the code is sent with the confirm button.
				 popup.keybpop.group.SetActive(false);
			 }
			}
		}
		
		/// <summary>
		/// Polls input for each popup group that is active, one check after another, so several
		/// open groups are all polled in the same step. Buttons are matched by world position
		/// against the ray's hit, and each match starts ButtonHit. Escape picks the close or skip
		/// button of each active popup that supports it.
		/// </summary>
		public virtual void WhenPopIsOn(){
  
               if(popup.invBonusPop.group.active)
               {
  			   	// The confirm button is tested only when the raycast hits something.
  			   	if (Physics.Raycast(ray, out hit, 80))
                  if(hit.transform.position == popup.invBonusPop.confirmbutton.position && buttonIsReady && Input.GetMouseButton(0))
                  	StartCoroutine(ButtonHit(popup.invBonusPop.confirmbutton,click0,0.5f,true,false));
                }				
				
                if(popup.invinputpop.group.active)
			  	{
				  if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
			      {
				      StartCoroutine(ButtonHit(popup.invinputpop.skipbutton,cancel_fx,0.5f,true,false));
			      }
                  
                  if (Physics.Raycast(ray, out hit, 80))
                  {
                   if(hit.transform.position == popup.invinputpop.idtextboxbutton.position && buttonIsReady && Input.GetMouseButton(0))
                    StartCoroutine(ButtonHit(popup.invinputpop.idtextboxbutton,click0,0.5f,true,false));
                  
                   if(hit.transform.position == popup.invinputpop.skipbutton.position && buttonIsReady && Input.GetMouseButton(0))
                    StartCoroutine(ButtonHit(popup.invinputpop.skipbutton,cancel_fx,0.5f,true,false));
                  
                   if(hit.transform.position == popup.invinputpop.confirmbutton.position && buttonIsReady && Input.GetMouseButton(0))
                    StartCoroutine(ButtonHit(popup.invinputpop.confirmbutton,click0,0.5f,true,false));
                  }
                }
		  
				if(popup.keybpop.group.active)
			  	{
				if (Physics.Raycast(ray, out hit, 80))
				{
					int keyindex = 0;
					// The keypad has 10 digit keys and 26 letter keys. They use a 0.08 scale
					// pulse, yzconvert, and clickonce false, so the same key can be pressed
					// repeatedly.
					for( keyindex = 0; keyindex < 10; keyindex++)
                    {
				  	 if(hit.transform.position == popup.keybpop.num_bt[keyindex].transform.position && buttonIsReady && Input.GetMouseButton(0))
                     {
                       keynumselectnum = keyindex;
				       StartCoroutine(ButtonHit(popup.keybpop.num_bt[keyindex].transform,keyboardfx,0.08f,false,true));
				     }
                    }
					
					keyindex = 0;
					for( keyindex = 0; keyindex < 26; keyindex++)
                    {
				  	 if(hit.transform.position == popup.keybpop.key_bt[keyindex].transform.position && buttonIsReady && Input.GetMouseButton(0))
                     {
                       keyselectnum = keyindex;
				       StartCoroutine(ButtonHit(popup.keybpop.key_bt[keyindex].transform,keyboardfx,0.08f,false,true));
				     }
                    }
                    
                   if(hit.transform.position == popup.keybpop.enter_bt.position && Input.GetMouseButton(0) && buttonIsReady)
				   {
				   	 StartCoroutine(ButtonHit(popup.keybpop.enter_bt,select_fx,0.08f,false,true));
				   }
				   
                   if(hit.transform.position == popup.keybpop.shift_bt.position && Input.GetMouseButton(0) && buttonIsReady)
				   {
				   	 StartCoroutine(ButtonHit(popup.keybpop.shift_bt,select_fx,0.08f,false,true));
				   }
                  
                    if(hit.transform.position == popup.keybpop.space_bt.position && Input.GetMouseButton(0) && buttonIsReady)
				   {
				   	 StartCoroutine(ButtonHit(popup.keybpop.space_bt,select_fx,0.08f,false,true));
				   }
                    
                    if(hit.transform.position == popup.keybpop.back_bt.position && Input.GetMouseButton(0) && buttonIsReady)
				   {
				   	 StartCoroutine(ButtonHit(popup.keybpop.back_bt,select_fx,0.08f,false,true));
				   }
                 }
                }
				
				///// userinfo
				if(popup.userinfopop.group.active)
			  	{
				  if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
			      {
				      StartCoroutine(ButtonHit(popup.userinfopop.xbutton,cancel_fx,0.5f,true,false));
			      }
                  
                  if (Physics.Raycast(ray, out hit, 80))
                  {
                   if(hit.transform.position == popup.userinfopop.xbutton.position && buttonIsReady && Input.GetMouseButton(0))
                    StartCoroutine(ButtonHit(popup.userinfopop.xbutton,cancel_fx,0.5f,true,false));
                  
                   if(hit.transform.position == popup.userinfopop.invgenbutton.position && buttonIsReady && Input.GetMouseButton(0))
                    StartCoroutine(ButtonHit(popup.userinfopop.invgenbutton,select_fx,0.5f,true,false));
                   
				  }
				}
				
				if(popup.askpop.group.active)
				{
				  if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
			      {
				      StartCoroutine(ButtonHit(popup.askpop.xbutton,cancel_fx,0.5f,true,false));
			      }
				 
				  if (Physics.Raycast(ray, out hit, 80))
				  {
                   if(hit.transform.position == popup.askpop.xbutton.position && buttonIsReady  && Input.GetMouseButton(0))
                    StartCoroutine(ButtonHit(popup.askpop.xbutton,cancel_fx,0.5f,true,false));
                   if(hit.transform.position == popup.askpop.obutton.position && buttonIsReady && Input.GetMouseButton(0))
				    StartCoroutine(ButtonHit(popup.askpop.obutton,click0,0.5f,true,false));
                  }
               }
			///coin_ex			  
			if(popup.coinadd.group.active == true)
			{
			  if(Input.GetKey(KeyCode.Escape) && buttonIsReady  && BlackBox.escisready)
			   {
				   StartCoroutine(ButtonHit(popup.coinadd.xbutton,cancel_fx,0.5f,true,false));
			   }
				
			  if (Physics.Raycast(ray, out hit, 80))
			   {
                 if(hit.transform.position == popup.coinadd.xbutton.position  && buttonIsReady  && Input.GetMouseButton(0))
                  StartCoroutine(ButtonHit(popup.coinadd.xbutton,cancel_fx,0.5f,true,false));
			     
				 // Stops at the first tier button whose position matches, and records its index
				 // before ButtonHit runs.
				 if(buttonIsReady && Input.GetMouseButton(0))
				 {
                  for(int r2 = 0; r2 < popup.coinadd.coinex_button.Length; r2++)
                  {
                   if(hit.transform.position == popup.coinadd.coinex_button[r2].position)
				    {
				     coinex_selectnum = r2;
				     StartCoroutine(ButtonHit(popup.coinadd.coinex_button[r2],enter_fx,0.5f,true,false));
				     break;
				    }
				  }
				 }
               }
			/////    		
			}
            
			if(popup.exitpop.group.active == true)
			{
				if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
			    {
				    StartCoroutine(ButtonHit(popup.exitpop.xbutton,cancel_fx,0.5f,true,false));
			    }
				
			   if (Physics.Raycast(ray, out hit, 80))
			   {
                 if(hit.transform.position == popup.exitpop.xbutton.position && buttonIsReady && Input.GetMouseButton(0))
                  StartCoroutine(ButtonHit(popup.exitpop.xbutton,cancel_fx,0.5f,true,false));
                 if(hit.transform.position == popup.exitpop.obutton.position && buttonIsReady && Input.GetMouseButton(0))
                  StartCoroutine(ButtonHit(popup.exitpop.obutton,click0,0.5f,true,false));
			   }
			}
			 
			if(popup.message.group.active == true)
			{ 
			   if (Physics.Raycast(ray, out hit, 80))
			   {
				  if(hit.transform.position == popup.message.xbutton.position && buttonIsReady && Input.GetMouseButton(0))
				  	StartCoroutine(ButtonHit(popup.message.xbutton,cancel_fx,0.5f,true,false));
			   }
				if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
			    {
				    StartCoroutine(ButtonHit(popup.message.xbutton,cancel_fx,0.5f,true,false));
			    }
			}
		    
			if(popup.speaker.group.active == true)
			{
				if(Input.GetKey(KeyCode.Escape) && buttonIsReady && BlackBox.escisready)
			    {
				    StartCoroutine(ButtonHit(popup.speaker.xbutton,cancel_fx,0.5f,true,false));
			    }
				
				// The speaker popup's buttons and sliders are handled only when the ray hits
				// something. The hit is read inside SpeakerPopAction, including its slider-release
				// branches.
				if (Physics.Raycast(ray, out hit, 80))
			    {
			      SpeakerPopAction();
			    }
			}
			
		}
		
		/// <summary>
		/// Plays the test clip at the current effects volume. A clip that is already playing is not
		/// restarted, so dragging the slider each step does not restart the sound.
		/// </summary>
		public virtual void TestFxSound(AudioClip testaudioclip)
		{
			mainmenuaudio.volume = BlackBox.fxsoundvol;
			mainmenuaudio.clip = testaudioclip;
			if(! mainmenuaudio.isPlaying)
					mainmenuaudio.Play();
		}
		
		/// <summary>
		/// Handles the speaker popup's controls using the current hit. The buttons respond only
		/// while neither slider is being dragged. A press on a slider line starts a drag that
		/// enlarges the knob, moves it to the pointer's world X within -19..19 and sets the
		/// matching volume; releasing the mouse shrinks the knob back.
		/// </summary>
		public virtual void SpeakerPopAction()  // Pretty much all button and touch contoller ,controlls
		{
			if(volbgctrl_isOn == false && volfxctrl_isOn == false)
			{
		  		  if(hit.transform.position == popup.speaker.xbutton.position && buttonIsReady && Input.GetMouseButton(0))
				  	StartCoroutine(ButtonHit(popup.speaker.xbutton,cancel_fx,0.5f,true,false));
				//bgm	
			      if(hit.transform.position == popup.speaker.bgm_max_button.position && buttonIsReady && Input.GetMouseButton(0))
				  	StartCoroutine(ButtonHit(popup.speaker.bgm_max_button,click0,0.5f,false,false));
			      if(hit.transform.position == popup.speaker.bgm_min_button.position && buttonIsReady && Input.GetMouseButton(0))
			        StartCoroutine(ButtonHit(popup.speaker.bgm_min_button,click0,0.5f,false,false));
				//fx   
			      if(hit.transform.position == popup.speaker.fx_max_button.position && buttonIsReady && Input.GetMouseButton(0))
				  {
					// Sets the source to full volume before the max click so the click is heard at
					// the new level. The min click plays at the current effects volume, because
					// ButtonHit changes it only after the clip has finished.
					mainmenuaudio.volume = 1;
				  	StartCoroutine(ButtonHit(popup.speaker.fx_max_button,click0,0.5f,false,false));
				  }
			      if(hit.transform.position == popup.speaker.fx_min_button.position && buttonIsReady && Input.GetMouseButton(0))
				  {
					mainmenuaudio.volume = BlackBox.fxsoundvol;
			      	StartCoroutine(ButtonHit(popup.speaker.fx_min_button,click0,0.5f,false,false));
				  }
				//popus
                  if(hit.transform.position == popup.speaker.On_button.position && buttonIsReady && Input.GetMouseButton(0))
                   StartCoroutine(ButtonHit(popup.speaker.On_button,click0,0.5f,false,false));
			      if(hit.transform.position == popup.speaker.Off_button.position && buttonIsReady && Input.GetMouseButton(0))
				   StartCoroutine(ButtonHit(popup.speaker.Off_button,click0,0.5f,false,false));
				  if(hit.transform.position == popup.speaker.tushow_button.position && buttonIsReady && Input.GetMouseButton(0))
                   StartCoroutine(ButtonHit(popup.speaker.tushow_button,click0,0.5f,true,false));
			}
			//bgm_vol_controller
              if(hit.transform.position == popup.speaker.bgm_vol_ctrl_line.position && buttonIsReady && Input.GetMouseButton(0) && volfxctrl_isOn == false)
			  {
			  	// The knob grows by buttonenlargesize only once per drag, and shrinks back on
			  	// release.
			  	if(volbgctrl_isOn == false)
		      	{
				 popup.speaker.bgm_vol_ctrl_button.localScale = new Vector3(popup.speaker.bgm_vol_ctrl_button.localScale.x + buttonenlargesize,1,popup.speaker.bgm_vol_ctrl_button.localScale.z + buttonenlargesize);
				 volbgctrl_isOn = true;
				}
			    //mousecontoll 
			  	volctrlPos = maincamera.ScreenToWorldPoint(Input.mousePosition).x;
			   
			    if(volctrlPos > volctrl_maxPos)
			      volctrlPos = volctrl_maxPos;
			    else if(volctrlPos < volctrl_minPos)
			      volctrlPos = volctrl_minPos;
			   
			    float setposX = volctrlPos;//var transform
			   //set the x pos
			    Vector3 setpos = popup.speaker.bgm_vol_ctrl_button.position;
			    setpos.x = setposX;
			    // The volume is set from the knob's X: x / 38 + 0.5. Dragging to x = 9.5 gives
			    // 0.75.
			    popup.speaker.bgm_vol_ctrl_button.position = setpos;//var transform
			   //setvalue
			    BlackBox.bgsoundvol = (volctrlPos * (1f/(volctrl_maxPos*2))) + 0.5f;
			  }
			  else if(volbgctrl_isOn == true && !Input.GetMouseButton(0))
			  {
			  	///move
				popup.speaker.bgm_vol_ctrl_button.localScale = new Vector3(popup.speaker.bgm_vol_ctrl_button.localScale.x - buttonenlargesize,1,popup.speaker.bgm_vol_ctrl_button.localScale.z - buttonenlargesize);
			  	// Release of the background slider: the knob shrinks back and the drag ends.
			  	volbgctrl_isOn = false;
			  }
			  //fx_vol_controller
              if(hit.transform.position == popup.speaker.fx_vol_ctrl_line.position && buttonIsReady && Input.GetMouseButton(0) && volbgctrl_isOn == false)
			  {
			  	if(volfxctrl_isOn == false)
		      	{
				 popup.speaker.fx_vol_ctrl_button.localScale = new Vector3(popup.speaker.fx_vol_ctrl_button.localScale.x + buttonenlargesize,1,popup.speaker.fx_vol_ctrl_button.localScale.z + buttonenlargesize);
				 volfxctrl_isOn = true;
				}
			    //mousecontoll 
			  	volctrlPos = maincamera.ScreenToWorldPoint(Input.mousePosition).x;
			   
			    if(volctrlPos > volctrl_maxPos)
			      volctrlPos = volctrl_maxPos;
			    else if(volctrlPos < volctrl_minPos)
			      volctrlPos = volctrl_minPos;
			   
			    float setposX = volctrlPos;//var transform
			   //set the x pos
			    Vector3 setpos = popup.speaker.fx_vol_ctrl_button.position;
			    setpos.x = setposX;
			    // The effects slider sets fxsoundvol the same way and plays the test clip so the
			    // new level can be heard.
			    popup.speaker.fx_vol_ctrl_button.position = setpos;//var transform
			   //setvalue
			    BlackBox.fxsoundvol = (volctrlPos * (1f/(volctrl_maxPos*2))) + 0.5f;
			   
			   ///bgcontoll
               TestFxSound(testfx);
			  }
			  else if(volfxctrl_isOn == true && !Input.GetMouseButton(0))
			  {
			  	///move
				popup.speaker.fx_vol_ctrl_button.localScale = new Vector3(popup.speaker.fx_vol_ctrl_button.localScale.x - buttonenlargesize,1,popup.speaker.fx_vol_ctrl_button.localScale.z - buttonenlargesize);
			  	// Release of the effects slider: the knob shrinks back and the drag ends.
			  	volfxctrl_isOn = false;
			  }
		}
		
		/// <summary>
		/// Shows or hides the message popup's close button and turns its collider on or off with
		/// it. While hidden, the message cannot be closed by tapping, as during scene loading.
		/// Escape, however, still goes to the button through WhenPopIsOn.
		/// </summary>
		public virtual void SwitchMessageXButton(bool sw) // prevent to go out in wifi disconect situation
		{
			if(sw)
			{
				popup.message.xbutton.renderer.enabled = true;
				popup.message.xbutton.collider.enabled = true;
			}
			else
			{
				popup.message.xbutton.renderer.enabled = false;
				popup.message.xbutton.collider.enabled = false;
			}
		}
		
		public virtual void UpdateIconIndicator()
		{
			// The item icon shows when any of the hook, joy, box or background "new" flags is set.
			// The other two icons each follow a single flag.
			if(BlackBox.hook_new_on || BlackBox.joy_new_on || BlackBox.box_new_on || BlackBox.bg_new_on)
          	  Item_UnLock_Icon.enabled = true;
          	else
          	  Item_UnLock_Icon.enabled = false; 
          
          	if(BlackBox.doll_new_on)
          	  CC_UnLock_Icon.enabled = true;
          	else
          	 CC_UnLock_Icon.enabled = false;
		  	 
			if(BlackBox.mission_new_on)
          	  Mission_UnLock_Icon.enabled = true;
          	else
          	 Mission_UnLock_Icon.enabled = false;
		}
		
		/// <summary>
		/// Chooses between the tutorial and the daily bonus. Once "Lo_tuison" exists, the saved
		/// tutorial flag decides, and the tutorial starts only on the first menu entry after
		/// loading. Without the key, it starts when it has never been viewed. Whenever the tutorial
		/// is not started, the daily-bonus check is queued.
		/// </summary>
		public virtual void CheckTurisOn()
		  {
		    if(PlayerPrefs.HasKey("Lo_tuison"))
		    {
		       if(BlackBox.TutorialisOn)
			   {
				   // justloaded is cleared so returning to the menu later in the same session does
				   // not restart the tutorial.
				   if(BlackBox.justloaded)
				   {
				      importtu.TutrorialStarter();
					  BlackBox.justloaded = false;
				   }
				   
				   popup.speaker.OnV.renderer.enabled = true;
				   popup.speaker.OffV.renderer.enabled = false;
			   }
			   else
			   {
			     popup.speaker.OnV.renderer.enabled = false;
				 popup.speaker.OffV.renderer.enabled = true;
				 
				 StartCoroutine(CheckTodayCoinBonusChecker());
			   }
		    }
		    else
		    {
		      // With no saved preference, a view count of 0 starts the tutorial.
		      if(BlackBox.TutorialNumoflook == 0)
		       {
			      importtu.TutrorialStarter();
				  popup.speaker.OnV.renderer.enabled = true;
				  popup.speaker.OffV.renderer.enabled = false;
				  
			   }
			    else
				{
			      popup.speaker.OnV.renderer.enabled = false;
				  popup.speaker.OffV.renderer.enabled = true;
			      
				  StartCoroutine(CheckTodayCoinBonusChecker());
			    }
		    }
		  }
		
		public virtual void BombandSandWatchChecker()
        {//txt check
			if(BlackBox.BombisOn)
			   Bomb_Button.renderer.material.mainTextureOffset = BombOn_V2;
			 else
			   Bomb_Button.renderer.material.mainTextureOffset = BombNoHit_V2;
			
			if(BlackBox.TimmerisOn)
			   Timmer_Button.renderer.material.mainTextureOffset = TimmerOn_V2;
			 else
			   Timmer_Button.renderer.material.mainTextureOffset = TimmerNoHit_V2;
		}
		
		/// <summary>
		/// Waits until no popup is open, then shows the daily-bonus message once and clears
		/// TodayBonusIs so it is not shown again.
		/// </summary>
		public virtual IEnumerator CheckTodayCoinBonusChecker()
		{
			while(Popis_On){
				yield return null;
			}
				
			if(BlackBox.TodayBonusIs && !Popis_On)
			{
			  popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg26", popup.message.messagetxt,false,0);//"Comeback just once a day to get more coin."
			  popup.message.group.SetActive(true);
			  SwitchMessageXButton(true);
			  Popis_On = true;
			  BlackBox.TodayBonusIs = false;
			}
		}
		
		/// <summary>
		/// Opens one popup group and closes every other active group in the list, setting Popis_On.
		/// The keypad group is not in the list and keeps its state.
		/// </summary>
		public virtual void PopUpTurnOn(GameObject TurnOnPopUp) // pop should be trun off by own xbutton
		{
			Popis_On = true;
			
            GameObject[] popuplist = {popup.userinfopop.group,
				 popup.askpop.group,
				 popup.coinadd.group,
				 popup.exitpop.group,
                 popup.message.group,
				 popup.speaker.group,
				 popup.invinputpop.group,
				 popup.invBonusPop.group};
				
				for(int dv = 0; dv < popuplist.Length; dv++)
				{
					if(popuplist[dv] == TurnOnPopUp)
				       popuplist[dv].SetActive(true);
					else
					 if(popuplist[dv].active)
					   popuplist[dv].SetActive(false);
				}
		}
		
		/// <summary>
		/// Unbinds the Google billing service; the exit popup calls this before Application.Quit.
		/// </summary>
		public virtual void EndGinapp()
		{
			GoogleIAB.unbindService();//super Important for google service
		}
		
		/// <summary>
		/// Requests this player's invitation code with command 15. A network error or a reply of
		/// "Error" shows the server-busy message; otherwise the reply is shown in the profile popup
		/// as is.
		/// </summary>
		public virtual IEnumerator InvGenerator()
		{
			//check is that a user is a newbie or Not// Serve side check this id is dup or not
			//first Making
			WWW serverresult = null;
			string sendingAppID = BlackBox.targetUrl + "?appid=" + WWW.EscapeURL(BlackBox.curAppId)
                                                        + "&command=" + 15;
			serverresult = new WWW(sendingAppID);
			yield return serverresult;
			if(!string.IsNullOrEmpty(serverresult.error) || serverresult.text == "Error")
			{
				popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg3", popup.message.messagetxt,false,0);
				PopUpTurnOn(popup.message.group);
			}
			else
			{
				popup.userinfopop.invgentext.text = serverresult.text;

			}
		}
		
		/// <summary>
		/// Sends a typed invitation code with command 13. The input and keypad popups close and
		/// Popis_On is cleared first, so the InvitationAction started below is not held waiting.
		/// The reply is read as "bonus,ruby". A bonus of 0 reopens the input as invalid, a positive
		/// bonus shows the bonus popup, sets the ruby balance and saves the invitation record, and
		/// a negative bonus does nothing.
		/// </summary>
		public virtual IEnumerator EnterInvitationCode(string invCode)
		{
			popup.invinputpop.group.SetActive(false);
			popup.keybpop.group.SetActive(false);
			Popis_On = false;
			
			string[] result = null;
			
		  	int cur_Bonus = 0;
		  	int cur_Ruby = 0;
			
			WWW serverresult = null;
			string myAppId = BlackBox.curAppId;
			string sendingInvID = BlackBox.targetUrl + "?appid=" + WWW.EscapeURL(myAppId)
                                                        + "&invid=" + WWW.EscapeURL(invCode)
                                                        + "&command=" + 13;
			serverresult = new WWW(sendingInvID);
			yield return serverresult;
			// A network error or a reply of "Error" shows the server-busy message instead.
			if(!string.IsNullOrEmpty(serverresult.error) || serverresult.text == "Error")
			{
				popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg3", popup.message.messagetxt,false,0);
				PopUpTurnOn(popup.message.group);
			}
			else
			{
				result = serverresult.text.Split(","[0]);
				print("serverresult.text : " + serverresult.text);
			  if(result[0] != null)
			    cur_Bonus = int.Parse(result[0]);
			  // The ruby field is read only when the reply has a second field, and int.Parse
			  // throws on a field that is not a number.
			  if(result.Length > 1)
			    cur_Ruby = int.Parse(result[1]);
			  
				if(cur_Bonus == 0)
				{
				   print("It is Invalid ID");
				  StartCoroutine_Auto(InvitationAction(1,0));
				}
				else if(cur_Bonus > 0)
				{
					print("GOT BONUS");
					StartCoroutine_Auto(InvitationAction(2,cur_Bonus));
					BlackBox.curRuby = cur_Ruby;
					////
					ResetDisplay();
					PlayerPrefs.SetInt("Lo_InvitationRecord",1);
				}
			}
		}
		
		/// <summary>
		/// Called at the end of Start. A pending invitation bonus is shown first; otherwise, with
		/// invitations enabled, the player is asked to enter a code.
		/// </summary>
		public virtual void CheckInvitation()
		{
			if(BlackBox.invGetRuby > 0)//if You Got Invitation Bonus
			{
				StartCoroutine_Auto(InvitationAction(2,BlackBox.invGetRuby));
			}
			else if(BlackBox.InvitationOn)
			{
				//It must be No code record and No bonus
				StartCoroutine_Auto(InvitationAction(0,0));// on start check
			}
		}
		//
		public virtual IEnumerator InvitationAction(int inv_case_code,int inv_gotruby)
		{
			// Waits until no popup is open, then shows the invitation popup for the given case.
			// Case 0 asks for a code, at most once while asktoinputonce is below 1. Case 1 reopens
			// the input with the invalid-code texts. Case 2 shows the bonus popup for inv_gotruby
			// and clears BlackBox.invGetRuby.
			while(Popis_On){
				yield return null;
			}
			
			switch(inv_case_code)
			{
				case 0: //first start
				if(BlackBox.asktoinputonce < 1)
				{
					popup.invinputpop.idtext.text = string.Empty;
				    
					// Multi_Lang_Set fills inv_titletext and the button texts for the case and
					// ruby amount. They are copied into the popup and get their font material from
					// SettingFontMat2.
					importlang.InvitationMenuTrans(0,inv_gotruby);
				    //At window
                    popup.invinputpop.titletext.text = importlang.inv_titletext;//"Input Your Friends Invitation Code Please"
                    popup.invinputpop.confirmtext.text = importlang.inv_confirmbuttontext;//"Confirm";
                    popup.invinputpop.skiptext.text = importlang.inv_skipbuttontext;//"Skip";
				    
					//setting it
					importlang.SettingFontMat2(popup.invinputpop.titletext,2);
					importlang.SettingFontMat2(popup.invinputpop.confirmtext,2);
					importlang.SettingFontMat2(popup.invinputpop.skiptext,2);
				    
                    popup.invinputpop.group.SetActive(true);
                    popup.keybpop.group.SetActive(true);
					
                    Popis_On = true;
					// Counts this prompt, so case 0 does not ask again once the count reaches 1.
					BlackBox.asktoinputonce++;
				}
				break;
				
				case 1:
				   importlang.InvitationMenuTrans(1,inv_gotruby);
				   popup.invinputpop.titletext.text = importlang.inv_titletext;
				   popup.invinputpop.confirmtext.text = importlang.inv_confirmbuttontext;
                   popup.invinputpop.skiptext.text = importlang.inv_skipbuttontext;
				   
				   importlang.SettingFontMat2(popup.invinputpop.titletext,2);
					importlang.SettingFontMat2(popup.invinputpop.confirmtext,2);
					importlang.SettingFontMat2(popup.invinputpop.skiptext,2);
				   
				   popup.invinputpop.group.SetActive(true);
                   popup.keybpop.group.SetActive(true);
                   Popis_On = true;
				break;
				
				case 2:
                   importlang.InvitationMenuTrans(2,inv_gotruby);
                   popup.invBonusPop.messagetext.text = importlang.inv_titletext;//"Congratulation!\n You can get bonus."
                   popup.invBonusPop.confirmtext.text = importlang.inv_confirmbuttontext;// "Confirm";
                   
                   importlang.SettingFontMat2(popup.invBonusPop.messagetext,2);
                   importlang.SettingFontMat2(popup.invBonusPop.confirmtext,2);
                   
				   PopUpTurnOn(popup.invBonusPop.group);
				   // Clears the pending bonus so CheckInvitation will not show it again.
				   BlackBox.invGetRuby = 0;
				break;
			}
		}
		
		//you use true for entering shiftmode
        public virtual void ShiftOnOff(bool ShiftOn)
		{
			// Sets the shift flag on all 10 digit keys and all 26 letter keys and calls KeyUpdate
			// on each, so their labels change. True turns shift on and false turns it off.
			int keyindex;
			if(! ShiftOn)
			{
			    for(keyindex = 0; keyindex < 10; keyindex++)
                    {
					    popup.keybpop.num_bt[keyindex].GetComponent<KeyPad_Logic>().shifton = false;
                        popup.keybpop.num_bt[keyindex].GetComponent<KeyPad_Logic>().KeyUpdate();
                    }
					
					keyindex = 0;
					for( keyindex = 0; keyindex < 26; keyindex++)
                    {
					  
					  popup.keybpop.key_bt[keyindex].GetComponent<KeyPad_Logic>().shifton = false;
                      popup.keybpop.key_bt[keyindex].GetComponent<KeyPad_Logic>().KeyUpdate();
                    }
			}
			else
		    {
			    for(keyindex = 0; keyindex < 10; keyindex++)
                    {
					  popup.keybpop.num_bt[keyindex].GetComponent<KeyPad_Logic>().shifton = true;
                      popup.keybpop.num_bt[keyindex].GetComponent<KeyPad_Logic>().KeyUpdate();
                    }
					
					keyindex = 0;
					for( keyindex = 0; keyindex < 26; keyindex++)
                    {
					  popup.keybpop.key_bt[keyindex].GetComponent<KeyPad_Logic>().shifton = true;
                      popup.keybpop.key_bt[keyindex].GetComponent<KeyPad_Logic>().KeyUpdate();
                    }
		    }   
        }
		
		public virtual void Main() {}
}
