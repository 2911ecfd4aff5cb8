/*
 * Runs one claw-crane play session in a Unity scene. Start builds the mission order list,
 * instantiates the chosen hook, joystick, box and background prefabs, restores the camera view,
 * and sets up audio and bomb state. FixedUpdate then drives play through the integer gamestep
 * state machine: 0 rewinds the hook home, 2 is player control, 3 lowers and grabs, 4 raises, 1
 * decides what follows a raise or a rewind, and 5 ends play. Coroutines move between steps after
 * fixed delays. Input comes from raycasting the mouse through the UI and joystick cameras. Public
 * static flags and BlackBox fields carry hook, mission and pause state between this class and
 * other scripts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

[Serializable]
public class Main_Ctrl : MonoBehaviour
{
    public TextMesh OrderListMissionNameText;
    public TextMesh OrderListMissionNumText;
    public GameObject OrderListBG;
    public GameObject OpenOrderListButtonObj;
    public Transform OpenOrderListButton;
    public Transform CloseOrderListButton;
    public GameObject OrderList_PopGroup;
    public Transform OrderList_Folder;

    /// <summary>
    /// One instantiated order block per mission entry, in the same order as
    /// BlackBox.MissionCNameList and MissionQantList; CheckMissioninGame reaches a block through
    /// that shared index.
    /// </summary>
    [NonSerialized]
    public static GameObject[] GenOrderLists;

    /// <summary>
    /// Set in Start to true when the current mission number equals the last cleared one; while
    /// true, CheckMissioninGame counts nothing and MakeOrderList builds the blocks as complete.
    /// </summary>
    [NonSerialized]
    public static bool RecentMissionisDone;

    public GameObject OrderList_Block;

    /// <summary>
    /// Vertical distance between stacked order blocks; each new block sits this far below the one
    /// before it.
    /// </summary>
    private float orderlistspace = 0.31f;

    /// <summary>
    /// Number of mission entries laid out by MakeOrderList and the loop bound in
    /// CheckMissioninGame; it stays 0 when Start skips MakeOrderList because all missions are done.
    /// </summary>
    private int numofgen;

    public NewMissionDBSet importMissionDB;

    public Transform iosclosebutton;

    public ParticleSystem Falling_PFX1;

    public ParticleSystem Falling_PFX2;

    public ParticleSystem Falling_PFX3;

    public AudioSource gameaudio;

    public AudioSource audio_source_UI;

    public AudioSource audio_source_Hook;

    public AudioSource audio_source_fallpfx;

    public AudioClip cancel_fx;

    public AudioClip fx_select;

    public AudioClip testfx;

    public AudioClip fx_crainloop;

    public AudioClip fx_craindown;

    public AudioClip fx_craingrab;

    public AudioClip fx_crainup;

    public ExitAskPop exitpopup = new ExitAskPop();

    public Texture boxrotateguide_unlocktexture;

    public Texture boxrotateguide_locktexture;

    public Texture boxupdownrotateguide_unlocktexture;

    public Texture boxdownrotateguide_locktexture;

    public Material boxrotateguidemat;

    public Material boxtoprotateguidemat;

    public GameObject downviewguide;

    public GameObject upviewguide;

    public GameObject rotateviewguide;

    /// <summary>
    /// SmoothDamp velocity for the rotate-guide arrow alpha; guidearrowdimspeed is its smoothing
    /// time, which BoxRotateGuideArrowDimmer switches between 0.5 for fading out and 0.05 for
    /// fading in.
    /// </summary>
    private float guidearrowvelocity = 0f;

    private float guidearrowdimspeed = 0.5f;

    private float rot_arrow_alphatarget;

    /// <summary>
    /// ScreenDragDetect sets this whenever no valid drag is in progress; BoxRotateGuideArrowDimmer
    /// then fades the guide arrows toward zero.
    /// </summary>
    private bool rotguidearrowfadeout;

    /// <summary>
    /// True while the camera is tilted into top view; BeforeEndGame stores it and CheckWasItTopView
    /// restores it on the next Start.
    /// </summary>
    public bool currenttopviewpos;

    public Transform HookConnector;

    public Transform JoysticConnector;

    public Transform BoxConnector;

    public Transform BGConnector;

    public GameObject hooklist;

    public GameObject[] Hooks;

    public GameObject[] Joys;

    public GameObject[] Boxs;

    public GameObject[] BGs;

    /// <summary>
    /// Read in Start to show or hide the jog shuttle's renderer and collider.
    /// </summary>
    [NonSerialized]
    public static bool jogshuttle_enable;

    /// <summary>
    /// Chooses the step-1 behaviour in FixedUpdate and the step RewindHook hands over to; when
    /// true, an empty hook goes straight back to control without a rewind.
    /// </summary>
    [NonSerialized]
    public static bool autostop_enable;

    /// <summary>
    /// Copied in ItemSetting from the instantiated box; they gate sideways camera turning and
    /// top-view tilting, and they pick the lock or unlock guide textures.
    /// </summary>
    [NonSerialized]
    public static bool mainctrl_boxrotate_enable;

    [NonSerialized]
    public static bool maincrtl_boxtopview_enable;

    public BlackBox importblackbox;

    public Generator importgenerator;

    public Score_Logic importscore;

    public Multi_Lang_Set importlang;

    /// <summary>
    /// When true during step 3, lowering stops and the grab animation begins; it is cleared on each
    /// pick press and when the hook is rewound.
    /// </summary>
    [NonSerialized]
    public static bool hookcollided;

    /// <summary>
    /// Set true by WaitForGrab once a grab finishes; it decides whether step 1 rewinds, whether
    /// time over ends the game, and whether the falling effects show.
    /// </summary>
    [NonSerialized]
    public static bool hookisholding;

    /// <summary>
    /// Target x angle for the camera group: 0 in the normal view, updowncameralimit in top view;
    /// UpFrameDimmer fades the box frame whenever it is not 0.
    /// </summary>
    [NonSerialized]
    public static float yrotationtarget;

    public Collider holecover;

    /// <summary>
    /// Static and not serialized, so other code has to assign these before Start runs; Start and
    /// UpFrameDimmer read their colors directly.
    /// </summary>
    [NonSerialized]
    public static Material boxframematerial;

    [NonSerialized]
    public static Material boxframematerialinside;

    /// <summary>
    /// Alpha the box frame fades toward, 0 in top view and 1 otherwise; boxframealphavel is its
    /// SmoothDamp velocity.
    /// </summary>
    private float targetboxframealpha = 1f;

    private float boxframealphavel;

    public Camera uicamera;

    /// <summary>
    /// Reused by every UI raycast in FixedUpdate; a button counts as hit when the hit transform's
    /// position equals the button's position.
    /// </summary>
    private RaycastHit hit;

    private Ray ray;

    public Transform camergroup;

    public Transform localcamera;

    /// <summary>
    /// Smoothing time for every camera SmoothDamp and SmoothDampAngle call.
    /// </summary>
    public float rotationsmooth = 0.5f;

    /// <summary>
    /// Horizontal drag in pixels that a release must exceed to turn the view by 90 degrees; with
    /// 30, a 31-pixel drag turns the view and a 30-pixel drag does not.
    /// </summary>
    public float ro_sensitive = 30;

    /// <summary>
    /// Camera group x angle, in degrees, used for top view.
    /// </summary>
    public float updowncameralimit = 35f;

    /// <summary>
    /// Local camera x angle and local position used in top view; Start captures the normal-view
    /// values from the scene.
    /// </summary>
    public float localcamtopadj = 36f;

    public Vector3 localposadj = new Vector3(0f, 5.82f, -7.04f);

    /// <summary>
    /// Normal-view camera values captured in Start, and the targets FixedUpdate eases toward; the
    /// targets switch between these values and the top-view ones.
    /// </summary>
    private float orilocalcamtopadj;

    private float localcamtopadj_target;

    private Vector3 localoripos;

    private Vector3 targetlocalpos;

    /// <summary>
    /// SmoothDamp velocities: rotationvelocity for the group's y turn (ScreenDragDetect also checks
    /// it to rearm dragging), the second for the group's x tilt, the third for the local camera
    /// tilt, and the fourth for the local camera position.
    /// </summary>
    private float rotationvelocity = 0f;

    private float rotationvelocity2 = 0f;

    private float rotationvelocity3 = 0f;

    private Vector3 rotationvelocity4 = Vector3.zero;

    /// <summary>
    /// Gate for drag handling in ScreenDragDetect; it is cleared as soon as a drag causes a view
    /// change, so the same drag cannot cause another, and it is set again after release once the
    /// turn has slowed below 50.
    /// </summary>
    private bool camerarotationready = true;

    /// <summary>
    /// Committed y angle of the camera group, changed in steps of 90; FixedUpdate resets it to 0
    /// once it passes ±270.
    /// </summary>
    private float targetangle;

    /// <summary>
    /// Screen point where the current camera drag began; Vector2.zero marks that no drag is in
    /// progress.
    /// </summary>
    private Vector2 firsttouchmousepos;

    private float xtouchmovement;

    private float ytouchmovement;

    [NonSerialized]
    public static bool rewindisdone;

    /// <summary>
    /// Lets a drag commit at most one 90-degree turn; it is set when a drag starts and cleared when
    /// a turn is committed.
    /// </summary>
    private bool set_x_angle = true;

    /// <summary>
    /// Which of four camera sides is active (0 to 3), kept in step with targetangle; MoveHookBase
    /// uses it to map joystick input onto world x and z.
    /// </summary>
    private int boxlookdir;

    public Camera joystickcamera;

    private RaycastHit joystickhit;

    private Ray joystickray;

    /// <summary>
    /// Static and not serialized, so other code must set it before step 2 runs; the joystick
    /// raycast is matched against its position and MoveJoyStick tilts it.
    /// </summary>
    [NonSerialized]
    public static Transform joystickhandle;

    public Material joystickbaseUI;

    public Texture joystickbaseredtexture;

    public Texture joystickbasegreentexture;

    private bool joystickistouching;

    private Vector2 firsttouchjoystickpos;

    private float joyxmove;

    private float joyymove;

    public Transform hookrotatepoint;

    public Transform hookupperlink;

    public Transform ropeupperlink;

    public Collider hookcollider;

    /// <summary>
    /// Start divides this by 10000, and it is then multiplied by the joystick offset in pixels;
    /// with 1 and a full 100-pixel push, the hook target moves 0.01 units per FixedUpdate.
    /// </summary>
    public float hookmovespeed = 1f;

    /// <summary>
    /// SmoothDamp time for the hook following its target; RewindHook sets it to orirewindspeed and
    /// a joystick touch sets it to current_joyspeed.
    /// </summary>
    public float hookmovesmooth = 0f;

    /// <summary>
    /// The hook target is clamped to this bound on x and z, so it stays between -1.55 and 1.55 on
    /// both axes.
    /// </summary>
    public float hookmovelimit = 1.55f;

    /// <summary>
    /// How far the rope link drops below its starting height in step 3 before the grab starts.
    /// </summary>
    public float hookloweringdis = 3f;

    /// <summary>
    /// Static and not serialized, so it must be assigned before Start, which makes the 'pickani'
    /// clip play once; it plays forward at 1.5 for a grab and at -1 in reverse on release.
    /// </summary>
    [NonSerialized]
    public static Animation pickingani;

    private Vector3 hookmovevelosity = Vector3.zero;

    /// <summary>
    /// Hook target x and z in world units; MoveHookBase accumulates it from the joystick values,
    /// starting from zero in Start.
    /// </summary>
    private Vector3 currenthookpos;

    private Vector3 hooktargetpos;

    /// <summary>
    /// Rope link height captured in Start; step 3 lowers the link below it and step 4 raises it
    /// back.
    /// </summary>
    private Vector3 ropeupperlinkoripos;

    /// <summary>
    /// True once step 3 has started the grab animation; it blocks further lowering and selects the
    /// wait-for-animation branch.
    /// </summary>
    [NonSerialized]
    public static bool hookisgrap;

    /// <summary>
    /// Hook smoothing time used while rewinding.
    /// </summary>
    private float orirewindspeed = 0.35f;

    /// <summary>
    /// Public static hook smoothing time applied when the player grabs the joystick; it stays 0
    /// unless something assigns it.
    /// </summary>
    [NonSerialized]
    public static float current_joyspeed;

    public Transform pickbutton;

    public Texture pickbuttonRedNoPushed;

    public Texture pickbuttonRedPushed;

    public Texture pickbuttonGreenNoPushed;

    public Texture pickbuttonGreenPushed;

    private bool pickbuttonison;

    public GameObject BombItem;

    public TextMesh numofbombtext;

    public Transform bombbutton;

    public Texture bombbuttonRedNoPushed;

    public Texture bombbuttonRedPushed;

    public Texture bombbuttonGreenNoPushed;

    public Texture bombbuttonGreenPushed;

    /// <summary>
    /// Bombs left this session: BlackBox.NumofBomb when bombs are on, otherwise 0.
    /// </summary>
    private int numofbomb;

    /// <summary>
    /// Resting position of the bomb count text; pressing the bomb button shifts the text 0.06 down
    /// and releasing puts it back.
    /// </summary>
    private Vector3 numofbombtextoripos;

    public Transform JogShuttle;

    /// <summary>
    /// Jog shuttle z angle at rest, restored whenever the wheel is not held.
    /// </summary>
    private float joborirotation;

    /// <summary>
    /// Per-step turn applied to hookrotatepoint while the jog shuttle is held.
    /// </summary>
    private float rotationforce;

    private float xvel;

    private float zvel;

    private bool jogistouching;

    private Vector2 firsttouchjogpos;

    /// <summary>
    /// Smoothing time for the box frame fade in UpFrameDimmer.
    /// </summary>
    private float colordimspeed = 0.4f;

    private bool newgamestart;

    /// <summary>
    /// Hook state machine driven by FixedUpdate: 0 rewinding home after Start, 1 deciding after a
    /// raise or rewind, 2 player control, 3 lowering and grabbing, 4 raising, 5 ending.
    /// </summary>
    private int gamestep;

    /// <summary>
    /// Cleared on each pick press, by NullActiveDetector and by dolldropcheckagain; while it is
    /// true and the hook is holding near the home corner, falling effects play, and in step 5 it
    /// delays game over.
    /// </summary>
    [NonSerialized]
    public static bool abouttodrop;

    public PopUps popup = new PopUps();

    /// <summary>
    /// Debounce for button presses; ButtonHit and ButtonDeley clear it, and it is set again after a
    /// click finishes or once the mouse is up with the UI audio silent.
    /// </summary>
    private bool buttonisready = true;

    /// <summary>
    /// Limits a held bomb button to one bomb; it is cleared once the button is no longer pressed.
    /// </summary>
    private bool countstopperon;

    /// <summary>
    /// Scale before ButtonDeley enlarged the button; there is one field, so overlapping calls share
    /// it.
    /// </summary>
    private Vector3 buttonorisize;

    /// <summary>
    /// Set by the first joystick touch; it keeps controls usable even while Generator.genisdone is
    /// false.
    /// </summary>
    private bool GameStarted;

    /// <summary>
    /// Score seen at the last pick press; a press with the score unchanged since then calls
    /// ComboChecker(false).
    /// </summary>
    private int prevscore;

    public virtual void MakeOrderList(bool recentdone)
    {
        // Loads the current mission into BlackBox, then shows its number 1-based, so mission index
        // 0 reads as "Mission No. 1".
        importMissionDB.SetCurMission(BlackBox.curtMissionNum);
        OrderListMissionNumText.text = "Mission No. " + (BlackBox.curtMissionNum + 1);
        OrderListMissionNameText.text = BlackBox.CurMissionName;
        importlang.SettingFontMat(OrderListMissionNameText, 2);
        // Blocks are placed downward from the folder's position; with three entries and the folder
        // at y 2.0, they land at 2.0, 1.69 and 1.38.
        Vector3 folderpos = OrderList_Folder.transform.position;
        numofgen = BlackBox.MissionCNameList.Length;
        GenOrderLists = new GameObject[numofgen];
        OrderList_PopGroup.transform.Rotate(0, 0, 0);
        for (int i = 0; i < numofgen; i++)
        {
            GameObject newBlock = (GameObject)GameObject.Instantiate(OrderList_Block, folderpos, OrderList_Block.transform.rotation);
            Mission_Oder_Block block_ctrl = newBlock.GetComponent<Mission_Oder_Block>();
            string pagename = BlackBox.MissionCNameList[i];
            string re_ko = string.Empty;
            string re_jp = string.Empty;
            string recipelang = string.Empty;
            // Finds the generator model whose names value equals this entry to get its Korean and
            // Japanese names; if several match the last one wins, and if none matches both stay
            // empty.
            for (int j = 0; j < importgenerator.model.Length; j++)
            {
                if (pagename == importgenerator.model[j].GetComponent<Doll_Script>().names)
                {
                    re_ko = importgenerator.model[j].GetComponent<Doll_Script>().names_ko;
                    re_jp = importgenerator.model[j].GetComponent<Doll_Script>().names_jp;
                }
            }
            // Country KR shows the Korean name, JP shows the Japanese name, and any other country
            // shows the entry's own name; AutoTrans then produces the displayed text.
            if (BlackBox.sysCountry == "KR")
                recipelang = re_ko;
            else
            {
                if (BlackBox.sysCountry == "JP")
                    recipelang = re_jp;
                else
                    recipelang = pagename;
            }
            block_ctrl.ordernametext.text = importlang.AutoTrans(recipelang, block_ctrl.ordernametext, true, 0);
            block_ctrl.orderqantext.text = string.Empty + BlackBox.MissionQantList[i];
            // When the current mission was already cleared, each block is marked complete and its
            // Start is called again to apply that state.
            if (recentdone)
            {
                block_ctrl.complete = true;
                block_ctrl.Start();
            }
            newBlock.transform.parent = OrderList_Folder;
            GenOrderLists[i] = newBlock;
            folderpos.y = folderpos.y - orderlistspace;
        }
        // Tilts the whole list by 2.3 degrees after the blocks are parented, so they tilt with it;
        // each call adds another 2.3 degrees.
        OrderList_PopGroup.transform.Rotate(0, 0, -2.3f);
        // Makes the list background half transparent; renderer.material gives this renderer its
        // own material instance.
        Color bgcolor = OrderListBG.renderer.material.color;
        bgcolor.a = 0.5f;
        OrderListBG.renderer.material.color = bgcolor;
    }

    /// <summary>
    /// Takes an item name, decrements every matching order entry that still has a quantity, updates
    /// its block, and records the mission as cleared when all quantities sum to zero.
    /// </summary>
    public virtual void CheckMissioninGame(string chname)
    {
        if (!RecentMissionisDone)
        {
            int recipeleft = 0;
            int numleft = 0;
            // Counting stops once this mission is recorded as cleared, so a finished mission is
            // not completed twice.
            if (BlackBox.curtClearedMissionNum != BlackBox.curtMissionNum)
            {
                for (int i = 0; i < numofgen; i++)
                {
                    // Quantities are strings, and an entry at "0" is passed over so it cannot go
                    // below zero; with ["2","1"], a match on the second entry makes it "0", marks
                    // its block complete and adds the name to DoneMissionNames.
                    if (chname == BlackBox.MissionCNameList[i] && BlackBox.MissionQantList[i] != "0")
                    {
                        importscore.MissionFound();
                        Debug.Log("Mission Found!");
                        recipeleft = int.Parse(BlackBox.MissionQantList[i]) - 1;
                        Mission_Oder_Block block_ctrl = GenOrderLists[i].GetComponent<Mission_Oder_Block>();
                        if (recipeleft <= 0)
                        {
                            recipeleft = 0;
                            block_ctrl.orderqantext.text = string.Empty + 0;
                            block_ctrl.complete = true;
                            BlackBox.DoneMissionNames.Add(chname);
                            block_ctrl.Reset();
                        }
                        else
                            block_ctrl.orderqantext.text = string.Empty + recipeleft;
                        BlackBox.MissionQantList[i] = recipeleft.ToString();
                    }
                    // Sums the remaining quantities over all entries, matched or not; int.Parse
                    // throws if a quantity is not a whole number.
                    int missionqant = int.Parse(BlackBox.MissionQantList[i]);
                    numleft = numleft + missionqant;
                }
                // With ["2","1"], the sum reaches 0 after two matches on the first entry and one
                // on the second; the mission is then recorded as cleared and both numbers are
                // written to PlayerPrefs.
                if (numleft <= 0)
                {
                    Debug.Log("Mission Complete!!!");
                    importscore.MissionComplete();
                    BlackBox.curtClearedMissionNum = BlackBox.curtMissionNum;
                    PlayerPrefs.SetInt("cur_NewMission_Num", BlackBox.curtMissionNum);
                    PlayerPrefs.SetInt("cur_ClearedMissionNum", BlackBox.curtClearedMissionNum);
                }
            }
        }
    }

    /// <summary>
    /// Builds the selected hook, joystick, box and background under their connectors. Each category
    /// instantiates every prefab whose id matches the BlackBox selection, and falls back to element
    /// 0 when none matches, so each prefab array needs at least one element.
    /// </summary>
    public virtual void ItemSetting()
    {
        GameObject _Hook = null;
        GameObject _Joy = null;
        GameObject _Box = null;
        GameObject _BG = null;
        int num_hook = Hooks.Length;
        int num_joy = Joys.Length;
        int num_box = Boxs.Length;
        int num_bg = BGs.Length;
        bool gethook = false;
        bool getjoy = false;
        bool getbox = false;
        bool getbg = false;
        for (int j = 0; j < num_hook; j++)
        {
            if (Hooks[j].GetComponent<Hook_Starter>().sethookname == BlackBox.curCrainID)
            {
                gethook = true;
                _Hook = (GameObject)GameObject.Instantiate(Hooks[j], HookConnector.position, Quaternion.identity);
                _Hook.transform.parent = HookConnector;
            }
        }
        if (!gethook)
        {
            _Hook = (GameObject)GameObject.Instantiate(Hooks[0], HookConnector.position, Quaternion.identity);
            _Hook.transform.parent = HookConnector;
        }
        for (int k = 0; k < num_joy; k++)
        {
            if (Joys[k].GetComponent<JoyStick_Starter>().setjoyname == BlackBox.curJoystickID)
            {
                getjoy = true;
                _Joy = (GameObject)GameObject.Instantiate(Joys[k], JoysticConnector.position, Quaternion.identity);

                _Joy.transform.parent = JoysticConnector;
            }
        }
        if (!getjoy)
        {
            _Joy = (GameObject)GameObject.Instantiate(Joys[0], JoysticConnector.position, Quaternion.identity);
            _Joy.transform.parent = JoysticConnector;
        }
        for (int l = 0; l < num_box; l++)
        {
            if (Boxs[l].GetComponent<Box_Starter>().boxname == BlackBox.curBoxID)
            {
                getbox = true;
                _Box = (GameObject)GameObject.Instantiate(Boxs[l], BoxConnector.position, Quaternion.identity);
                _Box.transform.parent = BoxConnector;
            }
        }
        if (!getbox)
        {
            _Box = (GameObject)GameObject.Instantiate(Boxs[0], BoxConnector.position, Quaternion.identity);
            _Box.transform.parent = BoxConnector;
        }
        // Box rotation and top-view permissions come from the box actually instantiated, which is
        // the last match or the fallback; Start needs this to run before CheckWasItTopView and
        // SetGuideArrowDisplay.
        mainctrl_boxrotate_enable = _Box.GetComponent<Box_Starter>().boxrotate_enable;
        maincrtl_boxtopview_enable = _Box.GetComponent<Box_Starter>().boxtopview_enable;
        Debug.Log("importblackbox.curBackID : " + BlackBox.curBackID);
        // The 'NewWorld' background id is rewritten to 'Catcher3D' in BlackBox itself, so later
        // reads also see the new id.
        if (BlackBox.curBackID == "NewWorld")
            BlackBox.curBackID = "Catcher3D";
        for (int m = 0; m < num_bg; m++)
        {
            if (BGs[m].GetComponent<BG_Starter>().bgname == BlackBox.curBackID)
            {
                getbg = true;
                _BG = (GameObject)GameObject.Instantiate(BGs[m], BGConnector.position, Quaternion.identity);
                _BG.transform.parent = BGConnector;
            }
        }
        if (!getbg)
        {
            _BG = (GameObject)GameObject.Instantiate(BGs[0], BGConnector.position, Quaternion.identity);
            _BG.transform.parent = BGConnector;
        }
    }

    /// <summary>
    /// Order matters here: ItemSetting must set the box permission flags before CheckWasItTopView
    /// and SetGuideArrowDisplay read them, and the normal camera pose must be captured before
    /// CheckWasItTopView can snap to top view.
    /// </summary>
    public virtual void Start()
    {
        // Hides the close button by setting its material alpha to zero.
        Color bgcolor = iosclosebutton.renderer.material.color;
        bgcolor.a = 0;
        iosclosebutton.renderer.material.color = bgcolor;
        // Starts an empty list of completed mission names for this session; CheckMissioninGame
        // appends to it.
        BlackBox.DoneMissionNames = new UnityScript.Lang.Array(0);
        OrderList_PopGroup.SetActive(false);
        // When all missions are done, no list is built and its open button is hidden, so numofgen
        // stays 0.
        if (BlackBox.AllMissionisDone)
            OpenOrderListButtonObj.SetActive(false);
        else
        {
            // A current mission that is already cleared gets its blocks built as complete and
            // turns off counting in CheckMissioninGame.
            if (BlackBox.curtClearedMissionNum == BlackBox.curtMissionNum)
                RecentMissionisDone = true;
            else
                RecentMissionisDone = false;
            MakeOrderList(RecentMissionisDone);
        }
        Debug.Log("RecentMissionisDone" + RecentMissionisDone);
        BlackBox.justclickpos = Vector3.zero;
        hookisgrap = false;
        FallParticleSwitch(false);
        exitpopup.group.SetActiveRecursively(false);
        GameStarted = false;
        ItemSetting();
        yrotationtarget = 0;
        localoripos = localcamera.position;
        targetlocalpos = localoripos;
        orilocalcamtopadj = localcamera.localEulerAngles.x;
        localcamtopadj_target = orilocalcamtopadj;
        CheckWasItTopView();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Screen.SetResolution(Screen.width, Screen.height, true);
        Screen.fullScreen = !Screen.fullScreen;
        pickingani["pickani"].wrapMode = WrapMode.Once;
        if (BlackBox.BombisOn)
            numofbomb = BlackBox.NumofBomb;
        else
            numofbomb = 0;
        numofbombtext.text = string.Empty + numofbomb;
        numofbombtextoripos = numofbombtext.transform.position;
        // With jogshuttle_enable false, the wheel's renderer and collider are off, so it can
        // neither be seen nor hit by the raycast.
        if (jogshuttle_enable)
        {
            JogShuttle.GetComponentInChildren<Renderer>().renderer.enabled = true;
            JogShuttle.collider.enabled = true;
        }
        else
        {
            JogShuttle.GetComponentInChildren<Renderer>().renderer.enabled = false;
            JogShuttle.collider.enabled = false;
        }
        // Uses the rewind smoothing first because step 0 starts by rewinding the hook.
        hookmovesmooth = orirewindspeed;
        // The hole cover collider stays on until the first joystick touch starts the game.
        holecover.collider.enabled = true;
        // Layers 8 and 9 do not collide until a pick press allows it; HookreleaseFix and step 5
        // turn the collisions off again.
        Physics.IgnoreLayerCollision(8, 9, true);
        // Starts the shared box frame fully opaque; UpFrameDimmer fades it from here.
        Color colormat = boxframematerial.color;
        colormat.a = 1f;
        boxframematerial.color = colormat;
        // Step 0 makes the first FixedUpdate calls rewind the hook to its home corner.
        gamestep = 0;
        BlackBox.pausegame = false;
        pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
        joborirotation = JogShuttle.eulerAngles.z;
        // Scales the inspector speed down once per component; with the default of 1, each pixel of
        // joystick offset moves the target 0.0001 units per step.
        hookmovespeed /= 10000;
        firsttouchmousepos = Vector2.zero;
        firsttouchjoystickpos = Vector2.zero;
        // The hook target starts at world x and z of 0, the point the first rewind moves from.
        currenthookpos = Vector3.zero;
        bombbutton.renderer.material.mainTexture = bombbuttonRedNoPushed;
        ropeupperlinkoripos = ropeupperlink.position;
        gameaudio.volume = BlackBox.fxsoundvol;
        audio_source_UI.volume = gameaudio.volume;
        audio_source_fallpfx.volume = audio_source_UI.volume;
        // Hook audio starts silent; FxPlay raises it by 0.01 per call during step 0 until it
        // reaches the effects volume.
        audio_source_Hook.volume = 0f;
        BlackBox.bgsoundindex = 2;
        SetGuideArrowDisplay();
    }

    /// <summary>
    /// Click handler for the exit popup and order list buttons. It blocks Escape and further
    /// clicks, plays the click sound, and enlarges the button's x and z scale by clicksize for the
    /// clip's length. It then restores the scale and acts on the button.
    /// </summary>
    public virtual IEnumerator ButtonHit(Transform buttonname, AudioClip clicksound, float clicksize)
    {
        BlackBox.escisready = false;
        buttonisready = false;
        gameaudio.clip = clicksound;
        gameaudio.Play();
        buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x + clicksize, 1, buttonname.transform.localScale.z + clicksize);
        yield return new WaitForSeconds(clicksound.length);
		
        buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x - clicksize, 1, buttonname.transform.localScale.z - clicksize);
        buttonisready = true;
        // exitpopup.obutton saves the view state through BeforeEndGame and loads the main menu;
        // exitpopup.xbutton closes the popup and unpauses; the order list buttons swap the list
        // with its open button.
        if (buttonname == exitpopup.obutton)
        {
            BeforeEndGame();
            Application.LoadLevel("2_MainMenu");
        }
        else
            if (buttonname == exitpopup.xbutton)
            {
                exitpopup.group.SetActiveRecursively(false);
                BlackBox.pausegame = false;
            }
            else
                if (buttonname == OpenOrderListButton)
                {
                    OrderList_PopGroup.SetActive(true);
                    OpenOrderListButtonObj.SetActive(false);
                }
                else
                    if (buttonname == CloseOrderListButton)
                    {
                        OrderList_PopGroup.SetActive(false);
                        OpenOrderListButtonObj.SetActive(true);
                    }
    }

    /// <summary>
    /// Runs every physics step: popup and Escape handling first, then, when not paused, the order
    /// list buttons, the gamestep blocks, camera handling and hook movement. The gamestep checks
    /// are separate ifs in rising order, so a block that raises gamestep lets that step's block run
    /// in the same call.
    /// </summary>
    public virtual void FixedUpdate()
    {
        // pausesound makes the audio pause and resume happen once per popup open and close, rather
        // than on every step.
        if (exitpopup.group.active)
        {
            if (!BlackBox.pausesound)
            {
                BlackBox.pausesound = true;
                GameAudioPauseSwitch(true);
            }
            // Escape while the popup is open acts as its cancel button.
            if (Input.GetKey(KeyCode.Escape) && buttonisready && BlackBox.escisready)
                StartCoroutine_Auto(ButtonHit(exitpopup.xbutton, cancel_fx, 0.02f));
        }
        else
        {
            if (BlackBox.pausesound)
            {
                BlackBox.pausesound = false;
                GameAudioPauseSwitch(false);
            }
            // Escape opens the popup and pauses play, except after game over; escisready is
            // cleared so a held key does not reopen it.
            if (Input.GetKey(KeyCode.Escape) && buttonisready && !Score_Logic.gameover && BlackBox.escisready)
            {
                exitpopup.group.SetActiveRecursively(true);
                BlackBox.pausegame = true;
                BlackBox.escisready = false;
            }
        }
        ray = uicamera.ScreenPointToRay(Input.mousePosition);
        // While paused, the UI ray can press only the popup's buttons.
        if (BlackBox.pausegame)
        {
            if (Physics.Raycast(ray, out hit, 7) && exitpopup.group.active)
            {
                if (hit.transform.position == exitpopup.obutton.position && Input.GetMouseButton(0) && buttonisready)
                    StartCoroutine_Auto(ButtonHit(exitpopup.obutton, fx_select, 0.02f));
                if (hit.transform.position == exitpopup.xbutton.position && Input.GetMouseButton(0) && buttonisready)
                    StartCoroutine_Auto(ButtonHit(exitpopup.xbutton, cancel_fx, 0.02f));
            }
        }
        else
        {
            if (Physics.Raycast(ray, out hit, 7))
                if (!OrderList_PopGroup.active)
                {
                    if (hit.transform.position == OpenOrderListButton.position && Input.GetMouseButton(0) && buttonisready)
                        StartCoroutine_Auto(ButtonHit(OpenOrderListButton, fx_select, 0.02f));
                }
                else
                    if (hit.transform.position == CloseOrderListButton.position && Input.GetMouseButton(0) && buttonisready)
                        StartCoroutine_Auto(ButtonHit(CloseOrderListButton, cancel_fx, 0f));
            // Started on every step while in step 0; RewindHook moves the hook one increment per
            // call and runs its arrival once.
            if (gamestep == 0)
                StartCoroutine_Auto(RewindHook());
            // With time left and autostop on, a holding hook is rewound, while an empty one
            // returns straight to step 2 as the claw reopens; without autostop, step 1 rewinds.
            // After time over, an empty hook also starts dolldropcheckagain, which ends the game
            // 0.8 s later if still nothing is held.
            if (gamestep == 1)
                if (!Score_Logic.timeover)
                    if (autostop_enable)
                        if (hookisholding)
                            StartCoroutine_Auto(RewindHook());
                        else
                        {
                            audio_source_Hook.Stop();
                            pickbuttonison = false;
                            joyxmove = 0;
                            joyymove = 0;
                            pickingani["pickani"].speed = -1f;
                            pickingani.Play("pickani");
                            hookisgrap = false;
                            hookcollided = false;
                            gamestep = 2;
                        }
                    else
                        StartCoroutine_Auto(RewindHook());
                else
                    if (hookisholding)
                        StartCoroutine_Auto(RewindHook());
                    else
                    {
                        StartCoroutine_Auto(RewindHook());
                        StartCoroutine_Auto(dolldropcheckagain());
                    }
            if (gamestep == 2)
            {
                // Time over during control turns the controls red and raises the hook (step 4),
                // which leads through step 1 to the end; rewindisdone is cleared so the next
                // rewind can arrive again.
                if (Score_Logic.timeover)
                {
                    pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
                    bombbutton.renderer.material.mainTexture = bombbuttonRedNoPushed;
                    joystickbaseUI.mainTexture = joystickbaseredtexture;
                    joystickistouching = false;
                    rewindisdone = false;
                    gamestep = 4;
                }
                joystickray = joystickcamera.ScreenPointToRay(Input.mousePosition);
                // Controls stay red until the generator finishes or the player has already
                // started.
                if (!Generator.genisdone && !GameStarted)
                {
                    pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
                }
                else
                {
                    MoveJoyStick();
                    MoveJogShuttle();
                    // A joystick touch begins only when neither the joystick nor the jog shuttle
                    // is already held; the first such touch starts the game and removes the hole
                    // cover.
                    if (Physics.Raycast(joystickray, out joystickhit, 5) && joystickhit.transform.position == joystickhandle.position && Input.GetMouseButton(0) && !jogistouching && !joystickistouching)
                    {
                        firsttouchjoystickpos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                        if (!Score_Logic.gamestart)
                        {
                            GameStarted = true;
                            holecover.collider.enabled = false;
                            Score_Logic.gamestart = true;
                        }
                        // While the joystick is held, the hook follows it with current_joyspeed
                        // smoothing instead of the rewind smoothing.
                        hookmovesmooth = current_joyspeed;
                        joystickistouching = true;
                    }
                    // The pick, bomb and jog shuttle controls respond only while the joystick is
                    // not held.
                    if (!joystickistouching)
                    {
                        // A pick press rearms the rewind and drop state, runs the combo check,
                        // lets layers 8 and 9 collide, and moves to step 3, whose block runs in
                        // this same call.
                        if (Physics.Raycast(ray, out hit, 7) && hit.transform.position == pickbutton.position && Input.GetMouseButton(0) && !jogistouching)
                        {
                            rewindisdone = false;
                            abouttodrop = false;
                            pickbutton.renderer.material.mainTexture = pickbuttonGreenPushed;
                            pickbuttonison = true;
                            hookisgrap = false;
                            if (prevscore != Score_Logic.showdpscore)
                                prevscore = (int)Score_Logic.showdpscore;
                            else
                                importscore.ComboChecker(false);
                            if (Physics.GetIgnoreLayerCollision(8, 9))
                                Physics.IgnoreLayerCollision(8, 9, false);
                            hookcollided = false;
                            hookisgrap = false;
                            gamestep = 3;
                        }
                        else
                            pickbutton.renderer.material.mainTexture = pickbuttonGreenNoPushed;
                        // A bomb press needs BombisReady and a non-zero count; it clears
                        // BombisReady, drops the count text by 0.06, and, while countstopperon is
                        // false, spawns one bomb 2 units below the hook link.
                        if (Physics.Raycast(ray, out hit, 7) && hit.transform.position == bombbutton.position && Input.GetMouseButton(0) && !jogistouching && BlackBox.BombisReady && numofbomb != 0)
                        {
                            BlackBox.BombisReady = false;
                            float _num_y = numofbombtextoripos.y - 0.06f;
                            Vector3 _num_pos = numofbombtext.transform.position;
                            _num_pos.y = _num_y;
                            numofbombtext.transform.position = _num_pos;
                            if (numofbomb > 0)
                            {
                                bombbutton.renderer.material.mainTexture = bombbuttonGreenPushed;
                                if (!countstopperon)
                                {
                                    numofbomb--;
                                    Vector3 bombstart = new Vector3(hookupperlink.position.x, hookupperlink.position.y - 2, hookupperlink.position.z);
                                    GameObject newbomb = (GameObject)GameObject.Instantiate(BombItem, bombstart, hookupperlink.rotation);
                                    numofbombtext.text = string.Empty + numofbomb;
                                    countstopperon = true;
                                }
                            }
                            else
                                bombbutton.renderer.material.mainTexture = bombbuttonRedPushed;
                        }
                        else
                        {
                            // On release, one-bomb-per-press is rearmed; the button shows green
                            // only when bombs remain, no pick is in progress and BombisReady is
                            // set, and the count text goes back to its resting position.
                            if (countstopperon)
                                countstopperon = false;
                            if (numofbomb > 0 && !pickbuttonison && BlackBox.BombisReady)
                                bombbutton.renderer.material.mainTexture = bombbuttonGreenNoPushed;
                            else
                                bombbutton.renderer.material.mainTexture = bombbuttonRedNoPushed;
                            if (numofbombtext.transform.position.y != numofbombtextoripos.y)
                            {
                                float _num_y = numofbombtextoripos.y;
                                Vector3 _num_pos = numofbombtext.transform.position;
                                _num_pos.y = _num_y;
                                numofbombtext.transform.position = _num_pos;
                            }
                        }
                        // A press on the jog shuttle records its start point; MoveJogShuttle
                        // handles the drag from the next call.
                        if (Physics.Raycast(ray, out hit, 7) && hit.transform.position == JogShuttle.position && Input.GetMouseButton(0) && !jogistouching)
                        {
                            firsttouchjogpos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                            jogistouching = true;
                        }
                    }
                    else
                    {
                        pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
                        bombbutton.renderer.material.mainTexture = bombbuttonRedNoPushed;
                    }
                }
            }
            if (gamestep == 3)
            {
                if (Physics.Raycast(ray, out hit, 7))
                {
                    // Keeps the pick button red unless it is still being pressed.
                    if (!(hit.transform.position == pickbutton.position && Input.GetMouseButton(0) && !joystickistouching))
                        pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
                }
                // Lowers the rope link 0.05 per step until it is hookloweringdis below its start
                // or the hook collides; with 3, that takes about 60 steps.
                if (ropeupperlink.position.y > ropeupperlinkoripos.y - hookloweringdis && !hookcollided && !hookisgrap)
                {
                    FxPlay(audio_source_Hook, fx_craindown, 1f, true);
                    float _hook_y = ropeupperlink.position.y - 0.05f;
                    Vector3 _hook_pos = ropeupperlink.position;
                    _hook_pos.y = _hook_y;
                    ropeupperlink.position = _hook_pos;
                }
                else
                    if (!hookisgrap)
                    {
                        // On the first step after lowering ends, the grab animation starts at
                        // speed 1.5 and the grab is marked as begun.
                        audio_source_Hook.Stop();
                        pickingani["pickani"].speed = 1.5f;
                        pickingani.Play("pickani");
                        hookisgrap = true;
                    }
                    else
                    {
                        // While the animation plays, the grab sound loops; on every step where it
                        // is not playing, the animation is held at time 0.91 and a WaitForGrab is
                        // started, each of which sets step 4 and hookisholding after 0.5 s.
                        FxPlay(audio_source_Hook, fx_craingrab, 1f, true);
                        if (!pickingani.IsPlaying("pickani"))
                        {
                            audio_source_Hook.Stop();
                            pickingani["pickani"].speed = 0f;
                            pickingani["pickani"].time = 0.91f;
                            StartCoroutine_Auto(WaitForGrab());
                        }
                    }
            }
            if (gamestep == 4)
            {
                pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
                // Raises the rope link 0.03 per step back to its start height, about 100 steps
                // from 3 units down, then hands over to step 1.
                if (!(ropeupperlink.position.y >= ropeupperlinkoripos.y))
                {
                    float _hook_y = ropeupperlink.position.y + 0.03f;
                    Vector3 _hook_pos = ropeupperlink.position;
                    _hook_pos.y = _hook_y;
                    ropeupperlink.position = _hook_pos;
                    FxPlay(audio_source_Hook, fx_crainup, 1f, true);
                }
                else
                {
                    audio_source_Hook.Stop();
                    gamestep = 1;
                }
            }
            if (gamestep == 5)
            {
                // The game is over at once unless a drop, a held item or a score display is still
                // pending; in that case each step starts a NullActiveDetector that clears
                // abouttodrop 3 s later so a later check can end the game.
                if (audio_source_Hook.isPlaying)
                    audio_source_Hook.Stop();
                Physics.IgnoreLayerCollision(8, 9, true);
                if (!abouttodrop && !hookisholding && !Score_Logic.multicheckerOn && !Score_Logic.pickscoreaddanishow)
                    Score_Logic.gameover = true;
                else
                    StartCoroutine_Auto(NullActiveDetector());
            }
            // Camera dragging and the frame fade run only while neither the joystick nor the jog
            // shuttle is held.
            if (!joystickistouching && !jogistouching)
            {

                UpFrameDimmer();
                ScreenDragDetect();
                // Four turns one way reach ±360, which is reset to 0, the same heading.
                if (targetangle < -270 || !(targetangle <= 270))
                    targetangle = 0;
            }
            // Eases the camera toward the committed heading and, if top view is allowed, toward
            // the top-view or normal tilt and position.
            if (!Score_Logic.gameover)
            {
                if (mainctrl_boxrotate_enable)
                {
                    float _camera_ry = Mathf.SmoothDampAngle(camergroup.eulerAngles.y, targetangle, ref rotationvelocity, rotationsmooth);
                    Vector3 _camera_rot = camergroup.eulerAngles;
                    _camera_rot.y = _camera_ry;
                    camergroup.eulerAngles = _camera_rot;
                }
                if (maincrtl_boxtopview_enable)
                {
                    float _camera_rx = Mathf.SmoothDampAngle(camergroup.eulerAngles.x, yrotationtarget, ref rotationvelocity2, rotationsmooth);
                    Vector3 _camera_rot = camergroup.eulerAngles;
                    _camera_rot.x = _camera_rx;
                    camergroup.eulerAngles = _camera_rot;
                    float _local_rx = Mathf.SmoothDampAngle(localcamera.localEulerAngles.x, localcamtopadj_target, ref rotationvelocity3, rotationsmooth);
                    Vector3 _local_rot = localcamera.localEulerAngles;
                    _local_rot.x = _local_rx;
                    localcamera.localEulerAngles = _local_rot;
                    localcamera.localPosition = Vector3.SmoothDamp(localcamera.localPosition, targetlocalpos, ref rotationvelocity4, rotationsmooth);
                }
            }

            BoxRotateGuideArrowDimmer();
            MoveHookBase();
            JoyStickBaseLineColorChanger();
        }
        // Buttons are rearmed once the mouse is up and the UI click sound has finished.
        if (!Input.GetMouseButton(0) && !buttonisready && !audio_source_UI.isPlaying)
            buttonisready = true;
        FallingParticle();
    }

    /// <summary>
    /// Plays the UI source at the current effects volume if it is not already playing.
    /// </summary>
    public virtual void TestFxDely()
    {
        if (!audio_source_UI.isPlaying)
        {
            audio_source_UI.volume = BlackBox.fxsoundvol;
            audio_source_UI.Play();
        }
    }

    /// <summary>
    /// Enlarges the button, plays clipname on the UI source and blocks buttons; after the clip's
    /// length it restores the scale and volume, and the end of FixedUpdate rearms buttonisready
    /// once the mouse is up.
    /// </summary>
    public virtual IEnumerator ButtonDeley(Transform buttonname, AudioClip clipname, float enlargesize)
    {
        buttonorisize = buttonname.localScale;
        buttonname.localScale = new Vector3(buttonorisize.x + enlargesize, 1f, buttonorisize.z + enlargesize);
        audio_source_UI.clip = clipname;
        audio_source_UI.Play();
        buttonisready = false;
        yield return new WaitForSeconds(clipname.length);
		
        buttonname.localScale = buttonorisize;
        audio_source_UI.volume = BlackBox.fxsoundvol;
    }

    /// <summary>
    /// The joystick base shows green only in step 2, and only once the generator is done or the
    /// game has started; every other case shows red.
    /// </summary>
    public virtual void JoyStickBaseLineColorChanger()
    {
        if (gamestep == 2)
            if (Generator.genisdone)
                joystickbaseUI.mainTexture = joystickbasegreentexture;
            else
                if (GameStarted)
                    joystickbaseUI.mainTexture = joystickbasegreentexture;
                else
                    joystickbaseUI.mainTexture = joystickbaseredtexture;
        else
            joystickbaseUI.mainTexture = joystickbaseredtexture;
    }

    /// <summary>
    /// Adds the joystick offsets to the hook target, clamps the target to ±hookmovelimit, and eases
    /// the hook link toward it on x and z while keeping its height.
    /// </summary>
    public virtual void MoveHookBase()
    {
        // In steps 0 and 1, RewindHook's values move the target along world axes directly.
        if (gamestep == 0 || gamestep == 1)
        {
            currenthookpos.z = currenthookpos.z + joyymove * hookmovespeed;
            currenthookpos.x = currenthookpos.x + joyxmove * hookmovespeed;
        }
        else
        {
            // In other steps, input is rotated by camera side: side 0 maps x,y to x,z; side 1 maps
            // y to -x and x to z; side 2 negates both; side 3 maps y to x and x to -z.
            if (boxlookdir == 0)
            {
                currenthookpos.z = currenthookpos.z + joyymove * hookmovespeed;
                currenthookpos.x = currenthookpos.x + joyxmove * hookmovespeed;
            }
            else
                if (boxlookdir == 1)
                {
                    currenthookpos.x = currenthookpos.x - joyymove * hookmovespeed;
                    currenthookpos.z = currenthookpos.z + joyxmove * hookmovespeed;
                }
                else
                    if (boxlookdir == 2)
                    {
                        currenthookpos.z = currenthookpos.z - joyymove * hookmovespeed;
                        currenthookpos.x = currenthookpos.x - joyxmove * hookmovespeed;
                    }
                    else
                        if (boxlookdir == 3)
                        {
                            currenthookpos.x = currenthookpos.x + joyymove * hookmovespeed;
                            currenthookpos.z = currenthookpos.z - joyxmove * hookmovespeed;
                        }
        }
        // With the default speed, a target z of 1.549 plus a full push of 0.01 gives 1.559, which
        // is clamped to 1.55.
        if (!(currenthookpos.z <= hookmovelimit))
            currenthookpos.z = hookmovelimit;
        else
            if (!(currenthookpos.z >= hookmovelimit * -1))
                currenthookpos.z = hookmovelimit * -1;
        if (!(currenthookpos.x <= hookmovelimit))
            currenthookpos.x = hookmovelimit;
        else
            if (!(currenthookpos.x >= hookmovelimit * -1))
                currenthookpos.x = hookmovelimit * -1;
        hooktargetpos = new Vector3(currenthookpos.x, hookupperlink.position.y, currenthookpos.z);
        hookupperlink.position = Vector3.SmoothDamp(hookupperlink.position, hooktargetpos, ref hookmovevelosity, hookmovesmooth);
    }

    public virtual void MoveJoyStick()
    {
        // While held, the offset from the touch point is clamped to ±100 pixels and the handle
        // tilts by offset/2.5 degrees, up to 40; dragging 60 right and 150 up gives offsets of 60
        // and 100, a z tilt of -24 and an x tilt of 40.
        if (joystickistouching && Input.GetMouseButton(0))
        {
            // audio_source_Hook must already have a clip, since its readiness is checked before
            // the crane loop starts at pitch 0.4.
            if (!audio_source_Hook.isPlaying && audio_source_Hook.clip.isReadyToPlay)
                FxPlay(audio_source_Hook, fx_crainloop, 0.4f, true);
            joyxmove = Input.mousePosition.x - firsttouchjoystickpos.x;
            joyymove = Input.mousePosition.y - firsttouchjoystickpos.y;
            if (!(joyxmove <= 100))
                joyxmove = 100;
            if (!(joyxmove >= -100))
                joyxmove = -100;
            if (!(joyymove <= 100))
                joyymove = 100;
            if (!(joyymove >= -100))
                joyymove = -100;
            float tiltz = joyxmove * -1 / 2.5f;
            Vector3 handlerotz = joystickhandle.eulerAngles;
            handlerotz.z = tiltz;
            joystickhandle.eulerAngles = handlerotz;
            float tiltx = joyymove / 2.5f;
            Vector3 handlerotx = joystickhandle.eulerAngles;
            handlerotx.x = tiltx;
            joystickhandle.eulerAngles = handlerotx;
        }
        else
        {
            // On release, the hook sound stops, the offsets and handle tilt return to zero, and
            // the touch ends; this runs on every step-2 call without a touch.
            audio_source_Hook.Stop();
            joyxmove = 0;
            joyymove = 0;
            Vector3 handlerotz = joystickhandle.eulerAngles;
            handlerotz.z = 0;
            joystickhandle.eulerAngles = handlerotz;
            Vector3 handlerotx = joystickhandle.eulerAngles;
            handlerotx.x = 0;
            joystickhandle.eulerAngles = handlerotx;
            firsttouchjoystickpos = Vector2.zero;
            joystickistouching = false;
        }
    }

    public virtual void MoveJogShuttle()
    {
        float wheelarc = 40f;
        // While held, the vertical drag from the touch point is clamped to ±40 pixels and shown as
        // a wheel angle equal to minus the drag; hookrotatepoint turns by drag/10*0.01 on every
        // step, so a full 40-pixel drag turns it 0.04 per step.
        if (jogistouching && Input.GetMouseButton(0))
        {
            float jogymove = Input.mousePosition.y - firsttouchjogpos.y;
            if (!(jogymove <= wheelarc))
                jogymove = wheelarc;
            if (!(jogymove >= wheelarc * -1))
                jogymove = wheelarc * -1;
            float wheelz = jogymove * -1;
            Vector3 jogrot = JogShuttle.eulerAngles;
            jogrot.z = wheelz;
            JogShuttle.eulerAngles = jogrot;
            rotationforce = jogymove / 10 * 0.01f;
            hookrotatepoint.transform.RotateAroundLocal(Vector3.up, rotationforce);
            // The pick and bomb buttons show red while the wheel is held.
            pickbutton.renderer.material.mainTexture = pickbuttonRedNoPushed;
            bombbutton.renderer.material.mainTexture = bombbuttonRedNoPushed;
        }
        else
        {
            // On release, the wheel returns to its rest angle.
            Vector3 jogrot = JogShuttle.eulerAngles;
            jogrot.z = joborirotation;
            JogShuttle.eulerAngles = jogrot;
            jogistouching = false;
        }
    }

    /// <summary>
    /// Moves the hook toward its home corner at -hookmovelimit on x and z, one increment per call,
    /// x first and then z, lowering the joystick value by 2 each time so the speed ramps up.
    /// Starting from x 0 at default speed, the nth call moves 0.0002*n, so 124 calls cover 1.55:
    /// 0.0001*124*125 = 1.55.
    /// </summary>
    public virtual IEnumerator RewindHook()
    {
        // Restores the rewind smoothing if a joystick touch changed it.
        if (orirewindspeed != current_joyspeed)
            hookmovesmooth = orirewindspeed;
        // Clamping in MoveHookBase sets x exactly to -hookmovelimit, so this test ends once the
        // corner is reached.
        if (!(currenthookpos.x <= hookmovelimit * -1))
        {
            rewindisdone = false;
            joyxmove = joyxmove - 2;
            FxPlay(audio_source_Hook, fx_crainloop, 0.4f, true);
        }
        else
            if (!(currenthookpos.z <= hookmovelimit * -1))
            {
                rewindisdone = false;
                // Once x is home, its push stops and z is ramped instead.
                joyxmove = 0;
                joyymove = joyymove - 2;
                FxPlay(audio_source_Hook, fx_crainloop, 0.4f, true);
            }
            else
            {
                // Only the first call to find the hook home runs the arrival; the calls started
                // while it waits stop here.
                if (rewindisdone)
                    yield break;
                rewindisdone = true;
                audio_source_Hook.Stop();
                joyxmove = 0;
                joyymove = 0;
                // HookreleaseFix stops layers 8 and 9 from colliding after 0.5 s, while the claw
                // reopens after the same wait.
                StartCoroutine_Auto(HookreleaseFix());
                yield return new WaitForSeconds(0.5f);
                pickingani["pickani"].speed = -1f;
                pickingani.Play("pickani");
                hookisgrap = false;
                hookcollided = false;
                // Time over saves the view and ends play in step 5; autostop goes to step 1;
                // otherwise control returns with step 2.
                if (Score_Logic.timeover)
                {
                    BeforeEndGame();
                    gamestep = 5;
                }
                else if (autostop_enable)
					gamestep = 1;
                else
                {
                    pickbuttonison = false;
                    gamestep = 2;
                }
            }
    }

    /// <summary>
    /// Fades the box frame out in top view and back in otherwise; the inside material copies the
    /// outer alpha so both fade together.
    /// </summary>
    public virtual void UpFrameDimmer()
    {
        if (yrotationtarget != 0)
            targetboxframealpha = 0;
        else
            targetboxframealpha = 1f;
        float _res = Mathf.SmoothDamp(boxframematerial.color.a, targetboxframealpha, ref boxframealphavel, colordimspeed);
        Color tempcolor = boxframematerial.color;
        tempcolor.a = _res;
        boxframematerial.color = tempcolor;
        float _resin = boxframematerial.color.a;
        Color tempcolorin = boxframematerialinside.color;
        tempcolorin.a = _resin;
        boxframematerialinside.color = tempcolorin;
    }

    /// <summary>
    /// Turns screen drags into camera moves. A press above the bottom quarter of the screen (above
    /// 270 px on a 1080-pixel screen) while rotation is ready starts or continues a drag. The
    /// horizontal offset previews the turn at one degree per pixel, and a vertical offset beyond
    /// 150 pixels switches between top and normal view. Anything else runs the release path, which
    /// may commit a 90-degree turn.
    /// </summary>
    public virtual void ScreenDragDetect()
    {
        if (Input.GetMouseButton(0))
        {
            if (!(Input.mousePosition.y <= Screen.height * 0.25f) && camerarotationready)
            {
                if (firsttouchmousepos == Vector2.zero)
                {
                    firsttouchmousepos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
                    set_x_angle = true;
                }
                if (mainctrl_boxrotate_enable)
                    xtouchmovement = Input.mousePosition.x - firsttouchmousepos.x;
                // Dragging down makes ytouchmovement positive: more than 150 pixels down enters
                // top view and more than 150 up leaves it, and either locks the drag until
                // release.
                if (maincrtl_boxtopview_enable)
                    ytouchmovement = (Input.mousePosition.y - firsttouchmousepos.y) * -1;
                float _camera_ry = Mathf.SmoothDampAngle(camergroup.eulerAngles.y, xtouchmovement + targetangle, ref rotationvelocity, rotationsmooth);
                Vector3 _camera_rot = camergroup.eulerAngles;
                _camera_rot.y = _camera_ry;
                camergroup.eulerAngles = _camera_rot;
                if (!(ytouchmovement <= 150))
                {
                    currenttopviewpos = true;
                    yrotationtarget = updowncameralimit;
                    localcamtopadj_target = localcamtopadj;
                    targetlocalpos = localposadj;
                    camerarotationready = false;
                }
                else
                    if (!(ytouchmovement >= -150))
                    {
                        currenttopviewpos = false;
                        localcamtopadj_target = orilocalcamtopadj;
                        targetlocalpos = localoripos;
                        yrotationtarget = 0;
                        camerarotationready = false;
                    }
                // Past 45 pixels sideways, the drag locks; the next call, with the mouse still
                // pressed, takes the release path and commits the turn, so a 46-pixel drag turns
                // the view before the finger lifts.
                if (xtouchmovement > 45 || !(xtouchmovement >= -45))
                    camerarotationready = false;
                if (currenttopviewpos)
                {
                    downviewguide.SetActive(false);
                    upviewguide.SetActive(true);
                }
                else
                {
                    downviewguide.SetActive(true);
                    upviewguide.SetActive(false);
                }
                // Returns so the release logic below does not run during an active drag.
                return;
            }
        }
        rotguidearrowfadeout = true;
        // One turn per drag: more than 30 pixels right adds 90 and steps boxlookdir down, with 0
        // wrapping to 3; more than 30 left subtracts 90 and steps it up, with 3 wrapping to 0.
        if (set_x_angle)
            if (!(xtouchmovement <= ro_sensitive))
            {
                boxlookdir--;
                if (boxlookdir < 0)
                    boxlookdir = 3;
                targetangle = targetangle + 90;
                set_x_angle = false;
            }
            else
                if (!(xtouchmovement >= ro_sensitive * -1))
                {
                    boxlookdir++;
                    if (boxlookdir > 3)
                        boxlookdir = 0;
                    targetangle = targetangle - 90;
                    set_x_angle = false;
                }
        firsttouchmousepos = Vector2.zero;
        // Drags are rearmed only after release, and only once the heading's turning speed is below
        // 50 either way.
        if (!(rotationvelocity >= 50) && !(rotationvelocity <= -50) && !Input.GetMouseButton(0))
            camerarotationready = true;
    }

    /// <summary>
    /// Half a second after the grab animation ends, starts raising (step 4) and marks the hook as
    /// holding.
    /// </summary>
    public virtual IEnumerator WaitForGrab()
    {
        yield return new WaitForSeconds(0.5f);
        gamestep = 4;
        hookisholding = true;
    }

    public virtual IEnumerator HookreleaseFix()
    {
        yield return new WaitForSeconds(0.5f);
        Physics.IgnoreLayerCollision(8, 9, true);
    }

    /// <summary>
    /// Clears abouttodrop after 3 s so step 5 can end the game if nothing else is pending.
    /// </summary>
    public virtual IEnumerator NullActiveDetector()
    {
        yield return new WaitForSeconds(3f);
        abouttodrop = false;
    }

    /// <summary>
    /// Shows both guide arrows fully opaque and picks lock or unlock textures from the box
    /// permissions; the up guide shows only when top view is allowed and active, otherwise the down
    /// guide shows.
    /// </summary>
    public virtual void SetGuideArrowDisplay()
    {
        Color colormat1 = boxrotateguidemat.color;
        colormat1.a = 1f;
        boxrotateguidemat.color = colormat1;
        Color colormat2 = boxtoprotateguidemat.color;
        colormat2.a = 1f;
        boxtoprotateguidemat.color = colormat2;
        if (mainctrl_boxrotate_enable)
            boxrotateguidemat.mainTexture = boxrotateguide_unlocktexture;
        else
            boxrotateguidemat.mainTexture = boxrotateguide_locktexture;
        if (maincrtl_boxtopview_enable)
            if (currenttopviewpos)
            {
                boxtoprotateguidemat.mainTexture = boxupdownrotateguide_unlocktexture;
                downviewguide.SetActive(false);
                upviewguide.SetActive(true);
            }
            else
            {
                boxtoprotateguidemat.mainTexture = boxupdownrotateguide_unlocktexture;
                downviewguide.SetActive(true);
                upviewguide.SetActive(false);
            }
        else
        {
            boxtoprotateguidemat.mainTexture = boxdownrotateguide_locktexture;
            downviewguide.SetActive(true);
            upviewguide.SetActive(false);
        }
    }

    /// <summary>
    /// After step 0, fades the rotate arrows toward 0 when rotguidearrowfadeout is set, with 0.5
    /// smoothing, or toward 1 with 0.05; the top arrow copies the alpha, and updates stop while the
    /// alpha is exactly 0.
    /// </summary>
    public virtual void BoxRotateGuideArrowDimmer()
    {
        if (gamestep != 0)
        {
            if (boxrotateguidemat.color.a != 0)
            {
                if (rotguidearrowfadeout)
                {
                    rot_arrow_alphatarget = 0;
                    guidearrowdimspeed = 0.5f;
                }
                else
                {
                    rot_arrow_alphatarget = 1;
                    guidearrowdimspeed = 0.05f;
                }
                float _resultalpha = Mathf.SmoothDamp(boxrotateguidemat.color.a, rot_arrow_alphatarget, ref guidearrowvelocity, guidearrowdimspeed);
                Color tempcolor = boxrotateguidemat.color;
                tempcolor.a = _resultalpha;
                boxrotateguidemat.color = tempcolor;
                float _resulttoparrow = boxrotateguidemat.color.a;
                Color tempcolor2 = boxtoprotateguidemat.color;
                tempcolor2.a = _resulttoparrow;
                boxtoprotateguidemat.color = tempcolor2;
            }
        }
    }

    /// <summary>
    /// Saves whether top view was on, in BlackBox.wastopview for this run and as 1 or 0 under
    /// 'Lo_curTopView' in PlayerPrefs, and clears pausesound before leaving.
    /// </summary>
    public virtual void BeforeEndGame()
    {
        int wastopview = 0;
        BlackBox.wastopview = currenttopviewpos;
        if (BlackBox.pausesound)
            BlackBox.pausesound = false;
        if (currenttopviewpos)
            wastopview = 1;
        else
            wastopview = 0;
        PlayerPrefs.SetInt("Lo_curTopView", wastopview);
    }

    /// <summary>
    /// When top view is allowed, restores the saved view; in top view, all targets are set and the
    /// camera snaps straight there rather than easing.
    /// </summary>
    public virtual void CheckWasItTopView()
    {
        if (maincrtl_boxtopview_enable)
        {
            currenttopviewpos = BlackBox.wastopview;
            if (currenttopviewpos)
            {
                yrotationtarget = updowncameralimit;
                localcamtopadj_target = localcamtopadj;
                targetlocalpos = localposadj;
                Vector3 _camera_rot = camergroup.eulerAngles;
                _camera_rot.x = yrotationtarget;
                camergroup.eulerAngles = _camera_rot;
                Vector3 _local_rot = localcamera.localEulerAngles;
                _local_rot.x = localcamtopadj_target;
                localcamera.localEulerAngles = _local_rot;
                localcamera.localPosition = targetlocalpos;
            }
        }
    }

    /// <summary>
    /// Sets clip, pitch and loop on the given source only when they differ, and starts it if idle
    /// with its clip ready. Whatever source is passed, it also manages the hook source's volume: in
    /// step 0 it rises by 0.01 per call from the 0 set in Start, so reaching 1 takes 100 calls; in
    /// other steps it snaps to the effects volume.
    /// </summary>
    public virtual void FxPlay(AudioSource fxaudiosource, AudioClip fxclipname, float fxpitch, bool fxloop)
    {
        if (gamestep == 0)
        {
            if (!(audio_source_Hook.volume >= BlackBox.fxsoundvol))
                audio_source_Hook.volume = audio_source_Hook.volume + 0.01f;
        }
        else
            if (audio_source_Hook.volume != BlackBox.fxsoundvol)
                audio_source_Hook.volume = BlackBox.fxsoundvol;
        if (fxclipname != fxaudiosource.clip)
            fxaudiosource.clip = fxclipname;
        if (fxpitch != fxaudiosource.pitch)
            fxaudiosource.pitch = fxpitch;
        if (fxloop != fxaudiosource.loop)
            fxaudiosource.loop = fxloop;
        if (!fxaudiosource.isPlaying && fxaudiosource.clip.isReadyToPlay)
            fxaudiosource.Play();
    }

    /// <summary>
    /// After the game starts, the falling effects and their sound run while a drop is pending and
    /// the holding hook's target is below -0.2 on both x and z, toward the home corner; otherwise
    /// they are switched off.
    /// </summary>
    public virtual void FallingParticle()
    {
        if (Score_Logic.gamestart)
            if (abouttodrop && !(hooktargetpos.x >= -0.2f) && !(hooktargetpos.z >= -0.2f) && hookisholding)
            {
                if (!Falling_PFX1.enableEmission)
                    FallParticleSwitch(true);
                if (!audio_source_fallpfx.isPlaying && audio_source_fallpfx.clip.isReadyToPlay)
                    audio_source_fallpfx.Play();
            }
            else
            {
                if (Falling_PFX1.enableEmission)
                    FallParticleSwitch(false);
                audio_source_fallpfx.Stop();
            }
    }

    /// <summary>
    /// Play is called on the first system only when turning on; all three systems have emission set
    /// to match.
    /// </summary>
    public virtual void FallParticleSwitch(bool sw)
    {
        if (sw)
            Falling_PFX1.Play();
        Falling_PFX1.enableEmission = sw;
        Falling_PFX2.enableEmission = sw;
        Falling_PFX3.enableEmission = sw;
    }

    /// <summary>
    /// Pauses the UI, hook and fall sources together, or calls Play on all three to resume.
    /// </summary>
    public virtual void GameAudioPauseSwitch(bool asw)
    {
        if (asw)
        {
            audio_source_UI.Pause();
            audio_source_Hook.Pause();
            audio_source_fallpfx.Pause();
        }
        else
        {
            audio_source_UI.Play();
            audio_source_Hook.Play();
            audio_source_fallpfx.Play();
        }
    }

    /// <summary>
    /// 0.8 s after an empty hook is found at time over, ends the game through step 5 if the hook
    /// still holds nothing.
    /// </summary>
    public virtual IEnumerator dolldropcheckagain()
    {
        yield return new WaitForSeconds(0.8f);
        if (!hookisholding)
        {
            audio_source_Hook.Stop();
            abouttodrop = false;
            gamestep = 5;
        }
    }
}
