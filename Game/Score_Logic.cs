/*
 * Runs the in-round score and timer display and the whole end-of-round flow of the game scene.
 * While playing, FixedUpdate takes pickup points from the static ch_in_point and adds special,
 * combo and multi bonuses. It then counts the on-screen score up toward showdpscore, while a
 * one-second InvokeRepeating drives the countdown. Once gameover is set, FixedUpdate steps
 * gameendstep through the score tally popup, name and country entry on an on-screen keyboard, and
 * a save stage that sends requests to BlackBox.targetUrl and writes PlayerPrefs. Every popup
 * button goes through ButtonHitDely, which animates the press and then acts on whichever transform
 * was hit. Scores are carried offset by BlackBox.scorescramble, and the offset is subtracted
 * before anything is displayed or saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component that owns both the running score HUD and the post-round popups. Most of its state is
/// either public static, so other scripts can read or set it, or lives in BlackBox statics.
/// Progress is persisted through PlayerPrefs keys beginning with Lo_ and Loc_.
/// </summary>
[Serializable]
public class Score_Logic : MonoBehaviour
{
    /// <summary>
    /// Displayed HUD score with the scramble offset removed. It is recomputed each time dp_score
    /// moves.
    /// </summary>
    private long finaldpscore;

    public Generator importgenerator;

    /// <summary>
    /// Seconds that TimeSetter adds when bonustimeison is set. A sand timer adds
    /// BlackBox.TimmerAddTime instead.
    /// </summary>
    private int bonustime = 15;

    /// <summary>
    /// Remaining round time in seconds. MainTimmer lowers it by one per tick and never takes it
    /// below zero. Sand timer and bonus requests raise it through TimeSetter.
    /// </summary>
    private int totaltimesec;

    /// <summary>
    /// Request flag for extra time. TimeSetter adds BlackBox.TimmerAddTime on the next timer tick
    /// and clears the flag, but leaves it untouched once timeover is true.
    /// </summary>
    [NonSerialized]
    public static bool sandtimmerisin = false;

    /// <summary>
    /// Request flag for the 15-second bonus. It is consumed and cleared by TimeSetter in the same
    /// way as sandtimmerisin.
    /// </summary>
    [NonSerialized]
    public static bool bonustimeison = false;

    private bool nameenter_esc_on;

    [NonSerialized]
    public static string ch_name;

    [NonSerialized]
    public static int numofPopText;

    public GameObject hooklistDB;

    public GameObject joylistDB;

    public GameObject boxlistDB;

    public GameObject bglistDB;

    /// <summary>
    /// If this is true when a pickup is processed, AddPickScoreAni plays the collection sound and
    /// "Collection!" pop text once and then clears it.
    /// </summary>
    [NonSerialized]
    public static bool newdollfound;

    /// <summary>
    /// Four counts of level-unlocked items (hooks, joys, the bomb/time pair, backgrounds), taken in
    /// Start. After a level-up they are compared against a recount to detect newly unlocked items.
    /// </summary>
    private UnityScript.Lang.Array itemavanum_atstart;

    /// <summary>
    /// Set by CheckAVAItemNUMatEND. Once it is true, LvlUpPopAction keeps the item unlock popup
    /// shown.
    /// </summary>
    private bool newItemFound = false;

    /// <summary>
    /// Marks the pickup being processed as special. SpecChecker scales that pickup to 100 times its
    /// points and clears the flag.
    /// </summary>
    [NonSerialized]
    public static bool its_Sp;

    /// <summary>
    /// Total added to showdpscore by one pickup: base points plus the current combo step bonus plus
    /// any special extra.
    /// </summary>
    private int eachaddscore;

    public Multi_Lang_Set importlang;

    public BlackBox importblackbox;

    public StartLoader importloader;

    public Main_Ctrl importmain;

    /// <summary>
    /// Request for the world-rank update. It is kept as a field so SaveProcess can yield on it and
    /// then read its text or error.
    /// </summary>
    public WWW get_rank_up_result;

    /// <summary>
    /// Request reporting a level-up. It is read in the same way as get_rank_up_result.
    /// </summary>
    public WWW send_levelup_info;

    /// <summary>
    /// Outcome of the most recent request in SaveProcess. When true, the message popup stays open
    /// with X and retry buttons instead of the scene being left. The level-up request runs after
    /// the rank request and overwrites it.
    /// </summary>
    private bool checkanyerror = false;

    /// <summary>
    /// Lets the level-up sound play once per showing of that popup. ButtonHitDely clears it after
    /// every button press.
    /// </summary>
    private bool audioplaydone;

    public AudioSource audio_source_Score_FX1;

    public AudioSource audio_source_Score_FX2;

    public AudioSource audio_source_UI;

    public AudioSource audio_source_Timmer;

    public AudioClip upscorefx;

    public AudioClip select_fx;

    public AudioClip enter_fx;

    public AudioClip cancel_fx;

    public AudioClip keyboardfx;

    public AudioClip timewarning_fx;

    public AudioClip ticking_fx;

    public AudioClip endalram_fx;

    public AudioClip combo_fx;

    public AudioClip multi_fx;

    public AudioClip newcol_fx;

    public AudioClip levelup_fx;

    /// <summary>
    /// One-shot guards in TimmerFx. The first keeps the 30-second warning from replaying; the
    /// second marks that the ticking clip is loaded so the end alarm can follow.
    /// </summary>
    private bool less30sec = false;

    private bool less10sec = false;

    public EasyFontTextMesh UI_Score_Sc;

    public EasyFontTextMesh UI_Score_Add_Sc;

    public EasyFontTextMesh UI_Timmer_Sc;

    public EasyFontTextMesh combo_dp_Sc;

    public GameObject UI_Score_txt;

    public GameObject UI_Score_Add_txt;

    public GameObject UI_Timmer_txt;

    /// <summary>
    /// Score currently shown on the HUD, offset included. It climbs toward showdpscore by one unit
    /// per FixedUpdate.
    /// </summary>
    [NonSerialized]
    public static long dp_score;

    /// <summary>
    /// Points from the latest pickup. AddPickScoreAni treats any nonzero value as a new pickup and
    /// resets it to 0 after adding it.
    /// </summary>
    [NonSerialized]
    public static int ch_in_point;

    /// <summary>
    /// Set by MainTimmer when a tick finds the countdown already at zero. It pins the timer display
    /// at 0:00 and blocks further time additions.
    /// </summary>
    [NonSerialized]
    public static bool timeover;

    /// <summary>
    /// Once this is true, FixedUpdate runs the end-of-round popups and TimmerChecknCtrl stops the
    /// countdown.
    /// </summary>
    [NonSerialized]
    public static bool gameover;

    /// <summary>
    /// The countdown runs only while this is true and the game is neither paused nor over.
    /// </summary>
    [NonSerialized]
    public static bool gamestart;

    /// <summary>
    /// End-of-round stage read by FixedUpdate: 0 is the score tally, 1 name input, 2 the on-screen
    /// keyboard, and 3 the save and message box.
    /// </summary>
    private int gameendstep = 0;

    /// <summary>
    /// Cleared by ButtonHitDely and set again only after the left mouse button is released, so a
    /// held click fires a single button action.
    /// </summary>
    private bool buttonisready = true;

    /// <summary>
    /// Amount added to a pressed button's local scale during the 0.3-second press animation.
    /// </summary>
    private float buttonenlargesize = 0.05f;

    /// <summary>
    /// Prefab instantiated by PopTextShow for floating messages.
    /// </summary>
    public GameObject poptext;

    private GameObject newpoptext;

    /// <summary>
    /// Sum of ordinary pickup points for the tally. SpecChecker removes special pickups from it,
    /// since they are counted in specialscore instead.
    /// </summary>
    private int pickscore;

    /// <summary>
    /// Target HUD score, offset included. Each pickup and each multi bonus raises it, and dp_score
    /// counts up to it.
    /// </summary>
    [NonSerialized]
    public static long showdpscore;

    /// <summary>
    /// Copy of pickscore after the last processed pickup. AddPickScoreAni compares it with
    /// pickscore + ch_in_point to detect a new pickup.
    /// </summary>
    private int prv_pickscore;

    /// <summary>
    /// True while the HUD score is counting up. The end-of-round popups in FixedUpdate wait until
    /// it clears.
    /// </summary>
    [NonSerialized]
    public static bool pickscoreaddanishow;

    /// <summary>
    /// Time.time at the start of the current animation. The HUD count-up and each tally phase share
    /// it, and each of them resets it when it begins.
    /// </summary>
    private float timecounter;

    /// <summary>
    /// Running total of special pickups, each counted at 100 times its points.
    /// </summary>
    private int specialscore;

    [NonSerialized]
    public static int speccounter;

    private int orispeccounter = 0;

    /// <summary>
    /// Special extra for the current pickup: 100 times its points minus the base points that
    /// eachaddscore already counts. AddPickScoreAni consumes it and then zeroes it.
    /// </summary>
    private int tempspscore;

    public GameObject combo_dp_text;

    private int comboscore;

    private int combocounter;

    /// <summary>
    /// Bonus for the current combo step, which is the counter squared times 1000. It keeps its last
    /// value until ComboChecker recomputes it or resets it to 0.
    /// </summary>
    private int comboChageScore;

    /// <summary>
    /// Running total of multi-catch bonuses for the tally.
    /// </summary>
    private int multiscore;

    /// <summary>
    /// Pickups seen inside the current two-second multi window.
    /// </summary>
    private int multicounter;

    /// <summary>
    /// True while a Multicheckswitch window is open. Every pickup during the window raises
    /// multicounter.
    /// </summary>
    [NonSerialized]
    public static bool multicheckerOn = false;

    private int multiaddedpoint;

    /// <summary>
    /// Bonus for the window that has just closed, computed in MultiChecker.
    /// </summary>
    private int multiaddeach;

    /// <summary>
    /// Level bonus, computed once in the tally setup from the final HUD score and addscorerate.
    /// </summary>
    private long levelscore;

    /// <summary>
    /// Guards the one-time setup in NameInputPopAction. Clearing it makes the name popup
    /// reinitialise from name_input and ccode_input.
    /// </summary>
    private bool setoncenameinput_done = false;

    /// <summary>
    /// Index into phonecodearray for the selected country. 0 means no selection.
    /// </summary>
    private int ccode_input;

    private string name_input;

    /// <summary>
    /// Index of the letter key last pressed. KeyBoardAction sets it before starting ButtonHitDely
    /// so the dispatch there can recognise that key, and the dispatch resets it to 0.
    /// </summary>
    private int keyselectnum = 0;

    /// <summary>
    /// Same role as keyselectnum, for the ten number keys.
    /// </summary>
    private int keynumselectnum = 0;

    private bool shiftison = false;

    /// <summary>
    /// Which field the on-screen keyboard types into. The area buttons set one and clear the other,
    /// and KeyboardEnterAction clears both.
    /// </summary>
    private bool namefield_on = false;

    private bool ccodefield_on = false;

    /// <summary>
    /// Field contents saved when the keyboard opens. KeyboardEnterAction restores them if the edit
    /// is left too short or unmatched.
    /// </summary>
    private string TempName;

    private string TempCCode;

    /// <summary>
    /// phonecodearray index matched by the digits typed so far, or 0 when none match.
    /// </summary>
    private int showCcode;

    /// <summary>
    /// Makes the setup block of ScoreCalPopAction run once per round.
    /// </summary>
    private bool ScoreCalStart = false;

    /// <summary>
    /// Phase flags for the tally animation. They hand off in the order pick, special, combo, multi,
    /// level, total, and each phase enables the next when it finishes.
    /// </summary>
    private bool pick_sc_on = false;

    private bool spec_sc_on = false;

    private bool comb_sc_on = false;

    private bool mult_sc_on = false;

    private bool leve_sc_on = false;

    private bool tota_sc_on = false;

    /// <summary>
    /// Value currently shown on each tally line while it counts up.
    /// </summary>
    private int pickinc_sc;

    private int specinc_sc;

    private int combinc_sc;

    private int multinc_sc;

    private long leveinc_sc;

    private long totainc_sc;

    /// <summary>
    /// Final round score, offset included.
    /// </summary>
    private long totalscore;

    /// <summary>
    /// Level bonus fraction, copied from BlackBox.AddScoreRate at Start.
    /// </summary>
    private float addscorerate;

    /// <summary>
    /// Best local score read at Start, or 0 when Lo_score has never been saved.
    /// </summary>
    private long mylocaltopscore;

    /// <summary>
    /// Outcome flags set in the tally setup. They choose the popup that follows the tally and
    /// decide what SaveProcess sends and saves.
    /// </summary>
    private bool NewTopLocalScore_ON = false;

    private bool NewWorldScore_ON = false;

    private bool NEWLevel_ON = false;

    /// <summary>
    /// Minutes and seconds split out by TimeSetter. TimmerFx reads them to time its sounds.
    /// </summary>
    private int sec;

    private int min;

    /// <summary>
    /// Whether the MainTimmer repeat should be running. TimmerChecknCtrl starts or cancels the
    /// invoke to match it.
    /// </summary>
    private bool timecounteractive = false;

    public Camera keyboardCamera;

    /// <summary>
    /// Ray from keyboardCamera through the mouse, rebuilt each FixedUpdate after game over. The
    /// popups find the clicked button by comparing the hit transform's position with each button's
    /// position.
    /// </summary>
    private RaycastHit hit;

    private Ray ray;

    /// <summary>
    /// Holds the eight popup groups together with their buttons and text fields.
    /// </summary>
    public PopUpsforScore popup = new PopUpsforScore();

    /// <summary>
    /// Table mapping a country index to a numeric code, with index 0 holding 0 for no selection.
    /// Lookups search it by value, and some values occur at more than one index. NameInputPopAction
    /// takes the first match, while typed digits and KeyboardEnterAction take the last, so the two
    /// can differ.
    /// </summary>
    public UnityScript.Lang.Array phonecodearray = new UnityScript.Lang.Array(new object[]
        {
            0, 93, 355, 213, 376, 244, 672, 268, 54, 374,
            297, 61, 43, 994, 242, 973, 880, 246, 375, 32,
            501, 229, 975, 591, 387, 267, 55, 673, 359, 226,
            257, 855, 237, 1, 238, 236, 235, 56, 86, 57,
            269, 243, 242, 506, 225, 385, 53, 357, 420, 45,
            253, 767, 809, 593, 20, 503, 240, 291, 372, 251,
            298, 679, 358, 33, 241, 220, 995, 49, 233, 350,
            30, 299, 473, 502, 224, 245, 592, 509, 504, 36,
            852, 354, 91, 62, 98, 964, 353, 972, 39, 876,
            81, 962, 7, 254, 686, 82, 965, 996, 856, 371,
            961, 266, 231, 218, 423, 370, 352, 853, 389, 261,
            265, 60, 960, 223, 356, 692, 222, 230, 52, 691,
            373, 377, 976, 382, 212, 258, 95, 264, 674, 977,
            31, 64, 505, 227, 234, 47, 968, 92, 680, 970,
            507, 675, 595, 51, 63, 48, 351, 787, 974, 40,
            7, 250, 869, 758, 784, 685, 378, 239, 966, 221,
            381, 248, 232, 65, 421, 386, 677, 252, 27, 34,
            94, 249, 597, 268, 46, 41, 963, 886, 992, 255,
            66, 670, 228, 676, 868, 216, 90, 993, 688, 256,
            380, 971, 44, 1, 598, 998, 678, 39, 58, 84,
            967, 260, 263
        });

    /// <summary>
    /// Resets the static round state and snapshots the unlocked item counts. It seeds both HUD
    /// counters at the scramble offset so the shown score starts at 0. Round time is
    /// BlackBox.giventime plus TimmerAddTime when BlackBox.TimmerisOn is set. Example: 60 given
    /// plus 30 added gives 90 seconds, which TimeSetter shows as 1:30.
    /// </summary>
    public virtual void Start()
    {
        // Refreshes the world score cut line before the round. ScoreCalPopAction compares the
        // final score against BlackBox.curWorldScoreCutLine.
        importblackbox.UpdateWorldScoreCutLine();
        Score_Logic.bonustimeison = false;
        Score_Logic.sandtimmerisin = false;
        // Must run before any level change, so that CheckAVAItemNUMatEND has a baseline to compare
        // with.
        this.CheckAVAItemNUMatStart();
        // Both HUD counters start at the offset, so subtracting scramble displays 0.
        Score_Logic.showdpscore = (long)BlackBox.scorescramble;
        this.combo_dp_Sc.Text = string.Empty;
        this.combocounter = 0;
        this.comboscore = 0;
        this.specialscore = 0;
        this.orispeccounter = 0;
        Score_Logic.speccounter = 0;
        Score_Logic.dp_score = (long)BlackBox.scorescramble;
        Score_Logic.ch_in_point = 0;
        Score_Logic.timeover = false;
        Score_Logic.gameover = false;
        Score_Logic.gamestart = false;
        Score_Logic.pickscoreaddanishow = false;
        Score_Logic.multicheckerOn = false;
        this.ccode_input = BlackBox.curcountrynum;
        this.name_input = BlackBox.curname;
        // Without a saved Lo_score every positive round score counts as a new local best.
        if (PlayerPrefs.HasKey("Lo_score"))
        {
            this.mylocaltopscore = BlackBox.SavedLocalScore;
        }
        else
        {
            this.mylocaltopscore = 0L;
        }
        this.addscorerate = BlackBox.AddScoreRate;
        int time = BlackBox.giventime;
        if (BlackBox.TimmerisOn)
        {
            time += BlackBox.TimmerAddTime;
        }
        this.totaltimesec = time;
        // Only formats the starting time. Both flags are passed as false so no extra time is added
        // here.
        this.TimeSetter(false, false);
        this.audio_source_Score_FX1.volume = BlackBox.fxsoundvol;
        this.audio_source_Score_FX2.volume = BlackBox.fxsoundvol;
        this.audio_source_UI.volume = BlackBox.fxsoundvol;
        this.audio_source_Timmer.volume = BlackBox.fxsoundvol;
        this.less30sec = false;
        this.less10sec = false;
        this.OffAllPoPUps();
        Score_Logic.ch_in_point = 0;
        // pickscore and prv_pickscore start equal, so no pickup is detected until ch_in_point
        // becomes nonzero.
        this.pickscore = Score_Logic.ch_in_point;
        this.prv_pickscore = this.pickscore;
        this.UI_Score_Add_txt.renderer.enabled = false;
    }

    /// <summary>
    /// Deactivates all eight popup groups directly. PopUpTurnOn, by contrast, leaves one of them
    /// active.
    /// </summary>
    public virtual void OffAllPoPUps()
    {
        popup.exitpop.group.SetActive(false);
        popup.scorecalpop.group.SetActive(false);
        popup.nameInputPop.group.SetActive(false);
        popup.KeyBoardPop.group.SetActive(false);
        popup.messagepop.group.SetActive(false);
        popup.mission.group.SetActive(false);
        popup.lvluppop.group.SetActive(false);
        popup.ItemUnlockPop.group.SetActive(false);
    }

    /// <summary>
    /// Per-physics-step driver. End-of-round popups are handled only after the HUD count-up has
    /// finished, and the mission and level-up popups take priority over the gameendstep stages. The
    /// timer and the pickup animation run on every step regardless of game over.
    /// </summary>
    public virtual void FixedUpdate()
    {
        // Escape becomes usable again only after it has been released, so holding it down triggers
        // one action.
        if (!Input.GetKey(KeyCode.Escape) && !BlackBox.escisready)
        {
            BlackBox.escisready = true;
        }
        if (Score_Logic.gameover && !Score_Logic.pickscoreaddanishow)
        {
            // Built once here and shared by whichever popup handler runs in this step.
            this.ray = this.keyboardCamera.ScreenPointToRay(Input.mousePosition);
            if (popup.mission.group.active)
            {
                MissonPopAction();
            }
            else if (popup.lvluppop.group.active)
            {
                LvlUpPopAction();
            }
            else
            {
                if (this.gameendstep == 0)
                {
                    ScoreCalPopAction(1.2f);
                }
                if (this.gameendstep == 1)
                {
                    NameInputPopAction();
                }
                if (this.gameendstep == 2)
                {
                    // A new coroutine is started every step in this stage. It normally finishes at
                    // once; only its Escape branch waits, and escisready keeps that branch from
                    // starting twice.
                    this.StartCoroutine_Auto(KeyBoardAction());
                }
                if (this.gameendstep == 3)
                {
                    MessageBoxAction();
                }
            }
        }
        this.TimmerChecknCtrl();
        this.AddPickScoreAni(1.2f);
        // Releasing the mouse re-arms buttons that ButtonHitDely disabled.
        if (!Input.GetMouseButton(0) && !this.buttonisready)
        {
            this.buttonisready = true;
        }
        return;
    }

    /// <summary>
    /// Shows the name and country popup with the current name, code, flag and new score, then turns
    /// clicks on the country area, name area and enter button into ButtonHitDely calls. Escape acts
    /// like enter only while the enter button is visible.
    /// </summary>
    public virtual void NameInputPopAction()
    {
        if (!this.setoncenameinput_done)
        {
            // A missing name shows the placeholder and hides enter. CheckReadyForEnterButton shows
            // enter again once the text differs from the placeholder.
            if (this.name_input == string.Empty || this.name_input == null)
            {
                this.name_input = "Enter Name";
                popup.nameInputPop.enterbutton.collider.enabled = false;
                popup.nameInputPop.enterbutton.renderer.enabled = false;
            }
            popup.nameInputPop.nametxt.text = this.name_input;
            // With no country chosen yet, the system phone code is parsed and the first matching
            // index is taken. A failed parse leaves 0, which matches index 0, so the selection
            // stays empty.
            if (BlackBox.sysPhoneCode != string.Empty && this.ccode_input == 0)
            {
                int phonecode = 0;
                int.TryParse(BlackBox.sysPhoneCode, out phonecode);
                for (int i = 0; i < this.phonecodearray.length; i++)
                {
                    if ((int)this.phonecodearray[i] == phonecode)
                    {
                        this.ccode_input = i;
                        break;
                    }
                }
            }
            if (this.ccode_input != 0)
            {
                popup.nameInputPop.flag1_button.GetComponent<FlagPanScript>().SetFlag(this.ccode_input);
                // Shows the code stored at the chosen index, not the index itself.
                popup.nameInputPop.ccodetxt.text = string.Empty + this.phonecodearray[this.ccode_input];
            }
            else
            {
                popup.nameInputPop.ccodetxt.text = "0000";
                popup.nameInputPop.flag1_button.GetComponent<FlagPanScript>().SetFlag(0);
            }
            // The score is shown with the offset removed.
            popup.nameInputPop.newscore.text = ScoreDisplayManagerLocal((long)(BlackBox.curscore - BlackBox.scorescramble));
            this.setoncenameinput_done = true;
        }
        if (Physics.Raycast(this.ray, out this.hit, 10f))
        {
            if (this.hit.transform.position == popup.nameInputPop.ccodearea_button.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.nameInputPop.ccodearea_button, this.select_fx, 0f, false));
            }
            if (this.hit.transform.position == popup.nameInputPop.namearea_button.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.nameInputPop.namearea_button, this.select_fx, 0f, false));
            }
            if (popup.nameInputPop.enterbutton.renderer.enabled && this.hit.transform.position == popup.nameInputPop.enterbutton.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.nameInputPop.enterbutton, this.enter_fx, this.buttonenlargesize, false));
            }
        }
        if (popup.nameInputPop.enterbutton.renderer.enabled && Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready)
        {
            this.StartCoroutine_Auto(this.ButtonHitDely(popup.nameInputPop.enterbutton, this.enter_fx, this.buttonenlargesize, false));
        }
        return;
    }

    /// <summary>
    /// Converts a special pickup into the special total. Example: 50 points gives tempspscore 5000,
    /// which is added to specialscore. tempspscore then drops to 4950 and pickscore loses the 50
    /// that AddPickScoreAni had just added. The HUD gain is therefore 50 + 4950 = 5000 plus combo,
    /// and pickscore excludes the pickup.
    /// </summary>
    public virtual void SpecChecker()
    {
        if (Score_Logic.its_Sp)
        {
            this.tempspscore = Score_Logic.ch_in_point * 100;
            this.specialscore += this.tempspscore;
            this.tempspscore -= Score_Logic.ch_in_point;
            this.pickscore -= Score_Logic.ch_in_point;
            this.PopTextShow(new Vector3(0f, -3.18f, 0f), "Speical Point", 1.3f, false, false);
            // Records the speccounter value at the time of the last special pickup.
            this.orispeccounter = Score_Logic.speccounter;
            Score_Logic.its_Sp = false;
        }
        else
        {
            // A normal pickup carries no special extra.
            this.tempspscore = 0;
        }
        return;
    }

    /// <summary>
    /// Advances or resets the combo. Each pickup passes true, so the counter grows across all
    /// pickups until a call with false resets it. From the second step on, the bonus is the counter
    /// squared times 1000. Example: step 2 adds 4000, and step 3 adds 9000 to comboscore and to
    /// that pickup's HUD gain. Step 1 leaves comboChageScore at its previous value, which is 0
    /// after a reset.
    /// </summary>
    public virtual void ComboChecker(bool addcombo)
    {
        if (addcombo)
        {
            this.combocounter++;
        }
        else
        {
            this.combocounter = 0;
            this.comboChageScore = 0;
            this.combo_dp_Sc.Text = string.Empty;
        }
        if (this.combocounter > 1)
        {
            this.combo_dp_Sc.Text = "Combo X" + this.combocounter;
            this.audio_source_Score_FX2.PlayOneShot(this.combo_fx);
            this.PopTextShow(new Vector3(0f, -3.18f, 0f), "X" + this.combocounter + " COMBO", 1.3f, false, false);
            this.comboChageScore = this.combocounter * this.combocounter * 1000;
            this.comboscore += this.comboChageScore;
        }
        return;
    }

    /// <summary>
    /// Awards the multi-catch bonus when a window held two or more pickups. The bonus is 10 raised
    /// to min(4, count) + 2. Example: 2 pickups give 10^4 = 10000, 3 give 100000, and 4 or more are
    /// capped at 1000000.
    /// </summary>
    public virtual void MultiChecker()
    {
        if (this.multicounter > 1)
        {
            this.multiaddeach = (int)Mathf.Pow(10f, (float)(Mathf.Min(4, this.multicounter) + 2));
            if (this.multi_fx.isReadyToPlay)
            {
                this.audio_source_Score_FX2.PlayOneShot(this.multi_fx);
            }
            this.PopTextShow(new Vector3(0f, -3.18f, 0f), "X" + this.multicounter + " Multi", 1.3f, false, false);
            this.multiscore += this.multiaddeach;
            // Added to the HUD target and shown at once, bypassing the count-up animation.
            Score_Logic.showdpscore = Score_Logic.showdpscore + this.multiaddeach;
            this.UI_Score_Sc.Text = this.importblackbox.ScoreDisplayManager(Score_Logic.showdpscore - BlackBox.scorescramble);
        }
        return;
    }

    /// <summary>
    /// Opens a two-second window for counting pickups. StartCoroutine runs up to the first yield
    /// immediately, so multicheckerOn is already true when AddPickScoreAni checks it, and the
    /// pickup that opened the window counts as 1.
    /// </summary>
    public virtual IEnumerator Multicheckswitch()
    {
        Score_Logic.multicheckerOn = true;
        yield return  new WaitForSeconds(2f);
        this.MultiChecker();
        // The counter is cleared only after the bonus is paid, so pickups arriving just before the
        // two seconds end still count.
        this.multicounter = 0;
        Score_Logic.multicheckerOn = false;
        yield break;
    }

    /// <summary>
    /// Detects a new pickup, applies the special, combo and multi rules, raises showdpscore and
    /// shows "+N" beside the score. It then counts dp_score up by one per call with a bouncing
    /// scale on the "+N" text. The count jumps to the target once showtimelimit seconds have passed
    /// since the pickup.
    /// </summary>
    public virtual void AddPickScoreAni(float showtimelimit)
    {
        // prv_pickscore always equals pickscore after processing, so this test is simply
        // ch_in_point != 0.
        if (this.prv_pickscore != this.pickscore + Score_Logic.ch_in_point)
        {
            if (Score_Logic.newdollfound)
            {
                this.audio_source_Score_FX2.PlayOneShot(this.newcol_fx);
                this.PopTextShow(new Vector3(0f, -3.18f, 0f), "Collection!", 1.5f, true, false);
                Score_Logic.newdollfound = false;
            }
            // Must come before SpecChecker, which subtracts these same points back out for a
            // special pickup.
            this.pickscore += Score_Logic.ch_in_point;
            this.SpecChecker();
            this.ComboChecker(true);
            if (!Score_Logic.multicheckerOn)
            {
                // If no window is open this call opens one; the check below then counts this
                // pickup in the open window either way.
                this.StartCoroutine_Auto(this.Multicheckswitch());
            }
            if (Score_Logic.multicheckerOn)
            {
                this.multicounter++;
            }
            // Example: 20 points in combo step 3 gives 20 + 9000 + 0 = 9020, and a special
            // 20-point pickup would add 1980 more.
            this.eachaddscore = Score_Logic.ch_in_point + this.comboChageScore + this.tempspscore;
            this.tempspscore = 0;
            Score_Logic.showdpscore = Score_Logic.showdpscore + this.eachaddscore;
            this.UI_Score_Add_Sc.Text = "+" + this.ScoreDisplayManagerLocal(this.eachaddscore);
            this.UI_Score_Add_txt.renderer.enabled = true;
            // Consumed here, so the same points are not detected again on the next step.
            Score_Logic.ch_in_point = 0;
            this.prv_pickscore = this.pickscore;
            this.audio_source_Score_FX1.clip = this.upscorefx;
            this.audio_source_Score_FX1.loop = true;
            this.audio_source_Score_FX1.pitch = 1.17f;
            Score_Logic.pickscoreaddanishow = true;
            this.timecounter = Time.time;
        }
        if (Score_Logic.pickscoreaddanishow)
        {
            // Keeps the "+N" text just right of the score text, whose width changes as digits are
            // added.
            float scoreedgex = this.UI_Score_txt.renderer.bounds.max.x + 0.15f;
            Vector3 addtxtpos = this.UI_Score_Add_txt.transform.position;
            addtxtpos.x = scoreedgex;
            this.UI_Score_Add_txt.transform.position = addtxtpos;
            float elapsedtime = Time.time - this.timecounter;
            float boingscale = this.Boing(0f, 1.3f, elapsedtime);
            this.UI_Score_Add_txt.transform.localScale = new Vector3(boingscale, boingscale, 1f);
            // Count-up finished. Clearing pickscoreaddanishow here is what lets end-of-round
            // popups start.
            if (Score_Logic.dp_score >= Score_Logic.showdpscore)
            {
                Score_Logic.dp_score = Score_Logic.showdpscore;
                this.finaldpscore = Score_Logic.dp_score - (long)BlackBox.scorescramble;
                this.UI_Score_Sc.Text = this.ScoreDisplayManagerLocal(this.finaldpscore);
                this.audio_source_Score_FX1.Stop();
                this.audio_source_Score_FX1.loop = false;
                Score_Logic.pickscoreaddanishow = false;
                Main_Ctrl.abouttodrop = false;
            }
            else
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                // One unit per step. For large gains the time limit below ends the count early.
                // Example: a 9020 gain with limit 1.2 jumps straight to the target once 1.2 s have
                // passed.
                Score_Logic.dp_score = Score_Logic.dp_score + 1L;
                if (elapsedtime > showtimelimit)
                {
                    Score_Logic.dp_score = Score_Logic.showdpscore;
                }
                this.finaldpscore = Score_Logic.dp_score - (long)BlackBox.scorescramble;
                this.UI_Score_Sc.Text = this.ScoreDisplayManagerLocal(this.finaldpscore);
            }
        }
        else if (this.UI_Score_Add_txt.renderer.enabled)
        {
            this.UI_Score_Add_txt.renderer.enabled = false;
        }
        return;
    }

    /// <summary>
    /// Easing curve with overshoot. value is clamped to 0–1; 0 returns start and 1 returns end.
    /// Example at 0.5: sin(0.5π) = 1, times 0.5^1.3 ≈ 0.406, plus 0.5 gives 0.906. Multiplied by
    /// 1.6 that is about 1.45, so start 0 and end 1.3 give a scale of about 1.89.
    /// </summary>
    public virtual float Boing(float start, float end, float value)
    {
        value = Mathf.Clamp01(value);
        value = (Mathf.Sin(value * Mathf.PI * (8f * value * value * value)) * Mathf.Pow(1f - value, 1.3f) + value) * (1f + 1.2f * (1f - value));
        return start + (end - start) * value;
    }

    /// <summary>
    /// Keeps the one-second MainTimmer repeat running only while the round is live. Pausing, not
    /// having started, or game over cancel it, and resuming restarts it with a fresh one-second
    /// delay.
    /// </summary>
    public virtual void TimmerChecknCtrl()
    {
        if (BlackBox.pausegame || !Score_Logic.gamestart || Score_Logic.gameover)
        {
            if (this.timecounteractive)
            {
                this.CancelInvoke("MainTimmer");
                this.timecounteractive = false;
            }
        }
        else if (!this.timecounteractive)
        {
            this.timecounteractive = true;
        }
        if (this.timecounteractive && !this.IsInvoking("MainTimmer"))
        {
            this.InvokeRepeating("MainTimmer", 1f, 1f);
        }
        return;
    }

    /// <summary>
    /// One countdown tick. A tick that finds zero sets timeover instead of decrementing, so the
    /// round ends one tick after the display reaches 0:00. Pending time requests and the display
    /// update follow through TimeSetter and TimmerFx.
    /// </summary>
    public virtual void MainTimmer()
    {
        if (this.totaltimesec == 0)
        {
            Score_Logic.timeover = true;
        }
        else
        {
            this.totaltimesec--;
        }
        this.TimeSetter(Score_Logic.sandtimmerisin, Score_Logic.bonustimeison);
        this.TimmerFx();
        return;
    }

    /// <summary>
    /// Adds any requested sand timer or bonus time, clears the request flags, and formats the
    /// remaining time. Example: 95 s becomes 1:35, and 605 s becomes 10:05. After timeover,
    /// requests are left pending and the text is fixed at 0:00.
    /// </summary>
    public virtual void TimeSetter(bool sandtimmerin, bool bonustimeon)
    {
        if (sandtimmerin && !Score_Logic.timeover)
        {
            this.totaltimesec += BlackBox.TimmerAddTime;
            Score_Logic.sandtimmerisin = false;
        }
        if (bonustimeon && !Score_Logic.timeover)
        {
            this.totaltimesec += this.bonustime;
            Score_Logic.bonustimeison = false;
        }
        this.min = this.totaltimesec / 60;
        this.sec = this.totaltimesec - 60 * this.min;
        if (Score_Logic.timeover)
        {
            this.UI_Timmer_Sc.Text = "0:00";
        }
        else
        {
            this.UI_Timmer_Sc.Text = this.min.ToString("D1") + ":" + this.sec.ToString("D2");
        }
        return;
    }

    /// <summary>
    /// Round tally popup. The first call fixes the final numbers, saves the recent score and
    /// decides the world, local and level outcomes. Later calls count each line up in turn, then
    /// enable the enter button and show one outcome caption. incdelytime bounds how long each line
    /// may take.
    /// </summary>
    public virtual void ScoreCalPopAction(float incdelytime)
    {
        if (!this.ScoreCalStart)
        {
            popup.scorecalpop.enterbutton.collider.enabled = false;
            popup.scorecalpop.enterbutton.renderer.enabled = false;
            // Example: a HUD score of 10000 after the offset with rate 0.5 gives a level bonus of
            // 5000. The fractional part is dropped by the cast.
            this.levelscore = (long)(((float)(Score_Logic.showdpscore - (long)BlackBox.scorescramble)) * this.addscorerate);
            // Sum of the category totals plus the offset. Special pickups sit only in
            // specialscore, because SpecChecker removed them from pickscore.
            this.totalscore = (long)this.pickscore + this.specialscore + (long)this.comboscore + (long)this.multiscore + this.levelscore + (long)BlackBox.scorescramble;
            BlackBox.curscore = this.totalscore;
            // The recent score is saved at once, before any popup choice.
            BlackBox.SavedLocalRecentScore = BlackBox.curscore - (long)BlackBox.scorescramble;
            PlayerPrefs.SetString("Lo_recentscore", BlackBox.SavedLocalRecentScore.ToString());
            // Accumulates this round toward the level threshold. A negative total adds nothing
            // because of the Max with 0.
            BlackBox.exaddscore = (long)(BlackBox.exaddscore + Mathf.Max(0f, (float)(this.totalscore - (long)BlackBox.scorescramble)));
            BlackBox.dpgettingscore = BlackBox.exaddscore;
            // World and local records require strictly more than the current mark. A level-up
            // needs the accumulated score to be at least LvlClearPoint.
            if (this.totalscore - (long)BlackBox.scorescramble > BlackBox.curWorldScoreCutLine)
            {
                this.NewWorldScore_ON = true;
            }
            if (this.totalscore - (long)BlackBox.scorescramble > this.mylocaltopscore)
            {
                this.NewTopLocalScore_ON = true;
            }
            if (BlackBox.exaddscore >= BlackBox.LvlClearPoint)
            {
                this.NEWLevel_ON = true;
            }
            this.audio_source_Score_FX1.clip = this.upscorefx;
            this.audio_source_Score_FX1.loop = true;
            this.audio_source_Score_FX1.pitch = 1f;
            popup.scorecalpop.pickscoretxt.text = "0";
            popup.scorecalpop.speacialchtxt.text = "0";
            popup.scorecalpop.combonumtxt.text = "0";
            popup.scorecalpop.multicatchnumtxt.text = "0";
            popup.scorecalpop.lvladdpointtxt.text = "0";
            popup.scorecalpop.totalscoretxt.text = "0";
            popup.scorecalpop.group.SetActive(true);
            popup.scorecalpop.poptext.text = string.Empty;
            this.pickinc_sc = 0;
            this.specinc_sc = 0;
            this.combinc_sc = 0;
            this.multinc_sc = 0;
            this.leveinc_sc = 0L;
            this.totainc_sc = 0L;
            this.pick_sc_on = true;
            this.ScoreCalStart = true;
            this.timecounter = Time.time;
        }
        float elapsedtime;
        // Each phase counts up by one per call and jumps to its target once incdelytime - 0.5
        // seconds have passed since it began, which is 0.7 s for 1.2. It then stops the sound,
        // restarts the clock and enables the next phase. A phase whose target is 0 finishes on its
        // first call, and since the checks run in sequence the next phase can start in that same
        // call.
        if (this.pick_sc_on)
        {
            elapsedtime = Time.time - this.timecounter;
            if (this.pickinc_sc < this.pickscore)
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                this.pickinc_sc++;
                if (elapsedtime > incdelytime - 0.5f)
                {
                    this.pickinc_sc = this.pickscore;
                }
                popup.scorecalpop.pickscoretxt.text = this.ScoreDisplayManagerLocal(this.pickinc_sc);
            }
            else
            {
                this.pickinc_sc = this.pickscore;
                popup.scorecalpop.pickscoretxt.text = this.ScoreDisplayManagerLocal(this.pickinc_sc);
                this.audio_source_Score_FX1.Stop();
                this.timecounter = Time.time;
                this.spec_sc_on = true;
                this.pick_sc_on = false;
            }
        }
        if (this.spec_sc_on)
        {
            elapsedtime = Time.time - this.timecounter;
            if (this.specinc_sc < this.specialscore)
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                this.specinc_sc++;
                if (elapsedtime > incdelytime - 0.5f)
                {
                    this.specinc_sc = this.specialscore;
                }
                popup.scorecalpop.speacialchtxt.text = this.ScoreDisplayManagerLocal(this.specinc_sc);
            }
            else
            {
                this.specinc_sc = this.specialscore;
                popup.scorecalpop.speacialchtxt.text = this.ScoreDisplayManagerLocal(this.specinc_sc);
                this.audio_source_Score_FX1.Stop();
                this.timecounter = Time.time;
                this.comb_sc_on = true;
                this.spec_sc_on = false;
            }
        }
        if (this.comb_sc_on)
        {
            elapsedtime = Time.time - this.timecounter;
            if (this.combinc_sc < this.comboscore)
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                this.combinc_sc++;
                if (elapsedtime > incdelytime - 0.5f)
                {
                    this.combinc_sc = this.comboscore;
                }
                popup.scorecalpop.combonumtxt.text = this.ScoreDisplayManagerLocal(this.combinc_sc);
            }
            else
            {
                this.combinc_sc = this.comboscore;
                popup.scorecalpop.combonumtxt.text = this.ScoreDisplayManagerLocal(this.combinc_sc);
                this.audio_source_Score_FX1.Stop();
                this.timecounter = Time.time;
                this.mult_sc_on = true;
                this.comb_sc_on = false;
            }
        }
        if (this.mult_sc_on)
        {
            elapsedtime = Time.time - this.timecounter;
            if (this.multinc_sc < this.multiscore)
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                this.multinc_sc++;
                if (elapsedtime > incdelytime - 0.5f)
                {
                    this.multinc_sc = this.multiscore;
                }
                popup.scorecalpop.multicatchnumtxt.text = this.ScoreDisplayManagerLocal(this.multinc_sc);
            }
            else
            {
                this.multinc_sc = this.multiscore;
                popup.scorecalpop.multicatchnumtxt.text = this.ScoreDisplayManagerLocal(this.multinc_sc);
                this.audio_source_Score_FX1.Stop();
                this.timecounter = Time.time;
                this.leve_sc_on = true;
                this.mult_sc_on = false;
            }
        }
        if (this.leve_sc_on)
        {
            elapsedtime = Time.time - this.timecounter;
            if (this.leveinc_sc < this.levelscore)
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                this.leveinc_sc++;
                if (elapsedtime > incdelytime - 0.5f)
                {
                    this.leveinc_sc = this.levelscore;
                }
                popup.scorecalpop.lvladdpointtxt.text = this.ScoreDisplayManagerLocal(this.leveinc_sc);
            }
            else
            {
                this.leveinc_sc = this.levelscore;
                popup.scorecalpop.lvladdpointtxt.text = this.ScoreDisplayManagerLocal(this.leveinc_sc);
                this.audio_source_Score_FX1.Stop();
                this.timecounter = Time.time;
                this.tota_sc_on = true;
                this.leve_sc_on = false;
            }
        }
        // The total line gets the full incdelytime before it jumps, unlike the others.
        if (this.tota_sc_on)
        {
            elapsedtime = Time.time - this.timecounter;
            if (this.totainc_sc < this.totalscore - (long)BlackBox.scorescramble)
            {
                if (!this.audio_source_Score_FX1.isPlaying && this.audio_source_Score_FX1.clip.isReadyToPlay)
                {
                    this.audio_source_Score_FX1.Play();
                }
                this.totainc_sc++;
                if (elapsedtime > incdelytime)
                {
                    this.totainc_sc = this.totalscore - (long)BlackBox.scorescramble;
                }
                popup.scorecalpop.totalscoretxt.text = this.ScoreDisplayManagerLocal(this.totainc_sc);
            }
            else
            {
                this.totainc_sc = this.totalscore - (long)BlackBox.scorescramble;
                popup.scorecalpop.totalscoretxt.text = this.ScoreDisplayManagerLocal(this.totainc_sc);
                this.audio_source_Score_FX1.Stop();
                this.audio_source_Score_FX1.loop = false;
                popup.scorecalpop.enterbutton.collider.enabled = true;
                popup.scorecalpop.enterbutton.renderer.enabled = true;
                // Only one caption is shown, with priority world, then local, then level.
                if (this.NewWorldScore_ON)
                {
                    popup.scorecalpop.poptext.text = "NEW WORLD SCORE";
                }
                else if (this.NewTopLocalScore_ON)
                {
                    popup.scorecalpop.poptext.text = "NEW LOCAL SCORE";
                }
                else if (this.NEWLevel_ON)
                {
                    popup.scorecalpop.poptext.text = "LEVEL UP";
                }
                this.tota_sc_on = false;
            }
        }
        // Physics.Raycast does not hit disabled colliders, so clicks do nothing until the tally
        // ends. The Escape path checks the collider explicitly instead.
        if (Physics.Raycast(this.ray, out this.hit, 10f) && this.hit.transform.position == popup.scorecalpop.enterbutton.position && Input.GetMouseButton(0) && this.buttonisready)
        {
            this.StartCoroutine_Auto(this.ButtonHitDely(popup.scorecalpop.enterbutton, this.enter_fx, this.buttonenlargesize, false));
        }
        if (Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready && popup.scorecalpop.enterbutton.collider.enabled)
        {
            this.StartCoroutine_Auto(this.ButtonHitDely(popup.scorecalpop.enterbutton, this.enter_fx, this.buttonenlargesize, false));
        }
        return;
    }

    /// <summary>
    /// Shared button handler. It disables Escape and buttons, enlarges the button by cilcksize on x
    /// and z (or x and y when yzconvert is set), and plays clicksound. After 0.3 s it shrinks the
    /// button back and runs the action for whichever transform was passed in. Popup buttons use the
    /// x/z form and keyboard keys use x/y.
    /// </summary>
    public virtual IEnumerator ButtonHitDely(Transform buttonname, AudioClip clicksound, float cilcksize, bool yzconvert)
    {
        BlackBox.escisready = false;
        if (!yzconvert)
        {
            buttonname.localScale = new Vector3(buttonname.localScale.x + cilcksize, buttonname.localScale.y, buttonname.localScale.z + cilcksize);
        }
        else
        {
            buttonname.localScale = new Vector3(buttonname.localScale.x + cilcksize, buttonname.localScale.y + cilcksize, buttonname.localScale.z);
        }
        this.buttonisready = false;
        this.audio_source_UI.pitch = 1f;
        this.audio_source_UI.clip = clicksound;
        this.audio_source_UI.Play();
        // Any action below takes place only after this pause, so changes to gameendstep never
        // occur in the step of the click.
        yield return  new WaitForSeconds(0.3f);
        if (!yzconvert)
        {
            buttonname.localScale = new Vector3(buttonname.localScale.x - cilcksize, buttonname.localScale.y, buttonname.localScale.z - cilcksize);
        }
        else
        {
            buttonname.localScale = new Vector3(buttonname.localScale.x - cilcksize, buttonname.localScale.y - cilcksize, buttonname.localScale.z);
        }
        Transform activeScreen = buttonname;
        if (activeScreen == popup.scorecalpop.enterbutton)
        {
            // A world or local record leads to name entry first, and SaveProcess runs later from
            // its enter button. A level-up alone saves at once. Otherwise progress is written
            // here, because SaveProcess does not run on this path.
            if (this.NewWorldScore_ON || this.NewTopLocalScore_ON)
            {
                popup.scorecalpop.group.SetActive(false);
                popup.nameInputPop.group.SetActive(true);
            }
            else if (this.NEWLevel_ON)
            {
                popup.scorecalpop.group.SetActive(false);
                this.StartCoroutine_Auto(this.SaveProcess());
            }
            else
            {
                PlayerPrefs.SetString("Lo_exaddscore", BlackBox.exaddscore.ToString());
                PlayerPrefs.SetString("Lo_dpgettingscore", BlackBox.dpgettingscore.ToString());
                PlayerPrefs.SetInt("Lo_coin", BlackBox.curCoin);
                popup.scorecalpop.group.SetActive(false);
                if (BlackBox.mission_new_on)
                {
                    this.PopUpTurnOn(popup.mission.group);
                }
                else
                {
                    Application.LoadLevel("2_MainMenu");
                }
            }
            // Leaves stage 0 so FixedUpdate stops running the tally. A path that called
            // SaveProcess has already moved to stage 3 and is left alone.
            if (this.gameendstep == 0) this.gameendstep = 1;
        }
        else if (activeScreen == popup.nameInputPop.ccodearea_button)
        {
            // Opens the keyboard with letters hidden for code entry. The previous code is kept so
            // KeyboardEnterAction can restore it.
            this.KeyUpdate(false, true);
            popup.KeyBoardPop.group.SetActive(true);
            this.TempCCode = popup.nameInputPop.ccodetxt.text;
            popup.nameInputPop.ccodetxt.text = string.Empty;
            this.namefield_on = false;
            this.ccodefield_on = true;
            this.gameendstep = 2;
        }
        else if (activeScreen == popup.nameInputPop.namearea_button)
        {
            // Moving from code entry to name entry commits or restores the code first.
            if (popup.KeyBoardPop.group.active)
            {
                this.KeyboardEnterAction();
            }
            // The name starts empty on the keyboard, and the old name stays in TempName.
            this.KeyUpdate(false, false);
            popup.KeyBoardPop.group.SetActiveRecursively(true);
            this.TempName = this.name_input;
            this.name_input = string.Empty;
            popup.nameInputPop.nametxt.text = this.name_input;
            this.namefield_on = true;
            this.ccodefield_on = false;
            this.gameendstep = 2;
        }
        else if (activeScreen == popup.KeyBoardPop.num_bt[this.keynumselectnum].transform)
        {
            // Names are capped at 15 characters and codes at 4 digits.
            if (this.namefield_on && this.name_input.Length < 15)
            {
                this.name_input = this.name_input + popup.KeyBoardPop.num_bt[this.keynumselectnum].GetComponent<KeyPad_Logic>().keytext.text;
                popup.nameInputPop.nametxt.text = this.name_input;
            }
            string ccodetext = popup.nameInputPop.ccodetxt.text;
            if (this.ccodefield_on && ccodetext.Length < 4)
            {
                ccodetext = ccodetext + popup.KeyBoardPop.num_bt[this.keynumselectnum].GetComponent<KeyPad_Logic>().keytext.text;
                popup.nameInputPop.ccodetxt.text = ccodetext;
                // Every digit re-runs the lookup over the whole table. The last matching index
                // wins, and no match resets the flag to index 0.
                int phonecode = int.Parse(ccodetext);
                int foundcount = 0;
                int i = 0;
                while (i < this.phonecodearray.length)
                {
                    if (phonecode == (int)this.phonecodearray[i])
                    {
                        this.showCcode = i;
                        foundcount++;
                    }
                    i++;
                }
                if (foundcount < 1)
                {
                    this.showCcode = 0;
                }
                popup.nameInputPop.flag1_button.GetComponent<FlagPanScript>().SetFlag(this.showCcode);
            }
            this.keynumselectnum = 0;
        }
        else if (activeScreen == popup.KeyBoardPop.key_bt[this.keyselectnum].transform)
        {
            if (this.namefield_on && this.name_input.Length < 15)
            {
                this.name_input = this.name_input + popup.KeyBoardPop.key_bt[this.keyselectnum].GetComponent<KeyPad_Logic>().keytext.text;
                popup.nameInputPop.nametxt.text = this.name_input;
            }
            this.keyselectnum = 0;
        }
        else if (activeScreen == popup.KeyBoardPop.shift_bt)
        {
            // Shift is only available for the name field. Toggling it relabels all keys through
            // KeyUpdate and changes the shift button's rotation.
            if (this.namefield_on)
            {
                if (!this.shiftison)
                {
                    this.KeyUpdate(true, false);
                    Quaternion shiftrot = popup.KeyBoardPop.shift_bt.transform.rotation;
                    shiftrot.z = 180f;
                    popup.KeyBoardPop.shift_bt.transform.rotation = shiftrot;
                    this.shiftison = true;
                }
                else
                {
                    this.KeyUpdate(false, false);
                    Quaternion shiftrot = popup.KeyBoardPop.shift_bt.transform.rotation;
                    shiftrot.z = 0f;
                    popup.KeyBoardPop.shift_bt.transform.rotation = shiftrot;
                    this.shiftison = false;
                }
            }
        }
        else if (activeScreen == popup.KeyBoardPop.space_bt)
        {
            // A space is refused as the first character and past the 15-character cap.
            if (this.namefield_on && this.name_input.Length < 15 && this.name_input.Length >= 1)
            {
                this.name_input = this.name_input + " ";
                popup.nameInputPop.nametxt.text = this.name_input;
            }
        }
        else if (activeScreen == popup.KeyBoardPop.back_bt)
        {
            // Backspace removes the last character of whichever field is active, and does nothing
            // on an empty field.
            if (this.ccodefield_on && popup.nameInputPop.ccodetxt.text != string.Empty && popup.nameInputPop.ccodetxt.text.Length > 0)
            {
                popup.nameInputPop.ccodetxt.text = popup.nameInputPop.ccodetxt.text.Remove(popup.nameInputPop.ccodetxt.text.Length - 1);
            }
            if (this.namefield_on && this.name_input != null && this.name_input.Length > 0)
            {
                this.name_input = this.name_input.Remove(this.name_input.Length - 1);
                popup.nameInputPop.nametxt.text = this.name_input;
            }
        }
        else if (activeScreen == popup.KeyBoardPop.enter_bt)
        {
            // Closes the keyboard, then shows the popup's enter button if the name is no longer
            // the placeholder.
            this.KeyboardEnterAction();
            this.CheckReadyForEnterButton();
        }
        else if (activeScreen == popup.nameInputPop.enterbutton)
        {
            // Commits the flag's country and the shown name to BlackBox before saving, because
            // SaveProcess reads them from there.
            BlackBox.curcountrynum = popup.nameInputPop.flag1_button.GetComponent<FlagPanScript>().countrynum;
            BlackBox.curname = popup.nameInputPop.nametxt.text;
            this.StartCoroutine_Auto(this.SaveProcess());
        }
        else if (activeScreen == popup.messagepop.XButton)
        {
            popup.messagepop.group.SetActive(false);
            // After a failed save, closing the message leads to the exit popup. Otherwise the flow
            // continues to the mission popup or the main menu.
            if (this.checkanyerror)
            {
                popup.exitpop.group.SetActive(true);
            }
            else if (BlackBox.mission_new_on)
            {
                this.PopUpTurnOn(popup.mission.group);
            }
            else
            {
                Application.LoadLevel("2_MainMenu");
            }
        }
        else if (activeScreen == popup.messagepop.retryButton)
        {
            // Retry waits one more second and runs the whole SaveProcess again, including both
            // requests where their flags are still set.
            if (this.checkanyerror)
            {
                yield return new WaitForSeconds(1f);
                this.StartCoroutine_Auto(this.SaveProcess());
            }
        }
        else if (activeScreen == popup.exitpop.x_button)
        {
            // Declining to quit returns to the message popup.
            this.PopUpTurnOn(popup.messagepop.group);
        }
        else if (activeScreen == popup.exitpop.o_button)
        {
            Application.Quit();
        }
        else if (activeScreen == popup.lvluppop.XButton)
        {
            // Clearing NEWLevel_ON ends the level-up path before leaving the popup.
            this.NEWLevel_ON = false;
            popup.lvluppop.group.SetActive(false);
            popup.ItemUnlockPop.group.SetActive(false);
            if (BlackBox.mission_new_on)
            {
                this.PopUpTurnOn(popup.mission.group);
            }
            else
            {
                Application.LoadLevel("2_MainMenu");
            }
        }
        else if (activeScreen == popup.ItemUnlockPop.unlockbutton)
        {
            this.NEWLevel_ON = false;
            Application.LoadLevel("4_StoreScene");
        }
        else if (activeScreen == popup.mission.XButton)
        {
            Application.LoadLevel("2_MainMenu");
        }
        else if (activeScreen == popup.mission.iconbutton)
        {
            // Sets BlackBox.directmission before opening the collection scene.
            BlackBox.directmission = true;
            Application.LoadLevel("5_Collection");
        }
        // Lets the level-up sound play again the next time that popup is shown.
        this.audioplaydone = false;
        yield break;
    }

    /// <summary>
    /// Enables the name popup's enter button unless the field still holds the "Enter Name"
    /// placeholder.
    /// </summary>
    public virtual void CheckReadyForEnterButton()
    {
        if (popup.nameInputPop.nametxt.text != "Enter Name")
        {
            popup.nameInputPop.enterbutton.collider.enabled = true;
            popup.nameInputPop.enterbutton.renderer.enabled = true;
        }
        return;
    }

    /// <summary>
    /// Refreshes all 10 number keys and 26 letter keys. It sets shifton on each key, then hides the
    /// letters when NumOnly is true, for country code entry. Letter keys are refreshed twice, once
    /// after each setting.
    /// </summary>
    public virtual void KeyUpdate(bool ShiftOn, bool NumOnly)
    {
        int i;
        if (!ShiftOn)
        {
            for (i = 0; i < 10; i++)
            {
                popup.KeyBoardPop.num_bt[i].GetComponent<KeyPad_Logic>().shifton = false;
                popup.KeyBoardPop.num_bt[i].GetComponent<KeyPad_Logic>().KeyUpdate();
            }
            for (i = 0; i < 26; i++)
            {
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().shifton = false;
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().KeyUpdate();
            }
        }
        else
        {
            for (i = 0; i < 10; i++)
            {
                popup.KeyBoardPop.num_bt[i].GetComponent<KeyPad_Logic>().shifton = true;
                popup.KeyBoardPop.num_bt[i].GetComponent<KeyPad_Logic>().KeyUpdate();
            }
            for (i = 0; i < 26; i++)
            {
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().shifton = true;
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().KeyUpdate();
            }
        }
        if (NumOnly)
        {
            for (i = 0; i < 26; i++)
            {
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().hide = true;
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().KeyUpdate();
            }
        }
        else
        {
            for (i = 0; i < 26; i++)
            {
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().hide = false;
                popup.KeyBoardPop.key_bt[i].GetComponent<KeyPad_Logic>().KeyUpdate();
            }
        }
        return;
    }

    /// <summary>
    /// Handles input while the keyboard is open. Letters, shift and space are ignored during code
    /// entry. Clicking the name area switches fields, and Escape cancels the edit after the cancel
    /// sound finishes.
    /// </summary>
    public virtual IEnumerator KeyBoardAction()
    {
        // The popup's enter button is hidden while typing, and the keyboard's enter key shows it
        // again through CheckReadyForEnterButton.
        if (popup.nameInputPop.enterbutton.collider.enabled && popup.KeyBoardPop.group.active)
        {
            popup.nameInputPop.enterbutton.collider.enabled = false;
            popup.nameInputPop.enterbutton.renderer.enabled = false;
        }
        if (Physics.Raycast(this.ray, out this.hit, 5f) && popup.KeyBoardPop.group.active)
        {
            for (int i = 0; i < 10; i++)
            {
                if (this.hit.transform.position == popup.KeyBoardPop.num_bt[i].transform.position && Input.GetMouseButton(0) && this.buttonisready)
                {
                    this.keynumselectnum = i;
                    this.StartCoroutine_Auto(this.ButtonHitDely(popup.KeyBoardPop.num_bt[i].transform, this.keyboardfx, this.buttonenlargesize, true));
                }
            }
            if (!this.ccodefield_on)
            {
                for (int i = 0; i < 26; i++)
                {
                    if (this.hit.transform.position == popup.KeyBoardPop.key_bt[i].transform.position && Input.GetMouseButton(0) && this.buttonisready)
                    {
                        this.keyselectnum = i;
                        this.StartCoroutine_Auto(this.ButtonHitDely(popup.KeyBoardPop.key_bt[i].transform, this.keyboardfx, this.buttonenlargesize, true));
                    }
                }
            }
            if (this.hit.transform.position == popup.KeyBoardPop.shift_bt.position && Input.GetMouseButton(0) && this.buttonisready && !this.ccodefield_on)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.KeyBoardPop.shift_bt, this.select_fx, this.buttonenlargesize, true));
            }
            if (this.hit.transform.position == popup.KeyBoardPop.space_bt.position && Input.GetMouseButton(0) && this.buttonisready && !this.ccodefield_on)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.KeyBoardPop.space_bt, this.select_fx, this.buttonenlargesize, true));
            }
            if (this.hit.transform.position == popup.KeyBoardPop.back_bt.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.KeyBoardPop.back_bt, this.select_fx, this.buttonenlargesize, true));
            }
            if (this.hit.transform.position == popup.KeyBoardPop.enter_bt.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.KeyBoardPop.enter_bt, this.enter_fx, this.buttonenlargesize, true));
            }
            if (this.hit.transform.position == popup.nameInputPop.namearea_button.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.nameInputPop.namearea_button, this.select_fx, 0f, false));
            }
        }
        // Cancel discards typed text by reloading the name and country from BlackBox. Clearing
        // setoncenameinput_done makes NameInputPopAction rebuild the popup from them.
        if (Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready)
        {
            BlackBox.escisready = false;
            this.audio_source_UI.pitch = 1f;
            this.audio_source_UI.clip = this.cancel_fx;
            this.audio_source_UI.Play();
            yield return new WaitForSeconds(this.cancel_fx.length);
            this.name_input = BlackBox.curname;
            this.ccode_input = BlackBox.curcountrynum;
            this.setoncenameinput_done = false;
            popup.KeyBoardPop.group.SetActive(false);
            this.gameendstep = 1;
        }
        yield break;
    }

    /// <summary>
    /// Save stage. It shows a waiting message and, when the outcomes call for it, sends the world
    /// score and the level-up to BlackBox.targetUrl, each followed by handling of its reply. It
    /// then always persists name, country, coins and level progress. The scene moves on only when
    /// there was no error and no level-up; those cases leave a popup open.
    /// </summary>
    public virtual IEnumerator SaveProcess()
    {
        // Moving to stage 3 lets MessageBoxAction take input while this coroutine waits.
        this.gameendstep = 3;
        if (popup.nameInputPop.group.active)
        {
            popup.nameInputPop.group.SetActive(false);
        }
        this.PopUpTurnOn(popup.messagepop.group);
        popup.messagepop.messagetxt.text = this.importlang.AutoTrans("GuidMsg0_1", popup.messagepop.messagetxt, false, 0);
        // X and retry stay hidden while requests run. MessageBoxAction shows them again only when
        // checkanyerror is set.
        popup.messagepop.XButton.collider.enabled = false;
        popup.messagepop.XButton.renderer.enabled = false;
        if (popup.messagepop.retryButton.collider.enabled)
        {
            popup.messagepop.retryButton.collider.enabled = false;
            popup.messagepop.retryButton.renderer.enabled = false;
            popup.messagepop.retaytext.renderer.enabled = false;
        }
        // Snapshot of the values to send, with the score's offset removed.
        string s_appid = BlackBox.curAppId;
        long s_score = BlackBox.curscore - (long)BlackBox.scorescramble;
        string s_name = BlackBox.curname;
        int s_countryc = BlackBox.curcountrynum;
        int s_level = BlackBox.curLevel;
        string s_history = "none";
        if (this.NewWorldScore_ON)
        {
            // MD5 over these fields concatenated in this order with command 8 and
            // BlackBox.secretKey. The order defines the hash, and the key itself is not placed in
            // the URL.
            string hash = MD5functions.Md5SumAction(s_appid + s_score + s_name + s_countryc + s_history + 8 + BlackBox.secretKey);
            string updatemyrank = BlackBox.targetUrl + "?appid=" + WWW.EscapeURL(s_appid) + "&nscore=" + s_score + "&nname=" + WWW.EscapeURL(s_name) + "&nccode=" + s_countryc + "&nhistory=" + WWW.EscapeURL(s_history) + "&command=" + 8 + "&hash=" + hash;
            this.get_rank_up_result = new WWW(updatemyrank);
            yield return this.get_rank_up_result;
            string[] chkerror = null;
            if (string.IsNullOrEmpty(this.get_rank_up_result.error))
            {
                chkerror = this.get_rank_up_result.text.Split(new char[]
                        {
                            ","[0]
                        });
            }
            // Fails on a transport error or when the first comma-separated field of the reply is
            // "Error". The Split runs only when there is no error, so chkerror is only read on
            // that branch.
            if (!string.IsNullOrEmpty(this.get_rank_up_result.error) || chkerror[0] == "Error")
            {
                this.PopUpTurnOn(popup.messagepop.group);
                popup.messagepop.messagetxt.text = this.importlang.AutoTrans("GuidMsg3", popup.messagepop.messagetxt, false, 0);
                this.checkanyerror = true;
                // Keeps the best unsent score as "score,(score+158)*3". On reading, the pair
                // counts only when the second part divided by 3 minus 158 equals the first, and
                // otherwise it is treated as 0. Example: score 100 is stored as "100,774", and
                // 774/3 - 158 = 100.
                int num = 0;
                if (PlayerPrefs.HasKey("Lo_SSatError"))
                {
                    string @string = PlayerPrefs.GetString("Lo_SSatError");
                    string[] array = @string.Split(new char[]
                        {
                            ","[0]
                        });
                    int num2 = int.Parse(array[0]);
                    int num3 = int.Parse(array[1]);
                    num3 = num3 / 3 - 158;
                    if (num2 == num3)
                    {
                        num = num2;
                    }
                    else
                    {
                        num = 0;
                    }
                }
                // Only a higher score replaces the stored value.
                if (num < s_score)
                {
                    long num4 = s_score;
                    long num5 = (s_score + 158L) * 3L;
                    string value = num4 + "," + num5;
                    PlayerPrefs.SetString("Lo_SSatError", value);
                }
                this.checkanyerror = true;
            }
            else
            {
                this.checkanyerror = false;
                string temprank = this.get_rank_up_result.text;
                Debug.Log("temprank" + temprank);
                // A successful reply has six newline-separated fields. They are stored in order as
                // country data, score data, name data, own world rank, low score and a temporary
                // id.
                string[] rankdata = temprank.Split(new char[]
                    {
                        "\n"[0]
                    });
                BlackBox.curRankCountryData = rankdata[0];
                BlackBox.curRankScoreData = rankdata[1];
                BlackBox.curRankNameData = rankdata[2];
                BlackBox.curMyWorldRank = rankdata[3];
                BlackBox.curLowScore = int.Parse(rankdata[4]);
                BlackBox.curtmpID = rankdata[5];
            }
        }
        // The local best is saved whether or not the world request succeeded. Lo_UpdateDone is
        // written the first time only.
        if (this.NewTopLocalScore_ON)
        {
            BlackBox.SavedLocalScore = s_score;
            PlayerPrefs.SetString("Lo_score", s_score.ToString());
            if (!PlayerPrefs.HasKey("Lo_UpdateDone"))
            {
                PlayerPrefs.SetInt("Lo_UpdateDone", 1);
            }
        }
        if (this.NEWLevel_ON)
        {
            // Level-up request with command 9. Unlike the score request it carries no hash.
            string uplevelinfo = BlackBox.targetUrl + "?appid=" + WWW.EscapeURL(s_appid) + "&nlevel=" + s_level + "&command=" + 9;
            this.send_levelup_info = new WWW(uplevelinfo);
            yield return this.send_levelup_info;
            string[] chklvlerror = null;
            if (string.IsNullOrEmpty(this.send_levelup_info.error))
            {
                chklvlerror = this.send_levelup_info.text.Split(new char[]
                    {
                        ","[0]
                    });
            }
            if (!string.IsNullOrEmpty(this.send_levelup_info.error) || chklvlerror[0] == "Error")
            {
                this.PopUpTurnOn(popup.messagepop.group);
                popup.messagepop.messagetxt.text = this.importlang.AutoTrans("GuidMsg3", popup.messagepop.messagetxt, false, 0);
                // A failed level-up records the level in Lo_LostLevel. A later success deletes the
                // key.
                PlayerPrefs.SetInt("Lo_LostLevel", BlackBox.curLevel);
                this.checkanyerror = true;
            }
            else
            {
                this.checkanyerror = false;
                PlayerPrefs.DeleteKey("Lo_LostLevel");
                string[] leveldata = this.send_levelup_info.text.Split(new char[]
                    {
                        ","[0]
                    });
                // The reply fields are, in order, next clear point, score rate (parsed with
                // invariant culture so the decimal point is read the same everywhere), total
                // rubies, coins to add, and new level.
                BlackBox.LvlClearPoint = long.Parse(leveldata[0]);
                BlackBox.AddScoreRate = float.Parse(leveldata[1], System.Globalization.CultureInfo.InvariantCulture);
                int totalruby = int.Parse(leveldata[2]);
                // The popup shows the ruby difference because the reply gives a total rather than
                // an increment.
                int addedruby = totalruby - BlackBox.curRuby;
                BlackBox.curRuby = totalruby;
                BlackBox.curCoin += int.Parse(leveldata[3]);
                // An empty level field means the level goes up by one, capped at 99.
                if (leveldata[4] != string.Empty)
                {
                    BlackBox.curLevel = int.Parse(leveldata[4]);
                }
                else
                {
                    BlackBox.curLevel++;
                    if (BlackBox.curLevel > 99)
                    {
                        BlackBox.curLevel = 99;
                    }
                }
                popup.messagepop.group.SetActive(false);
                this.PopUpTurnOn(popup.lvluppop.group);
                popup.lvluppop.curLevelnum.text = BlackBox.curLevel.ToString();
                popup.lvluppop.rubyaddnum.text = "+ " + addedruby;
                popup.lvluppop.coinaddnum.text = "+ " + int.Parse(leveldata[3]);
                // Progress restarts toward the new clear point.
                BlackBox.exaddscore = 0L;
                BlackBox.dpgettingscore = 0L;
                BlackBox.totalremainpoint = BlackBox.LvlClearPoint;
            }
        }
        // Written on every path, including failures, so local progress is kept even when the
        // server was not updated.
        PlayerPrefs.SetString("Loc_name", s_name);
        PlayerPrefs.SetInt("Loc_country", s_countryc);
        PlayerPrefs.SetInt("Lo_coin", BlackBox.curCoin);
        PlayerPrefs.SetString("Lo_exaddscore", BlackBox.exaddscore.ToString());
        PlayerPrefs.SetString("Lo_dpgettingscore", BlackBox.dpgettingscore.ToString());
        PlayerPrefs.SetString("Lo_totalremainscorefix", BlackBox.totalremainpoint.ToString());
        // On an error the message popup stays open for retry, and on a level-up LvlUpPopAction
        // takes over, so only the clean case leaves here.
        if (!this.checkanyerror && !this.NEWLevel_ON)
        {
            if (BlackBox.mission_new_on)
            {
                this.PopUpTurnOn(popup.mission.group);
            }
            else
            {
                Application.LoadLevel("2_MainMenu");
            }
        }
        yield break;
    }

    /// <summary>
    /// Sets the mission popup's translated texts on each call, and routes the X button, Escape and
    /// the icon button through ButtonHitDely.
    /// </summary>
    public virtual void MissonPopAction()
    {
        popup.mission.message.text = this.importlang.AutoTrans("GuidMsg24", popup.mission.message, false, 0);
        popup.mission.bottrommessage.text = this.importlang.AutoTrans("GuidMsg27", popup.mission.bottrommessage, false, 0);
        if (Physics.Raycast(this.ray, out this.hit, 5f))
        {
            if (this.hit.transform.position == popup.mission.XButton.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.mission.XButton, this.cancel_fx, this.buttonenlargesize, false));
            }
            if (this.hit.transform.position == popup.mission.iconbutton.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.mission.iconbutton, this.select_fx, this.buttonenlargesize, false));
            }
        }
        if (Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready)
        {
            this.StartCoroutine_Auto(this.ButtonHitDely(popup.mission.XButton, this.cancel_fx, this.buttonenlargesize, false));
        }
        return;
    }

    /// <summary>
    /// Plays the level-up sound once per showing. It rechecks unlocked item counts on every call
    /// and opens the unlock popup if any changed. X and Escape close the popup; the unlock button
    /// goes to the store.
    /// </summary>
    public virtual void LvlUpPopAction()
    {
        if (!this.audioplaydone)
        {
            this.FxPlay(this.audio_source_UI, this.levelup_fx, 1f, false);
            this.audioplaydone = true;
        }
        this.CheckAVAItemNUMatEND();
        if (this.newItemFound)
        {
            popup.ItemUnlockPop.messagetxt.text = this.importlang.AutoTrans("GuidMsg16", popup.ItemUnlockPop.messagetxt, false, 0);
            popup.ItemUnlockPop.group.SetActive(true);
        }
        if (Physics.Raycast(this.ray, out this.hit, 5f))
        {
            if (this.hit.transform.position == popup.lvluppop.XButton.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.lvluppop.XButton, this.cancel_fx, this.buttonenlargesize, false));
            }
            if (this.hit.transform.position == popup.ItemUnlockPop.unlockbutton.position && Input.GetMouseButton(0) && this.buttonisready)
            {
                this.StartCoroutine_Auto(this.ButtonHitDely(popup.ItemUnlockPop.unlockbutton, this.select_fx, this.buttonenlargesize, false));
            }
        }
        if (Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready)
        {
            this.StartCoroutine_Auto(this.ButtonHitDely(popup.lvluppop.XButton, this.cancel_fx, this.buttonenlargesize, false));
        }
        return;
    }

    /// <summary>
    /// Input for the message and exit popups after a failed save. X and retry are shown only when
    /// checkanyerror is set. With no error, the retry button is hidden and no input is handled,
    /// since SaveProcess then moves on by itself.
    /// </summary>
    public virtual void MessageBoxAction()
    {
        if (this.checkanyerror)
        {
            if (!popup.messagepop.XButton.collider.enabled)
            {
                popup.messagepop.XButton.collider.enabled = true;
                popup.messagepop.XButton.renderer.enabled = true;
            }
            if (!popup.messagepop.retryButton.collider.enabled)
            {
                popup.messagepop.retryButton.collider.enabled = true;
                popup.messagepop.retryButton.renderer.enabled = true;
                popup.messagepop.retaytext.renderer.enabled = true;
            }
            if (popup.messagepop.group.active)
            {
                if (Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready && popup.messagepop.XButton.collider.enabled)
                {
                    this.StartCoroutine_Auto(this.ButtonHitDely(popup.messagepop.XButton, this.cancel_fx, this.buttonenlargesize, false));
                }
                if (Physics.Raycast(this.ray, out this.hit, 5f))
                {
                    if (this.hit.transform.position == popup.messagepop.XButton.position && Input.GetMouseButton(0) && this.buttonisready)
                    {
                        this.StartCoroutine_Auto(this.ButtonHitDely(popup.messagepop.XButton, this.cancel_fx, this.buttonenlargesize, false));
                    }
                    if (this.hit.transform.position == popup.messagepop.retryButton.position && Input.GetMouseButton(0) && this.buttonisready)
                    {
                        this.StartCoroutine_Auto(this.ButtonHitDely(popup.messagepop.retryButton, this.select_fx, this.buttonenlargesize, false));
                    }
                }
            }
            if (popup.exitpop.group.active)
            {
                // Escape on the exit popup is gated by the message popup's X collider, which is
                // enabled in the branch above.
                if (Input.GetKey(KeyCode.Escape) && this.buttonisready && BlackBox.escisready && popup.messagepop.XButton.collider.enabled)
                {
                    this.StartCoroutine_Auto(this.ButtonHitDely(popup.exitpop.x_button, this.cancel_fx, this.buttonenlargesize, false));
                }
                if (Physics.Raycast(this.ray, out this.hit, 5f))
                {
                    if (this.hit.transform.position == popup.exitpop.x_button.position && Input.GetMouseButton(0) && this.buttonisready)
                    {
                        this.StartCoroutine_Auto(this.ButtonHitDely(popup.exitpop.x_button, this.cancel_fx, this.buttonenlargesize, false));
                    }
                    if (this.hit.transform.position == popup.exitpop.o_button.position && Input.GetMouseButton(0) && this.buttonisready)
                    {
                        this.StartCoroutine_Auto(this.ButtonHitDely(popup.exitpop.o_button, this.select_fx, this.buttonenlargesize, false));
                    }
                }
            }
        }
        else if (popup.messagepop.retryButton.collider.enabled)
        {
            popup.messagepop.retryButton.collider.enabled = false;
            popup.messagepop.retryButton.renderer.enabled = false;
            popup.messagepop.retaytext.renderer.enabled = false;
        }
        return;
    }

    /// <summary>
    /// Spawns the floating text prefab at loc with text and duration. If both flags are set,
    /// newmission takes precedence over newdoll.
    /// </summary>
    public virtual void PopTextShow(Vector3 loc, string showtext, float dptime, bool newdoll, bool newmission)
    {
        this.newpoptext = (GameObject)UnityEngine.Object.Instantiate(this.poptext, loc, Quaternion.identity);
        this.newpoptext.GetComponent<TextPop_Logic>().ShowText = showtext;
        this.newpoptext.GetComponent<TextPop_Logic>().DPTime = dptime;
        if (newmission)
        {
            this.newpoptext.GetComponent<TextPop_Logic>().newmission = true;
        }
        else if (newdoll)
        {
            this.newpoptext.GetComponent<TextPop_Logic>().newdoll = true;
        }
        return;
    }

    /// <summary>
    /// Closes the keyboard and returns to stage 1. An empty or unmatched code is restored from
    /// TempCCode, and a name shorter than 2 characters is restored from TempName, with BlackBox
    /// updated in both cases. Example: a TempCCode of "0000" parses to 0 and matches index 0, so
    /// the flag shows no country.
    /// </summary>
    public virtual void KeyboardEnterAction()
    {
        if (this.ccodefield_on && (popup.nameInputPop.ccodetxt.text == string.Empty || this.showCcode == 0))
        {
            popup.nameInputPop.ccodetxt.text = this.TempCCode;
            int phonecode = int.Parse(this.TempCCode);
            int countrynum = 0;
            // Scans the whole table, so for a repeated value the last index becomes the country.
            for (int i = 0; i < this.phonecodearray.length; i++)
            {
                if (phonecode == (int)this.phonecodearray[i])
                {
                    countrynum = i;
                    BlackBox.curcountrynum = countrynum;
                }
            }
            popup.nameInputPop.flag1_button.GetComponent<FlagPanScript>().SetFlag(countrynum);
        }
        // Restoring requires at least two characters to be typed; one character reverts the edit.
        if (this.namefield_on && this.name_input.Length < 2)
        {
            this.name_input = this.TempName;
            popup.nameInputPop.nametxt.text = this.name_input;
            BlackBox.curname = this.name_input;
        }
        this.namefield_on = false;
        this.ccodefield_on = false;
        popup.KeyBoardPop.group.SetActive(false);
        this.gameendstep = 1;
        return;
    }

    /// <summary>
    /// Counts items unlocked at the current level in four categories and stores the counts in
    /// itemavanum_atstart. Hooks, joys and backgrounds count entries whose lvl is at most the
    /// level. Category 2 counts 0 to 2, one each for the bomb and the time item whose required
    /// level has been reached.
    /// </summary>
    public virtual void CheckAVAItemNUMatStart()
    {
        this.itemavanum_atstart = new UnityScript.Lang.Array(4);
        int curLevel = BlackBox.curLevel;
        int avanum = 0;
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                avanum = 0;
                for (int j = 0; j < this.hooklistDB.GetComponent<Hook_List_Logic>().hook.Length; j++)
                {
                    if (this.hooklistDB.GetComponent<Hook_List_Logic>().hook[j].lvl <= curLevel)
                    {
                        avanum++;
                    }
                }
                this.itemavanum_atstart[i] = avanum;
            }
            if (i == 1)
            {
                avanum = 0;
                for (int k = 0; k < this.joylistDB.GetComponent<Joy_List_Logic>().joy.Length; k++)
                {
                    if (this.joylistDB.GetComponent<Joy_List_Logic>().joy[k].lvl <= curLevel)
                    {
                        avanum++;
                    }
                }
                this.itemavanum_atstart[i] = avanum;
            }
            if (i == 2)
            {
                avanum = 0;
                int curBombid = BlackBox.curBombid;
                int curTimeid = BlackBox.curTimeid;
                int bomblevel;
                // The required level is that of the next id, or of the current id when it is the
                // last. An id past the end counts as 0. Example: levels "1","5","10" with id 0
                // require level 5, and id 2 requires 10.
                if (curBombid < BlackBox.bntt_blevel.Length - 1)
                {
                    bomblevel = int.Parse(BlackBox.bntt_blevel[curBombid + 1]);
                }
                else if (curBombid == BlackBox.bntt_blevel.Length - 1)
                {
                    bomblevel = int.Parse(BlackBox.bntt_blevel[curBombid]);
                }
                else
                {
                    bomblevel = 0;
                }
                int timelevel;
                if (curTimeid < BlackBox.bntt_tlevel.Length - 1)
                {
                    timelevel = int.Parse(BlackBox.bntt_tlevel[curTimeid + 1]);
                }
                else if (curTimeid == BlackBox.bntt_tlevel.Length - 1)
                {
                    timelevel = int.Parse(BlackBox.bntt_tlevel[curTimeid]);
                }
                else
                {
                    timelevel = 0;
                }
                if (BlackBox.curLevel >= bomblevel)
                {
                    avanum++;
                }
                if (BlackBox.curLevel >= timelevel)
                {
                    avanum++;
                }
                this.itemavanum_atstart[i] = avanum;
            }
            if (i == 3)
            {
                avanum = 0;
                for (int l = 0; l < this.bglistDB.GetComponent<BG_List_Logic>().bg.Length; l++)
                {
                    if (this.bglistDB.GetComponent<BG_List_Logic>().bg[l].lvl <= curLevel)
                    {
                        avanum++;
                    }
                }
                this.itemavanum_atstart[i] = avanum;
            }
        }
        return;
    }

    /// <summary>
    /// Recounts the four categories with the possibly raised level. Any category whose count
    /// differs from the Start snapshot sets newItemFound and the matching BlackBox flag, and is
    /// saved to PlayerPrefs.
    /// </summary>
    public virtual void CheckAVAItemNUMatEND()
    {
        int curLevel = BlackBox.curLevel;
        int avanum = 0;
        for (int i = 0; i < 4; i++)
        {
            if (i == 0)
            {
                avanum = 0;
                for (int j = 0; j < this.hooklistDB.GetComponent<Hook_List_Logic>().hook.Length; j++)
                {
                    if (this.hooklistDB.GetComponent<Hook_List_Logic>().hook[j].lvl <= curLevel)
                    {
                        avanum++;
                    }
                }
                // The array holds boxed ints, so Equals compares values and not references.
                if (!avanum.Equals(this.itemavanum_atstart[i]))
                {
                    this.newItemFound = true;
                    BlackBox.hook_new_on = true;
                    PlayerPrefs.SetInt("Lo_hook_new_on", 1);
                }
            }
            if (i == 1)
            {
                avanum = 0;
                for (int k = 0; k < this.joylistDB.GetComponent<Joy_List_Logic>().joy.Length; k++)
                {
                    if (this.joylistDB.GetComponent<Joy_List_Logic>().joy[k].lvl <= curLevel)
                    {
                        avanum++;
                    }
                }
                if (!avanum.Equals(this.itemavanum_atstart[i]))
                {
                    this.newItemFound = true;
                    BlackBox.joy_new_on = true;
                    PlayerPrefs.SetInt("Lo_joy_new_on", 1);
                }
            }
            if (i == 2)
            {
                avanum = 0;
                int curBombid = BlackBox.curBombid;
                int curTimeid = BlackBox.curTimeid;
                int bomblevel;
                if (curBombid < BlackBox.bntt_blevel.Length - 1)
                {
                    bomblevel = int.Parse(BlackBox.bntt_blevel[curBombid + 1]);
                }
                else if (curBombid == BlackBox.bntt_blevel.Length - 1)
                {
                    bomblevel = int.Parse(BlackBox.bntt_blevel[curBombid]);
                }
                else
                {
                    bomblevel = 0;
                }
                int timelevel;
                if (curTimeid < BlackBox.bntt_tlevel.Length - 1)
                {
                    timelevel = int.Parse(BlackBox.bntt_tlevel[curTimeid + 1]);
                }
                else if (curTimeid == BlackBox.bntt_tlevel.Length - 1)
                {
                    timelevel = int.Parse(BlackBox.bntt_tlevel[curTimeid]);
                }
                else
                {
                    timelevel = 0;
                }
                if (BlackBox.curLevel >= bomblevel)
                {
                    avanum++;
                }
                if (BlackBox.curLevel >= timelevel)
                {
                    avanum++;
                }
                if (!avanum.Equals(this.itemavanum_atstart[i]))
                {
                    this.newItemFound = true;
                    BlackBox.box_new_on = true;
                    PlayerPrefs.SetInt("Lo_box_new_on", 1);
                }
            }
            if (i == 3)
            {
                avanum = 0;
                for (int l = 0; l < this.bglistDB.GetComponent<BG_List_Logic>().bg.Length; l++)
                {
                    if (this.bglistDB.GetComponent<BG_List_Logic>().bg[l].lvl <= curLevel)
                    {
                        avanum++;
                    }
                }
                if (!avanum.Equals(this.itemavanum_atstart[i]))
                {
                    this.newItemFound = true;
                    BlackBox.bg_new_on = true;
                    PlayerPrefs.SetInt("Lo_bg_new_on", 1);
                }
            }
        }
        return;
    }

    /// <summary>
    /// Flags a new mission both in BlackBox and in PlayerPrefs, so the menu's mission icon can show
    /// it.
    /// </summary>
    public virtual void MissionComplete()
    {
        BlackBox.mission_new_on = true;
        PlayerPrefs.SetInt("Lo_missionupdateicon", 1);
        Debug.Log("FINISH");
        return;
    }

    /// <summary>
    /// Shows the "Order Get!" pop text with the mission style.
    /// </summary>
    public virtual void MissionFound()
    {
        this.PopTextShow(new Vector3(0f, -3.18f, 0f), "Order Get!", 1.3f, false, true);
        Debug.Log("CHECK");
        return;
    }

    /// <summary>
    /// Sets the timer colour by band (above 30, 11 to 30, and 10 or less) and plays the timer
    /// sounds. The warning plays once at exactly 0:30. The ticking clip is replayed whenever it
    /// stops during 0:10 to 0:01. At timeover the end alarm plays once, only if ticking had
    /// started.
    /// </summary>
    public virtual void TimmerFx()
    {
        if (this.totaltimesec > 30)
        {
            this.UI_Timmer_Sc.FontColorBottom = new Color(0f, 0.79f, 1f, 1f);
        }
        else if (this.totaltimesec <= 30 && this.totaltimesec > 10)
        {
            this.UI_Timmer_Sc.FontColorBottom = new Color(0.95f, 1f, 0f, 1f);
        }
        else if (this.totaltimesec <= 10)
        {
            this.UI_Timmer_Sc.FontColorBottom = new Color(1f, 0f, 0f, 1f);
        }
        if (this.min == 0 && this.sec == 30 && !this.less30sec)
        {
            this.audio_source_Timmer.clip = this.timewarning_fx;
            if (!this.audio_source_Timmer.isPlaying && this.audio_source_Timmer.clip.isReadyToPlay)
            {
                this.audio_source_Timmer.Play();
            }
            this.less30sec = true;
        }
        // Zero is excluded here so that the ticking branch does not compete with the end alarm.
        if (this.min == 0 && this.sec <= 10 && this.sec != 0)
        {
            if (!this.less10sec)
            {
                this.audio_source_Timmer.clip = this.ticking_fx;
                this.less10sec = true;
            }
            if (!this.audio_source_Timmer.isPlaying && this.audio_source_Timmer.clip.isReadyToPlay)
            {
                this.audio_source_Timmer.Play();
            }
        }
        if (Score_Logic.timeover && this.less10sec)
        {
            this.audio_source_Timmer.loop = false;
            this.audio_source_Timmer.clip = this.endalram_fx;
            if (!this.audio_source_Timmer.isPlaying && this.audio_source_Timmer.clip.isReadyToPlay)
            {
                this.audio_source_Timmer.Play();
            }
            // Clearing the flag makes the alarm play once, even though MainTimmer keeps ticking
            // after timeover.
            this.less10sec = false;
        }
        return;
    }

    /// <summary>
    /// Applies the clip, pitch and loop only where they differ from the source, then starts
    /// playback if it is not already playing and the clip is loaded.
    /// </summary>
    public virtual void FxPlay(AudioSource fxaudiosource, AudioClip fxclipname, float fxpitch, bool fxloop)
    {
        if (fxclipname != fxaudiosource.clip)
        {
            fxaudiosource.clip = fxclipname;
        }
        if (fxpitch != fxaudiosource.pitch)
        {
            fxaudiosource.pitch = fxpitch;
        }
        if (fxloop != fxaudiosource.loop)
        {
            fxaudiosource.loop = fxloop;
        }
        if (!fxaudiosource.isPlaying && fxaudiosource.clip.isReadyToPlay)
        {
            fxaudiosource.Play();
        }
        return;
    }

    /// <summary>
    /// Shows exactly one of the eight popup groups and deactivates any other that is active. A
    /// group not in the list just hides all eight.
    /// </summary>
    public virtual void PopUpTurnOn(GameObject TurnOnPopUp)
    {
        GameObject[] popupgroups = new GameObject[]
            {
                popup.exitpop.group,
                popup.scorecalpop.group,
                popup.nameInputPop.group,
                popup.KeyBoardPop.group,
                popup.messagepop.group,
                popup.lvluppop.group,
                popup.mission.group,
                popup.ItemUnlockPop.group
            };
        for (int i = 0; i < popupgroups.Length; i++)
        {
            if (popupgroups[i] == TurnOnPopUp)
            {
                popupgroups[i].SetActive(true);
            }
            else if (popupgroups[i].active)
            {
                popupgroups[i].SetActive(false);
            }
        }
        return;
    }

    /// <summary>
    /// Sets the world cut line to the score at the player's 1-based rank in the comma-separated
    /// score list. Example: "900,800,700" with rank 2 gives 800. Start calls the BlackBox version
    /// of this method rather than this one.
    /// </summary>
    public virtual void UpdateWorldScoreCutLine()
    {
        string scoredata = string.Empty;
        int myrank = 0;
        scoredata = BlackBox.curRankScoreData;
        string[] rankscores = scoredata.Split(new char[]
            {
                ","[0]
            });
        myrank = int.Parse(BlackBox.curMyWorldRank);
        BlackBox.curMyWorldScore = long.Parse(rankscores[myrank - 1]);
        BlackBox.curWorldScoreCutLine = BlackBox.curMyWorldScore;
        return;
    }

    /// <summary>
    /// Formats a score with group separators from the current culture. Above 999,999,999 it shows
    /// thousands with a " k" suffix, dropping the remainder. Example: 1234567890 becomes "1,234,567
    /// k", 12345 becomes "12,345", and 0 becomes "0".
    /// </summary>
    public virtual string ScoreDisplayManagerLocal(long score)
    {
        string scoretext = string.Empty;
        if (score > 999999999L)
        {
            scoretext = string.Format("{0:#,###0}", score / 1000L) + " k";
        }
        else
        {
            scoretext = string.Format("{0:#,###0}", score);
        }
        return scoretext;
    }
}
