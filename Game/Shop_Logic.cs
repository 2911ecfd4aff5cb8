/*
 * Runs a four-tab shop screen whose state is shared with the rest of the game through BlackBox
 * static fields; tabs 0, 1 and 3 are scrolling lists of item rows, and tab 2 is a fixed
 * bomb-and-time upgrade panel. Start fills the panel and builds the rows. Each physics step,
 * FixedUpdate polls Escape and a mouse raycast and starts ButtonHitDely, which animates the
 * pressed button and then acts on whichever transform it was. Set buttons stage a cost and pending
 * IDs in static fields and open a confirm popup. Confirming runs SetButtonServerAction, which
 * applies or rejects the change from the reply text, while ScrollAction drags, flings or scrubs
 * the visible list every step.
 */
using System;
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Shop_Logic : MonoBehaviour {
 /// <summary>
 /// Marks a pending bomb upgrade; SetButtonServerAction adds b_ruby to the cost and raises the bomb
 /// index only while this is true, and the cancel button and each server reply clear it.
 /// </summary>
 private bool b_selected;
 /// <summary>
 /// Owned bomb index copied from BlackBox.curBombid; b_num through b_coin hold the table values at
 /// b_cursel+1 (the next level), or at b_cursel itself once that is the last entry.
 /// </summary>
 private int b_cursel;
 private int b_num;
 private int b_power;
 private int b_levellock;
 private int b_ruby;
 private int b_coin;
 /// <summary>
 /// The t_ fields mirror the b_ fields for the time item, read from the ttime, tlevel, truby and
 /// tcoin tables.
 /// </summary>
 private bool t_selected;
 private int t_cursel;
 private int t_timeadd;
 private int t_levellock;
 private int t_ruby;
 private int t_coin;
 public BombnTime_Group bnt = new BombnTime_Group();
 public Transform rubyaddbutton;
 public Ruby_Sail_Logic importrubysail;
 public Renderer HookItemUnlockIcon;
 public Renderer JoyItemUnlockIcon;
 public Renderer BoxItemUnlockIcon;
 public Renderer BGItemUnlockIcon;
 /// <summary>
 /// Lowercase gate for mouse presses: each press clears it, and dispatch branches, popups, scroll
 /// releases or FixedUpdate (mouse up, nothing pending) set it again.
 /// </summary>
 [System.NonSerialized]
 public static bool buttonisready = true;
 public Multi_Lang_Set importlang;
 /// <summary>
 /// True while a purchase request is outstanding; cleared after the reply is handled.
 /// </summary>
 private bool serverconnetingison;
 /// <summary>
 /// Cleared when a purchase is confirmed and set after the reply; ButtonHitDely checks it 2 seconds
 /// later and shows a waiting message if it is still false.
 /// </summary>
 private bool processingdone = true;
 private String urllink;
  public WWW set_User_data ;
 [System.NonSerialized]
 public static int thecost ;
 [System.NonSerialized]
 public static String tmpCrainID;
 [System.NonSerialized]
 public static String tmpJoystickID;
 [System.NonSerialized]
 public static String tmpBoxID;
 [System.NonSerialized]
 public static String tmpBackID;
 [System.NonSerialized]
 public static bool buttonIsReady = true;
 public BlackBox importblackbox;
 public StartLoader importloader;
 public AudioSource shopaudio;
 public AudioClip click0  ;
 public AudioClip cancle_fx;
 public AudioClip item_fx ;
 public AudioClip scrollhitsound;
 public Camera maincamera;
/// <summary>
/// Filled by each FixedUpdate raycast; MainUIButtonCtrl reads it, so it must only run after a
/// Raycast that hit.
/// </summary>
private RaycastHit hit ;
private Ray ray ;
  public TextMesh rubynumtext;
  public TextMesh curLevelnumtext;
  public PopUpWindows_Group popup = new PopUpWindows_Group();
  [System.NonSerialized]
  public static bool popupisOn;
  public Transform mainxbutton;
  public Transform hooktabbutton;
  public Transform joysticktabbutton;
  public Transform boxtabbutton;
  public Transform bgtabbutton;
  public GameObject hook_tabgroupobj;
  public GameObject joystick_tabgroupobj;
  public GameObject box_tabgroupobj;
  public GameObject bg_tabgroupobj;
 [System.NonSerialized]
 public static int Tabselectnum ;
 public GameObject scrollbargroup;
 public GameObject[] RankBlocks;
 public Transform[] List_Board;
 public Transform Scroll_Touch_Area;
 public Transform Scroll_Button;
 public Transform Scroll_Base;
 public GameObject Scroll_Mask;
 public Renderer Top_Limit_Indicator;
 public Renderer Bottom_Limit_Indicator;
 /// <summary>
 /// World Y range of the scroll handle; Sc_Up_Limit matches the list at y 0 and Sc_Down_Limit
 /// matches the list fully scrolled, a span of 93.077 units.
 /// </summary>
 private float Sc_Up_Limit  = +13.477f;
 private float Sc_Down_Limit  = -79.6f;
 /// <summary>
 /// Vertical distance between list rows, and the unit of the scroll range
 /// list_space*(listNum-scrolladjust).
 /// </summary>
 private float list_space = 41.206f;
 /// <summary>
 /// Row count used for the scroll range, set by ResetDBLength; for example listNum 8 with
 /// scrolladjust 3 gives a range of 41.206*5 = 206.03.
 /// </summary>
 private int listNum = 5;
 private int BoardBlockSize = 10;
 private int numofBoardRange ;
 private int rankblockcounter = 1;
 private float curScroll_Y_Pos ;
 private bool scroll_touch_on ;
 private bool scroll_button_touch_on ;
 private bool ScrollButtonPartOn ;
 private float scrollpercent ;
 /// <summary>
 /// SmoothDamp smoothing time: 0.3 normally and 0.05 during a finger drag so the list tracks
 /// closely; oriscrollspeed keeps the value to restore on release.
 /// </summary>
 private float scrollspeed = 0.3f;
 private float oriscrollspeed ;
 /// <summary>
 /// List target captured at the start of a drag; the finger's travel is added to it.
 /// </summary>
 private float currenttarget ;
 private float scrolltarget ;
 /// <summary>
 /// Length of the current drag in seconds; a release under 0.4 counts as a fling.
 /// </summary>
 private float Touch_Time ;
 private float FirstTouchPos ;
 private float TopBoardLimit ;
 private float BottomBoardLimit ;
 private float touch_move_dis ;
 private float temptarget ;
 /// <summary>
 /// Handle Y derived from the list position each step, used to place the handle when it is not
 /// being dragged.
 /// </summary>
 private float MousePosTarget ;
 private float scrollvel ;
public Hook_List_Logic importhooklist;
public Joy_List_Logic importjoylist;
public Box_List_Logic importboxlist;
public BG_List_Logic importbglist;
 public GameObject hookitem_list_block;
 public GameObject joyitem_list_block;
 public GameObject boxitem_list_block;
 public GameObject bgitem_list_block;
 private GameObject hooklist;
 private GameObject joylist;
 private GameObject boxlist;
 private GameObject bglist;
 /// <summary>
 /// Row objects built by ListMaker, indexed by row; each *_Button_Hit_num holds the row whose set
 /// button was last pressed, so ButtonHitDely can tell which row it came from.
 /// </summary>
 private GameObject[] Hook_Set_Buttons;
 private int Hook_Button_Hit_num ;
 private GameObject[] Joy_Set_Buttons;
 private int Joy_Button_Hit_num ;
 private GameObject[] Box_Set_Buttons;
 private int Box_Button_Hit_num ;
 private GameObject[] Bg_Set_Buttons;
 private int Bg_Button_Hit_num ;
 private Vector3 list_position;
 /// <summary>
 /// Row counts taken from the list components' arrays; FixedUpdate and FinalizeSelectEmark loop
 /// over this many rows.
 /// </summary>
 private int hook_DBlength ;
 private int joy_DBlength;
 private int box_DBlength;
 private int bg_DBlength;
 public Transform hooklistfolder;
 public Transform joylistfolder;
 public Transform boxlistfolder;
 public Transform bglistfolder;
 private bool buttonprocesson;
 private bool popison ;
 private float buttonenlargesize = 0.5f;
public  Hook_List_Logic importhook;
public  Joy_List_Logic importjoy;
public  Box_List_Logic importbox;
public  BG_List_Logic importbg;
 /// <summary>
 /// Per-tab row counts for the scroll range: entry count plus 2 for hook, joy and box, plus 1 for
 /// bg.
 /// </summary>
 private int hookdbsize ;
 private int joydbsize ;
 private int boxdbsize ;
 private int bgdbsize ;
 /// <summary>
 /// Rows subtracted from listNum in the scroll range; 3 on the hook and joystick tabs, 2 on the bg
 /// tab.
 /// </summary>
 private int scrolladjust = 3;
/// <summary>
/// Loads the values shown on the bomb and time panel from BlackBox's parallel string tables. For
/// tables of length 5, curBombid 2 reads index 3 with blast false, while curBombid 4 reads index 4
/// with blast true and locks the button. An index past the last entry matches neither branch, and
/// the fields keep their previous values. It then updates the gameplay values and redraws the
/// panel.
/// </summary>
public virtual  void  IntBombandTimeDB (){
		b_cursel = BlackBox.curBombid;
		t_cursel = BlackBox.curTimeid;
		bool blast = false;
		bool tlast = false;
	if(b_cursel < (BlackBox.bntt_bnum.Length-1)){
		b_num = int.Parse(BlackBox.bntt_bnum[b_cursel+1]);
		b_power = int.Parse(BlackBox.bntt_bpower[b_cursel+1]);
		b_levellock = int.Parse(BlackBox.bntt_blevel[b_cursel+1]);
		b_ruby = int.Parse(BlackBox.bntt_bruby[b_cursel+1]);
		b_coin = int.Parse(BlackBox.bntt_bcoin[b_cursel+1]);
		blast = false;
	}else if(b_cursel == (BlackBox.bntt_bnum.Length-1)){
		b_num = int.Parse(BlackBox.bntt_bnum[b_cursel]);
		b_power = int.Parse(BlackBox.bntt_bpower[b_cursel]);
		b_levellock = int.Parse(BlackBox.bntt_blevel[b_cursel]);
		b_ruby = int.Parse(BlackBox.bntt_bruby[b_cursel]);
		b_coin = int.Parse(BlackBox.bntt_bcoin[b_cursel]);
		blast = true;
		LockBombItemButton(true);	
	}	
		
	if(t_cursel < (BlackBox.bntt_ttime.Length-1)){
		t_timeadd = int.Parse(BlackBox.bntt_ttime[t_cursel+1]);
		t_levellock = int.Parse(BlackBox.bntt_tlevel[t_cursel+1]);
		t_ruby = int.Parse(BlackBox.bntt_truby[t_cursel+1]);
		t_coin = int.Parse(BlackBox.bntt_tcoin[t_cursel+1]);
		tlast = false;
	}else if(t_cursel == (BlackBox.bntt_ttime.Length-1)){
		t_timeadd = int.Parse(BlackBox.bntt_ttime[t_cursel]);
		t_levellock = int.Parse(BlackBox.bntt_tlevel[t_cursel]);
		t_ruby = int.Parse(BlackBox.bntt_truby[t_cursel]);
		t_coin = int.Parse(BlackBox.bntt_tcoin[t_cursel]);
		tlast = true;
		LockTimeItemButton(true);	
	}	
		
		// Gameplay values come from the owned indices, not from the next-level values just loaded
		// for display.
		BnTSysValueReset();
		BombnTimeMenuDisplayReset(blast,tlast);
}	// void IntBombandTimeDB
/// <summary>
/// Copies bomb count, bomb coin cost, bomb power, timer add time and timer coin cost for the owned
/// indices into BlackBox; int.Parse throws if a table entry is not integer text.
/// </summary>
public virtual  void  BnTSysValueReset (){
		BlackBox.NumofBomb = int.Parse(BlackBox.bntt_bnum[b_cursel]);
		BlackBox.Bomb_Coin_Cost = int.Parse(BlackBox.bntt_bcoin[b_cursel]);
		BlackBox.bntsys_bpower = int.Parse(BlackBox.bntt_bpower[b_cursel]);	
		BlackBox.TimmerAddTime = int.Parse(BlackBox.bntt_ttime[t_cursel]);
		BlackBox.Timmer_Coin_Cost = int.Parse(BlackBox.bntt_tcoin[t_cursel]);	
}	// void BnTSysValueReset
/// <summary>
/// Writes the panel text, showing "LV.Max" and a ruby cost of "0" for an item at its last level. A
/// set button is unlocked only when the next level's lock is at or below the player's level and the
/// item is not at its last level. For example, b_levellock 10 and curLevel 8 keep the bomb button
/// locked.
/// </summary>
public virtual  void  BombnTimeMenuDisplayReset ( bool blast  ,   bool tlast  ){
			if(blast == false){
			bnt.bomb.numofbombtext.text = "X"+b_num;
			bnt.bomb.powertext.text = ""+b_power;
			bnt.bomb.leveltext.text = "LV."+b_levellock;
			bnt.bomb.rubytext.text = ""+b_ruby;
			bnt.bomb.cointext.text = ""+b_coin;	
		}else{
			bnt.bomb.numofbombtext.text = "X"+b_num;
			bnt.bomb.powertext.text = ""+b_power;
			bnt.bomb.leveltext.text = "LV.Max";
			bnt.bomb.rubytext.text = "0";
			bnt.bomb.cointext.text = ""+b_coin;	
		}
		
		
			if(tlast == false){
			bnt.time.timeaddtext.text = "+"+t_timeadd;
			bnt.time.leveltext.text = "LV."+t_levellock;
			bnt.time.rubytext.text = ""+t_ruby;
			bnt.time.cointext.text = ""+t_coin;	
		}else{
			bnt.time.timeaddtext.text = "+"+t_timeadd;
			bnt.time.leveltext.text = "LV.Max";
			bnt.time.rubytext.text = "0";
			bnt.time.cointext.text = ""+t_coin;	
		}
	
		int showcurlevel = BlackBox.curLevel;
	if(b_levellock <= showcurlevel && blast == false){
		LockBombItemButton(false);
	}else{
		LockBombItemButton(true);	
	}
	if(t_levellock <= showcurlevel && tlast == false){
		LockTimeItemButton(false);
	}else{
		LockTimeItemButton(true);	
	}
	
}	// void BombnTimeMenuDisplayReset
/// <summary>
/// true shows the lock icon and the done texture and disables the collider; false restores the
/// unlock icon, the normal texture and the collider.
/// </summary>
public virtual  void  LockBombItemButton ( bool key  ){
	if(key){
		bnt.bomb.lockicon.material.mainTexture = bnt.lockiconTexture;
		bnt.bomb.setbutton.renderer.material.mainTexture = bnt.setBdonetexture;
		// With the collider off, the raycast in FixedUpdate cannot return this button, so no press
		// can start on it.
		bnt.bomb.setbutton.collider.enabled = false;

	}else{
		bnt.bomb.lockicon.material.mainTexture = bnt.unlockiconTexture;
		bnt.bomb.setbutton.renderer.material.mainTexture = bnt.setBtexture;
		bnt.bomb.setbutton.collider.enabled = true;
	}
}	// LockBombItemButton
public virtual  void  LockTimeItemButton ( bool key  ){
	if(key){
		bnt.time.lockicon.material.mainTexture = bnt.lockiconTexture;
		bnt.time.setbutton.renderer.material.mainTexture = bnt.setBdonetexture;
		bnt.time.setbutton.collider.enabled = false;
	}else{
		bnt.time.lockicon.material.mainTexture = bnt.unlockiconTexture;
		bnt.time.setbutton.renderer.material.mainTexture = bnt.setBtexture;
		bnt.time.setbutton.collider.enabled = true;
	}
}	// LockTimeItemButton
/// <summary>
/// Keeps listNum at least scrolladjust+1 so the scroll range stays positive; for example 3 rows
/// with scrolladjust 3 gives listNum 4 and a range of 41.206.
/// </summary>
public virtual  void  ResetDBLength ( int newdblength  ){
		if(newdblength <= scrolladjust){
			listNum = scrolladjust+1;			
		}else{
			listNum = newdblength;
		}
}	// void ResetDBLength

/// <summary>
/// Hides the four new-item icons; Start turns them back on from the BlackBox flags through
/// UnlockIconIndicator.
/// </summary>
public virtual  void  Awake (){
		HookItemUnlockIcon.enabled = false;
		JoyItemUnlockIcon.enabled = false;
		BoxItemUnlockIcon.enabled = false;
		BGItemUnlockIcon.enabled = false;
	
}	// void Awake
public virtual  void  Start (){
	IntBombandTimeDB();
	shopaudio.volume = BlackBox.fxsoundvol;
	UnlockIconIndicator();
	processingdone = true;

	urllink = BlackBox.targetUrl ;

	// Padded sizes for the scroll range; the hook size is applied first because the shop opens on
	// the hook tab.
	hookdbsize = importhook.hook.Length+2;
	joydbsize = importjoy.joy.Length+2;
	boxdbsize = importbox.box.Length+2;
	bgdbsize = importbg.bg.Length+1;
	ResetDBLength(hookdbsize);

	// Reset sets Tabselectnum to 0, which matches the hook group activated below.
	Reset();		
	// Pending IDs start as the owned IDs so a purchase sends unchanged values for the other item
	// types.
	tmpCrainID = BlackBox.curCrainID;
	tmpJoystickID = BlackBox.curJoystickID;
	tmpBoxID = BlackBox.curBoxID;	
	tmpBackID = BlackBox.curBackID;	
	
		Scroll_Mask.SetActiveRecursively(true);
		UpdateDisplay();
		// Three-digit levels get a smaller character size.
		if(BlackBox.curLevel >= 100){
			curLevelnumtext.characterSize = 1.2f;			
		}else{
			curLevelnumtext.characterSize = 1.58f;				
		}
		curLevelnumtext.text = ""+BlackBox.curLevel;
	
		// The rows must exist before FixedUpdate indexes Hook_Set_Buttons and the other row
		// arrays.
		ListMaker();	
		hook_tabgroupobj.SetActiveRecursively(true);
		joystick_tabgroupobj.SetActiveRecursively(false);
		box_tabgroupobj.SetActiveRecursively(false);
		bg_tabgroupobj.SetActiveRecursively(false);
		popup.rubyGpop.group.SetActiveRecursively(false);
		popup.message.group.SetActiveRecursively(false);
		popupisOn = false;
}	// void Start
/// <summary>
/// Clears the scroll and selection state back to the hook tab; Unity's editor also calls a method
/// with this name when the component is reset.
/// </summary>
public virtual  void  Reset (){
	thecost = 0;
	Tabselectnum = 0;
	HideScrollbyTabSel(Tabselectnum);
	rankblockcounter = 1;
	curScroll_Y_Pos = 0;
	scroll_touch_on = false;
	scroll_button_touch_on = false;
	ScrollButtonPartOn = false;
	scrollpercent = 0;	
	scrollspeed = 0.3f;
	oriscrollspeed = 0;
	currenttarget = 0;
	scrolltarget = 0;
	Touch_Time = 0;
	FirstTouchPos = 0;
	TopBoardLimit = 0;
	BottomBoardLimit = 0;
	touch_move_dis = 0;
	temptarget = 0;
	MousePosTarget = 0;
	scrollvel = 0;
	
}	// void Reset
/// <summary>
/// Tab 2 is the fixed bomb and time panel, so its scrollbar is hidden.
/// </summary>
public virtual  void  HideScrollbyTabSel ( int tabselnum  ){
		if(tabselnum != 2){
			scrollbargroup.SetActive(true);
		}else{
			scrollbargroup.SetActive(false);	
		}	
}	// void HideScrollbyTabSel

public virtual  void  FixedUpdate (){
	// escisready comes back only after Escape is released, and ButtonHitDely clears it, so a held
	// key fires once.
	if(!Input.GetKey(KeyCode.Escape)){
		if(!BlackBox.escisready){
			BlackBox.escisready = true;
		}
	}
	// With a popup open, Escape presses the x button of each active popup; otherwise it presses
	// the main exit button.
	if(popupisOn){
		if((popup.message.group.active && Input.GetKey(KeyCode.Escape))
			&& buttonIsReady && BlackBox.escisready){
				StartCoroutine_Auto(ButtonHitDely(
						popup.message.x_button, cancle_fx,buttonenlargesize,true)
				);
		}
		if((popup.rubyGpop.group.active && Input.GetKey(KeyCode.Escape))
			&& buttonIsReady && BlackBox.escisready){
				StartCoroutine_Auto(ButtonHitDely(
						popup.rubyGpop.x_button, cancle_fx,buttonenlargesize,true)
				);
		}	
		if((popup.itemaskpop.group.active && Input.GetKey(KeyCode.Escape))
			&& buttonIsReady && BlackBox.escisready){
				StartCoroutine_Auto(ButtonHitDely(
						popup.itemaskpop.x_button, cancle_fx,buttonenlargesize,true)
				);
		}						
		
	}else{
		if((Input.GetKey(KeyCode.Escape))
			&& buttonIsReady && BlackBox.escisready){
				StartCoroutine_Auto(ButtonHitDely(
						mainxbutton, cancle_fx,buttonenlargesize+0.1f,true)
				);
		}	
	}
	
	ray = maincamera.ScreenPointToRay(Input.mousePosition);	
	// Raycast reaches 60 units. Hits are matched below by world position, so a check passes for
	// any button whose position equals the hit object's.
	if (Physics.Raycast(ray, out hit, 60)) { 
		if(popupisOn){
			if(popup.message.group.active && (hit.transform.position == popup.message.x_button.position)
				&& Input.GetMouseButton(0) && buttonisready){
					StartCoroutine_Auto(ButtonHitDely(
							popup.message.x_button, cancle_fx,buttonenlargesize,true)
					);
			}
			if(popup.rubyGpop.group.active){
				if((hit.transform.position == popup.rubyGpop.o_button.position)
					&& Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
								popup.rubyGpop.o_button, click0,buttonenlargesize,true)
						);
				}
				if((hit.transform.position == popup.rubyGpop.x_button.position)
					&& Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
								popup.rubyGpop.x_button, cancle_fx,buttonenlargesize,true)
						);
				}				
			}
			if(popup.itemaskpop.group.active){
				if((hit.transform.position == popup.itemaskpop.o_button.position)
					&& Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
								popup.itemaskpop.o_button, click0,buttonenlargesize,true)
						);
				}
				if((hit.transform.position == popup.itemaskpop.x_button.position)
					&& Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
								popup.itemaskpop.x_button, cancle_fx,buttonenlargesize,true)
						);
				}					
			}
			
			
		}else{
			MainUIButtonCtrl();
			
			// Pressing the scroll base starts a handle scrub and pressing the touch area starts a
			// list drag; each is refused while the other is active.
			if((hit.transform.position == Scroll_Base.position) && Input.GetMouseButton(0)
						&& scroll_touch_on == false){
				scroll_button_touch_on = true;
			}
			if((hit.transform.position == Scroll_Touch_Area.position) && Input.GetMouseButton(0)
						&& scroll_button_touch_on == false){
				scroll_touch_on = true;
			}
			if(hook_tabgroupobj.active){
				// Each row's set button is tested; the matching row index is stored for
				// ButtonHitDely and scrolladjust is set for the list tab.
				for(int k = 0 ; k < hook_DBlength; k++){
				if((hit.transform.position == 
					Hook_Set_Buttons[k].GetComponent<Hook_List_Logic>().Set_Button.transform.position)
					 && Input.GetMouseButton(0) && buttonisready){
							scrolladjust = 3;
							Hook_Button_Hit_num = k;
							StartCoroutine_Auto(ButtonHitDely(
								Hook_Set_Buttons[k].GetComponent<Hook_List_Logic>().Set_Button.transform, item_fx,buttonenlargesize,true)
							);
					}
				}		
			}
			if(joystick_tabgroupobj.active){
				for(int k = 0; k < joy_DBlength; k++){
				if((hit.transform.position == 
					Joy_Set_Buttons[k].GetComponent<Joy_List_Logic>().Set_Button.transform.position)
					 && Input.GetMouseButton(0) && buttonisready){
							scrolladjust = 3;
							Joy_Button_Hit_num = k;						
							StartCoroutine_Auto(ButtonHitDely(
								Joy_Set_Buttons[k].GetComponent<Joy_List_Logic>().Set_Button.transform, item_fx,buttonenlargesize,true)
							);
					}
				}		
			}
			// The bomb and time buttons on tab 2 are single objects, so no row index is stored.
			if(box_tabgroupobj.active){
				if((hit.transform.position == 
					bnt.bomb.setbutton.transform.position)
					 && Input.GetMouseButton(0) && buttonisready){

							StartCoroutine_Auto(ButtonHitDely(
								bnt.bomb.setbutton.transform, item_fx,buttonenlargesize,true)
							);
				}
				if((hit.transform.position == 
					bnt.time.setbutton.transform.position)
					 && Input.GetMouseButton(0) && buttonisready){						
							StartCoroutine_Auto(ButtonHitDely(
								bnt.time.setbutton.transform, item_fx,buttonenlargesize,true)
							);
				}					
			}	
			if(bg_tabgroupobj.active){
				for(int k = 0; k < bg_DBlength; k++){
				if((hit.transform.position == 
					Bg_Set_Buttons[k].GetComponent<BG_List_Logic>().Set_Button.transform.position)
					 && Input.GetMouseButton(0) && buttonisready){
							scrolladjust = 2;					
							Bg_Button_Hit_num = k;						
							StartCoroutine_Auto(ButtonHitDely(
								Bg_Set_Buttons[k].GetComponent<BG_List_Logic>().Set_Button.transform, item_fx,buttonenlargesize,true)
							);
					}
				}			
			}
		}
	}
	// buttonprocesson is cleared only by the tab branches of ButtonHitDely, so after other presses
	// buttonisready comes back from those branches or from ScrollAction.
	if(!Input.GetMouseButton(0) && !buttonprocesson && buttonIsReady){
		buttonisready = true;	
	}
		// Runs every step, even with a popup open, so the list keeps easing toward its target.
		ScrollAction();	
}	// void FixedUpdate
/// <summary>
/// Plays the click sound, widens the button in x and z for the clip's length, then acts on which
/// button it was. justclickpos blocks a second press at the same position. Only clickonce false
/// (the tab buttons) clears it after the animation, so other buttons cannot be pressed twice in a
/// row until another button has been pressed.
/// </summary>
public virtual  IEnumerator  ButtonHitDely ( Transform buttonname  ,   AudioClip clicksound  ,   float cilcksize  ,  bool clickonce    ){
	bool blockcommand;
		BlackBox.escisready = false;
		buttonprocesson = true;
		buttonisready = false;
	if(BlackBox.justclickpos != buttonname.position){
		BlackBox.justclickpos = buttonname.position;
		blockcommand = false;
		shopaudio.clip = clicksound;
		shopaudio.Play();
		// The same amount is subtracted after the wait, which restores the original scale only if
		// nothing else changes it in between.
		buttonname.transform.localScale = new Vector3(
				buttonname.transform.localScale.x+cilcksize,
				buttonname.transform.localScale.y,
				buttonname.transform.localScale.z+cilcksize
				);
		yield return new WaitForSeconds(clicksound.length);
		buttonname.transform.localScale = new Vector3(
				buttonname.transform.localScale.x-cilcksize,
				buttonname.transform.localScale.y,
				buttonname.transform.localScale.z-cilcksize
				);		
		if(!clickonce){
			BlackBox.justclickpos = Vector3.zero;
		}
	}else{
		blockcommand = true;		
	}
	if(blockcommand == false){
	// Branches compare transforms directly; the row checks read each list at its stored hit index,
	// so ListMaker must have filled the arrays first.
	Transform tempname = buttonname;
		if(tempname == popup.message.x_button){
				if(serverconnetingison){
					popup.message.group.SetActiveRecursively(false);
					popupisOn = false;
					buttonisready = true;
				}else{
					popup.message.group.SetActiveRecursively(false);
					popupisOn = false;
					buttonisready = true;
				}
		}else if(tempname == popup.rubyGpop.o_button){
				popup.rubyGpop.group.SetActiveRecursively(false);
				buttonisready = true;
				importrubysail.InappActiveStart();
		}else if(tempname == popup.rubyGpop.x_button){
				popup.rubyGpop.group.SetActiveRecursively(false);
				popupisOn = false;
				buttonisready = true;
		}else if(tempname == popup.itemaskpop.o_button){
				// The popup closes and the request starts; after 2 seconds, if no reply has been
				// handled, the waiting message is shown.
				processingdone = false;
				popup.itemaskpop.group.SetActiveRecursively(false);
				popupisOn = false;
				StartCoroutine_Auto(SetButtonServerAction());
				yield return new WaitForSeconds(2);
			if(!processingdone){
				popup.message.group.SetActiveRecursively(true);			
				popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg0",popup.message.messagetxt,false,0);		
				popupisOn = true;
				buttonisready = true;
			}
		}else if(tempname == popup.itemaskpop.x_button){
				// Cancelling drops the pending bomb and time flags and the cost, and copies the
				// owned IDs back into the pending IDs.
				b_selected = false;
				t_selected = false;	
				thecost = 0;
				tmpCrainID = BlackBox.curCrainID;
				tmpJoystickID = BlackBox.curJoystickID;
				tmpBackID = BlackBox.curBackID;
				popup.itemaskpop.group.SetActiveRecursively(false);
				popupisOn = false;
				buttonisready = true;
		}else if(tempname == Hook_Set_Buttons[Hook_Button_Hit_num].GetComponent<Hook_List_Logic>().Set_Button.transform){
				// Cost and ID are read from the row's displayed text meshes; int.Parse throws if
				// the cost text is not an integer.
				thecost = int.Parse(Hook_Set_Buttons[Hook_Button_Hit_num].GetComponent<Hook_List_Logic>().RubyCosttxt.text);		
				tmpCrainID = Hook_Set_Buttons[Hook_Button_Hit_num].GetComponent<Hook_List_Logic>().ItemNametxt.text;		
				SetButtonPressedAsk();
				buttonisready = true;
		}else if(tempname == Joy_Set_Buttons[Joy_Button_Hit_num].GetComponent<Joy_List_Logic>().Set_Button.transform){
				thecost = int.Parse(Joy_Set_Buttons[Joy_Button_Hit_num].GetComponent<Joy_List_Logic>().RubyCosttxt.text);		
				tmpJoystickID = Joy_Set_Buttons[Joy_Button_Hit_num].GetComponent<Joy_List_Logic>().ItemNametxt.text;		
				SetButtonPressedAsk();						
				buttonisready = true;
		}else if(tempname == bnt.bomb.setbutton.transform){
				// Only the flag is set here; the bomb's ruby cost is added when the purchase is
				// confirmed.
				b_selected = true;						
				SetButtonPressedAsk();
		}else if(tempname == bnt.time.setbutton.transform){
				t_selected = true;
				SetButtonPressedAsk();
		}else if(tempname == Bg_Set_Buttons[Bg_Button_Hit_num].GetComponent<BG_List_Logic>().Set_Button.transform){
				thecost = int.Parse(Bg_Set_Buttons[Bg_Button_Hit_num].GetComponent<BG_List_Logic>().RubyCosttxt.text);		
				tmpBackID = Bg_Set_Buttons[Bg_Button_Hit_num].GetComponent<BG_List_Logic>().ItemNametxt.text;		
				SetButtonPressedAsk();						
				buttonisready = true;
		}		
		
		
		else if(tempname == mainxbutton){
			ExitAction();
		}else if(tempname == rubyaddbutton){
			// The ruby add button also clears the hook new-item flag before opening the in-app
			// purchase.
			HookItemUnlockIcon.enabled = false;
			BlackBox.hook_new_on = false;
			importrubysail.InappActiveStart();	
		}else if(tempname == hooktabbutton){
			// Tab switch order: clear the tab's new flag, set the tab and scrolladjust, resize the
			// range, reset that tab's board, show or hide the scrollbar, show only this group,
			// then clear buttonprocesson so FixedUpdate can rearm presses.
			HookItemUnlockIcon.enabled = false;
			BlackBox.hook_new_on = false;
			Tabselectnum = 0;			
			scrolladjust = 3;
			ResetDBLength(hookdbsize);
			ScrollReset(Tabselectnum);
			HideScrollbyTabSel(Tabselectnum);			
			hook_tabgroupobj.SetActiveRecursively(true);
			joystick_tabgroupobj.SetActiveRecursively(false);
			box_tabgroupobj.SetActiveRecursively(false);			
			bg_tabgroupobj.SetActiveRecursively(false);
			buttonprocesson = false;	
		}else if(tempname == joysticktabbutton){
			JoyItemUnlockIcon.enabled = false;
			BlackBox.joy_new_on = false;
			Tabselectnum = 1;	
			scrolladjust = 3;
			ResetDBLength(joydbsize);
			ScrollReset(Tabselectnum);	
			HideScrollbyTabSel(Tabselectnum);
			hook_tabgroupobj.SetActiveRecursively(false);
			joystick_tabgroupobj.SetActiveRecursively(true);
			box_tabgroupobj.SetActiveRecursively(false);			
			bg_tabgroupobj.SetActiveRecursively(false);
			buttonprocesson = false;
		}else if(tempname == boxtabbutton){
			// scrolladjust is left as it was, since the box tab has no scrollbar.
			BoxItemUnlockIcon.enabled = false;
			BlackBox.box_new_on = false;
			Tabselectnum = 2;	
			ResetDBLength(boxdbsize);
			ScrollReset(Tabselectnum);	
			HideScrollbyTabSel(Tabselectnum);
			hook_tabgroupobj.SetActiveRecursively(false);
			joystick_tabgroupobj.SetActiveRecursively(false);
			box_tabgroupobj.SetActiveRecursively(true);
			bg_tabgroupobj.SetActiveRecursively(false);
			buttonprocesson = false;			
		}else if(tempname == bgtabbutton){
			BGItemUnlockIcon.enabled = false;
			BlackBox.bg_new_on = false;
			Tabselectnum = 3;
			scrolladjust = 2;
			ResetDBLength(bgdbsize);		
			ScrollReset(Tabselectnum);	
			HideScrollbyTabSel(Tabselectnum);
			hook_tabgroupobj.SetActiveRecursively(false);
			joystick_tabgroupobj.SetActiveRecursively(false);
			box_tabgroupobj.SetActiveRecursively(false);
			bg_tabgroupobj.SetActiveRecursively(true);
			buttonprocesson = false;
		}		
		
	}	
}	// IEnumerator ButtonHitDely
/// <summary>
/// Opens the confirm popup and rearms presses so its buttons respond.
/// </summary>
public virtual  void  SetButtonPressedAsk (){
	popup.itemaskpop.group.SetActiveRecursively(true);

	popup.itemaskpop.messagetxt.text = importlang.AutoTrans("GuidMsg15",popup.itemaskpop.messagetxt,false,0);
	popupisOn = true;
	buttonisready = true;			
}	// void SetButtonPressedAsk
/// <summary>
/// Sums the pending cost, adds bomb or time ruby, and raises their indices, clamped at the last
/// table entry. For example, with b_cursel 2, b_ruby 30 and a row cost of 50, it sends cost 80 and
/// bombid 3. The first line of the reply selects the outcome: error, not enough ruby, or success.
/// </summary>
public virtual  IEnumerator  SetButtonServerAction (){
		serverconnetingison = true;
		processingdone = false;
		int b_selected_id = b_cursel;
		int t_selected_id = t_cursel;
		if(b_selected == true){
			thecost += b_ruby;
			b_selected_id++;
			if(b_selected_id > BlackBox.bntt_bnum.Length-1){
				b_selected_id = BlackBox.bntt_bnum.Length-1;
			}
		}
		if(t_selected == true){
			thecost += t_ruby;
			t_selected_id++;
			if(t_selected_id > BlackBox.bntt_ttime.Length-1){
				t_selected_id = BlackBox.bntt_ttime.Length-1;
			}
		}	
		// No request is sent when the total cost is 0.
		if(thecost > 0){
		// String IDs are URL-escaped; numeric fields are appended as they are.
		String getusersetting = 
			urllink+
			"?appid="	+	WWW.EscapeURL(BlackBox.curAppId)+
			"&cost="		+	thecost+
			"&crainid="		+	WWW.EscapeURL(tmpCrainID)+
			"&joystickid="		+	WWW.EscapeURL(tmpJoystickID)+
			"&backid="		+	WWW.EscapeURL(tmpBackID)+
			"&bombid="		+	b_selected_id+
			"&timeid="		+	t_selected_id+
			"&command="	+	77;
			
			set_User_data= new WWW(getusersetting); 
			// Suspends the coroutine until the request finishes.
			yield return set_User_data;
			// Splits the reply on newlines; its first line is compared against status words.
			string[] tempget = set_User_data.text.Split("\n"[0]);
			// A transport error or an "Error" line shows a failure message and drops the pending
			// selection.
			if(!string.IsNullOrEmpty(set_User_data.error) || tempget[0] == "Error"){
				b_selected = false;
				t_selected = false;	
					if(!popup.message.group.active){
					popup.message.group.SetActiveRecursively(true);	
					}
				popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg3",popup.message.messagetxt,false,0);						
				popupisOn = true;
				buttonisready = true;
				thecost = 0;
			}else if(tempget[0] == "NotenoughRuby"){
				b_selected = false;
				t_selected = false;	
				if(popup.message.group.active){
					popup.message.group.SetActiveRecursively(false);	
				}
				popup.rubyGpop.group.SetActiveRecursively(true);	
				popup.rubyGpop.messagetxt.text = importlang.AutoTrans("GuidMsg13",popup.rubyGpop.messagetxt,false,0);						
				popupisOn = true;
				buttonisready = true;
				thecost = 0;
			}else{
				b_selected = false;
				t_selected = false;
				BlackBox.curBombid = b_selected_id;
				BlackBox.curTimeid = t_selected_id;
				IntBombandTimeDB();
				FinalizeSelectEmark();
				// The whole reply text is parsed as the new ruby count; int.Parse accepts
				// surrounding whitespace but throws on any other text.
				BlackBox.curRuby = int.Parse(set_User_data.text);
				BlackBox.curCrainID = tmpCrainID;
				BlackBox.curJoystickID = tmpJoystickID;
				BlackBox.curBoxID = tmpBoxID;
				BlackBox.curBackID = tmpBackID;				
				popup.message.group.SetActiveRecursively(true);
				popup.message.messagetxt.text = importlang.AutoTrans("GuidMsg14",popup.message.messagetxt,false,0);	
				// The success message closes itself after 3 seconds unless it was closed before
				// then.
				StartCoroutine_Auto(AutoClose(popup.message.group,3));
				UpdateDisplay();					
				popupisOn = true;
				buttonisready = true;
				thecost = 0;
				
			}
				// After any reply the pending IDs are resynced to the owned ones.
				serverconnetingison = false;
				processingdone = true;
				tmpCrainID = BlackBox.curCrainID;
				tmpJoystickID = BlackBox.curJoystickID;
				tmpBackID = BlackBox.curBackID;
		}	//if(thecost > 0){
}	// IEnumerator SetButtonServerAction
/// <summary>
/// Has three input modes: list drag, release (with fling), and handle scrub. Every step it then
/// eases the active board toward scrolltarget and derives the handle position and edge indicators
/// from where the board is.
/// </summary>
public virtual  void  ScrollAction (){
	if((scroll_touch_on ==  true) && Input.GetMouseButton(0)){
			if(buttonIsReady){
				if(Tabselectnum == 0){
					HookItemUnlockIcon.enabled = false;
					BlackBox.hook_new_on = false;
				}
			buttonisready = false;
			ScrollButtonPartOn = false;
			oriscrollspeed = scrollspeed;
			currenttarget = scrolltarget;
			scrollspeed = 0.05f;
			Touch_Time = 0;
			// Mouse Y is taken in world units, so the finger's travel maps directly onto board
			// position.
			FirstTouchPos = maincamera.ScreenToWorldPoint(Input.mousePosition).y;
			// A drag is clamped to [0, list_space*(listNum-scrolladjust)].
			TopBoardLimit = list_space*(listNum-scrolladjust);
			BottomBoardLimit = 0;
			buttonIsReady = false;
			}
		touch_move_dis = maincamera.ScreenToWorldPoint(Input.mousePosition).y - FirstTouchPos;
		temptarget = currenttarget + touch_move_dis;
		Touch_Time += Time.deltaTime;
		if(temptarget > TopBoardLimit){
			temptarget = TopBoardLimit;
		}else if(temptarget < BottomBoardLimit){	
			temptarget = BottomBoardLimit;
		}
		scrolltarget = temptarget;
	}else if(scroll_touch_on ==  true){
		// A short drag is flung by five times its travel; for example a 20-unit drag in 0.2 s
		// moves the target 100 units, still clamped.
		if(Touch_Time < 0.4f){
				temptarget = currenttarget + touch_move_dis*5;
				if(temptarget > TopBoardLimit){
					temptarget = TopBoardLimit;
				}else if(temptarget < BottomBoardLimit){	
					temptarget = BottomBoardLimit;
				}
			scrolltarget = temptarget;
			Touch_Time = 0;
		}
		scrollspeed = oriscrollspeed;
		scroll_touch_on = false;
		buttonIsReady = true;
		buttonisready = true;
	}
	// Handle scrub: the handle grows by 1 in x and z while held and shrinks back on release.
	if((scroll_button_touch_on == true) && Input.GetMouseButton(0)){
			if(buttonIsReady){
				if(Tabselectnum == 0){
					HookItemUnlockIcon.enabled = false;
					BlackBox.hook_new_on = false;
				}
				buttonisready = false;
				ScrollButtonPartOn = true;
			
				Scroll_Button.localScale = 
				new Vector3(
					Scroll_Button.localScale.x+1,
					1,
					Scroll_Button.localScale.z+1
				);			
				shopaudio.clip = scrollhitsound;
				shopaudio.Play();
				buttonIsReady = false;
			}
		curScroll_Y_Pos = maincamera.ScreenToWorldPoint(Input.mousePosition).y;
			if(curScroll_Y_Pos > Sc_Up_Limit){
				curScroll_Y_Pos = Sc_Up_Limit;
			}else if(curScroll_Y_Pos < Sc_Down_Limit){
				curScroll_Y_Pos = Sc_Down_Limit;
			}
			Scroll_Button.position = 
				new Vector3(Scroll_Button.position.x,curScroll_Y_Pos,Scroll_Button.position.z);
			// Gives 100 with the handle at the top and 0 at the bottom; y -33.06 gives
			// (-79.6+33.06)/93.077*-100 = 50.
			scrollpercent = (Sc_Down_Limit-curScroll_Y_Pos)/(Sc_Up_Limit-Sc_Down_Limit)*-100;
		   // Equals range*(1-percent/100): the handle at the top puts the board at 0, and at the
		   // bottom puts it at the full range.
		   scrolltarget = 
				((list_space*(listNum-scrolladjust))*(scrollpercent/100) - list_space*(listNum-scrolladjust))*-1;
	}else{
		if(scroll_button_touch_on){
		Scroll_Button.localScale = 
			new Vector3(
				Scroll_Button.localScale.x-1,
				1,
				Scroll_Button.localScale.z-1
			);	
		scroll_button_touch_on = false;
		buttonIsReady = true;
		buttonisready = true;
		}
		// ScrollButtonPartOn stays true after a handle release until the next list drag, so until
		// then the handle keeps its own position instead of following the board.
		if(ScrollButtonPartOn == false){
			Scroll_Button.position = 
				new Vector3(
					Scroll_Button.position.x,
					MousePosTarget,			
					Scroll_Button.position.z);
		}
	}
	// SmoothDamp eases the board's y toward scrolltarget, keeping velocity in scrollvel between
	// steps.
	float listdragpos = 
		Mathf.SmoothDamp(List_Board[Tabselectnum].position.y,scrolltarget,ref scrollvel,scrollspeed);		
	List_Board[Tabselectnum].position = 
				new Vector3(
					List_Board[Tabselectnum].position.x,
					listdragpos,
					List_Board[Tabselectnum].position.z
				);
	// 100 when the board is at 0 and 0 when it is at the full range; for a range of 206.03 and
	// board y 103.015, this gives 50.
	float scrollbarpos = 
		(
		(list_space*(listNum-scrolladjust)) - List_Board[Tabselectnum].position.y
		)
		/(list_space*(listNum-scrolladjust))*100	;
	// Maps that percentage back onto the handle track: 100 gives Sc_Up_Limit and 0 gives
	// Sc_Down_Limit.
	MousePosTarget = (Sc_Up_Limit - Sc_Down_Limit)*(scrollbarpos/100)-Sc_Down_Limit*-1;
if(ScrollButtonPartOn){
	SetLimitIndicator(scrollpercent);
}else{
	SetLimitIndicator(scrollbarpos);
}	
}	// void ScrollAction
/// <summary>
/// At 99.9 or above (board at its start) only the bottom indicator shows; at 0.2 or below (board at
/// its end) only the top one shows; between the two, both show.
/// </summary>
public virtual  void  SetLimitIndicator ( float percentage  ){
	if(percentage >= 99.9f){
		Top_Limit_Indicator.enabled = false;
		Bottom_Limit_Indicator.enabled = true;
	}else if(percentage < 99.9f && percentage > 0.2f){
		Top_Limit_Indicator.enabled = true;
		Bottom_Limit_Indicator.enabled = true;
	}else if(percentage <= 0.2f){	
		Top_Limit_Indicator.enabled = true;
		Bottom_Limit_Indicator.enabled = false;
	}
}	// void SetLimitIndicator
/// <summary>
/// Tab buttons pass clickonce false so they can be pressed again; the ruby-add and exit buttons
/// enlarge 0.1 more.
/// </summary>
public virtual  void  MainUIButtonCtrl (){
		if((hit.transform.position == rubyaddbutton.position)
					 && Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
							rubyaddbutton, click0,buttonenlargesize+0.1f,true)
						);	
		}							
		if((hit.transform.position == mainxbutton.position)
					 && Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
							mainxbutton, cancle_fx,buttonenlargesize+0.1f,true)
						);	
		}			
		if((hit.transform.position == hooktabbutton.position)
					 && Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
							hooktabbutton, click0,buttonenlargesize,false)
						);	
		}	
		if((hit.transform.position == joysticktabbutton.position)
					 && Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
							joysticktabbutton, click0,buttonenlargesize,false)
						);	
		}	
		if((hit.transform.position == boxtabbutton.position)
					 && Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
							boxtabbutton, click0,buttonenlargesize,false)
						);	
		}	
		if((hit.transform.position == bgtabbutton.position)
					 && Input.GetMouseButton(0) && buttonisready){
						StartCoroutine_Auto(ButtonHitDely(
							bgtabbutton, click0,buttonenlargesize,false)
						);	
		}	
		
}	// void MainUIButtonCtrl
/// <summary>
/// Puts the handle at the top and the tab's board at world y 0, and zeroes the SmoothDamp velocity
/// so motion does not carry over from the previous tab.
/// </summary>
public virtual  void  ScrollReset ( int tsnum  ){
		float curscrollpos = Sc_Up_Limit;
		Scroll_Button.position = 
			new Vector3(Scroll_Button.position.x,curscrollpos,Scroll_Button.position.z);
		scrolltarget = 0;
		scrollvel = 0;
		curscrollpos = 0;
		List_Board[tsnum].position = 
			new Vector3(List_Board[tsnum].position.x,curscrollpos,List_Board[tsnum].position.z);
}	// void ScrollReset
/// <summary>
/// Clones one row per entry, each list_space below the last, and parents it to its tab's folder.
/// Hook and joystick rows start one spacing below their template; bg rows start at the template.
/// For a template at y 10, hook rows sit at -31.206 and -72.412, while bg rows sit at 10 and
/// -31.206. The box tab gets no rows.
/// </summary>
public virtual  void  ListMaker (){

			
	list_position = hookitem_list_block.transform.position;

	hook_DBlength = importhooklist.hook.Length;
	joy_DBlength = importjoylist.joy.Length;
	bg_DBlength = importbglist.bg.Length;
	Hook_Set_Buttons = new GameObject[hook_DBlength];
	Joy_Set_Buttons = new GameObject[joy_DBlength];
	Bg_Set_Buttons = new GameObject[bg_DBlength];
	int hc = 0;
	for(; hc < hook_DBlength;hc++){	
		list_position.y -= list_space;
		hooklist = (GameObject)Instantiate(hookitem_list_block,list_position,Quaternion.identity);
		hooklist.GetComponent<Hook_List_Logic>().mynum = hc;
		hooklist.transform.parent = hooklistfolder;
		Hook_Set_Buttons[hc] = hooklist;
	}	

	list_position = joyitem_list_block.transform.position;
	hc = 0;
	for(; hc < joy_DBlength;hc++){	
		list_position.y -= list_space;
		joylist = (GameObject)Instantiate(joyitem_list_block,list_position,Quaternion.identity);
		joylist.GetComponent<Joy_List_Logic>().mynum = hc;
		joylist.transform.parent = joylistfolder;
		Joy_Set_Buttons[hc] = joylist;
	}		
	
	list_position = bgitem_list_block.transform.position;
	hc = 0;
	for(; hc < bg_DBlength;hc++){	
		bglist = (GameObject)Instantiate(bgitem_list_block,list_position,Quaternion.identity);
		bglist.GetComponent<BG_List_Logic>().mynum = hc;
		bglist.transform.parent = bglistfolder;
		Bg_Set_Buttons[hc] = bglist;
		list_position.y -= list_space;
	}	
}	// void ListMaker
/// <summary>
/// Closes the group only if it is still active, so a popup the player already closed is left alone.
/// </summary>
public virtual  IEnumerator  AutoClose ( GameObject popgroup  ,   float closetime  ){
		yield return new WaitForSeconds(closetime);
		if(popgroup.active){
			popgroup.SetActiveRecursively(false);
			popupisOn = false;
			buttonisready = true;
		}
}	// IEnumerator AutoClose
/// <summary>
/// After a purchase, calls ResetEMark on every row of the current tab; tab 2 has no rows and is
/// skipped.
/// </summary>
public virtual  void  FinalizeSelectEmark (){
	int tabselectnum = Tabselectnum;	
	if(tabselectnum == 0){
		int hc = 0;
		for(; hc < hook_DBlength;hc++){	
		Hook_Set_Buttons[hc].GetComponent<Hook_List_Logic>().ResetEMark();
		}			
	}else if(tabselectnum == 1){
			for(int jc = 0; jc < joy_DBlength;jc++){	
		Joy_Set_Buttons[jc].GetComponent<Joy_List_Logic>().ResetEMark();
		}		
		
	}else if(tabselectnum == 2){
	
	}else if(tabselectnum == 3){
	int hc = 0;
		for(; hc < bg_DBlength;hc++){	
		Bg_Set_Buttons[hc].GetComponent<BG_List_Logic>().ResetEMark();
		}		
	}		
			
}	// void FinalizeSelectEmark
/// <summary>
/// Mirrors the four BlackBox new-item flags onto the tab icons.
/// </summary>
public virtual  void  UnlockIconIndicator (){
	if(BlackBox.hook_new_on){
	HookItemUnlockIcon.enabled = true;
	}else{
	HookItemUnlockIcon.enabled = false;
	}
	if(BlackBox.joy_new_on){
	JoyItemUnlockIcon.enabled = true;
	}else{
	JoyItemUnlockIcon.enabled = false;
	}
	if(BlackBox.box_new_on){
	BoxItemUnlockIcon.enabled = true;
	}else{
	BoxItemUnlockIcon.enabled = false;
	}
	if(BlackBox.bg_new_on){
	BGItemUnlockIcon.enabled = true;
	}else{
	BGItemUnlockIcon.enabled = false;
	}
	
}	// void UnlockIconIndicator
/// <summary>
/// Clears all four new-item flags in BlackBox and in PlayerPrefs, then loads the main menu scene by
/// name.
/// </summary>
public virtual  void  ExitAction (){
		HookItemUnlockIcon.enabled = false;
		BlackBox.hook_new_on = false;
		PlayerPrefs.SetInt("Lo_hook_new_on",0);
		BlackBox.joy_new_on = false;
		PlayerPrefs.SetInt("Lo_joy_new_on",0);
		BlackBox.box_new_on = false;	
		PlayerPrefs.SetInt("Lo_box_new_on",0);
		BlackBox.bg_new_on = false;
		PlayerPrefs.SetInt("Lo_bg_new_on",0);
		Application.LoadLevel("2_MainMenu");	
}	// void ExitAction
/// <summary>
/// Shows the ruby count, formatted by the BlackBox component, behind an "X".
/// </summary>
public virtual  void  UpdateDisplay (){
		rubynumtext.text = "X"+importblackbox.NumDisplayManager(BlackBox.curRuby);
}	// void UpdateDisplay
public virtual  void  Main (){}
}	// class Shop_Logic
