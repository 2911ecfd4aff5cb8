/*
 * Holds game-wide state and a few timed particle effects. Five small behaviours each switch their
 * object's ParticleEmitter on and off on a fixed schedule inside a Main coroutine. BlackBox keeps
 * player, score, mission, sound and ranking data in static fields that any script can read or
 * write. Its Start picks the server address, loads saved settings from PlayerPrefs and keeps its
 * object alive across scene loads. Its Update then watches the static sound fields each frame and
 * applies any change to the background AudioSource.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Delay : MonoBehaviour
{
	public virtual void Update()
	{
	}

	/// <summary>
	/// When run as a coroutine, keeps the emitter off for 0.5 seconds, emits for 1 second, then
	/// stops, so the burst ends 1.5 seconds after start.
	/// </summary>
	public virtual IEnumerator Main()
	{
		GetComponent<ParticleEmitter>().emit = false;
		yield return new WaitForSeconds(0.5f);
		GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(1);
		GetComponent<ParticleEmitter>().emit = false;
	}
}

[System.Serializable]
public class DelaySmoke : MonoBehaviour
{
	public virtual void Update()
	{
	}

	/// <summary>
	/// Same pattern as Delay with a later, shorter burst: off until 1.05 seconds, emitting for 0.7
	/// seconds, off from 1.75 seconds.
	/// </summary>
	public virtual IEnumerator Main()
	{
		GetComponent<ParticleEmitter>().emit = false;
		yield return new WaitForSeconds(1.05f);
		GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(0.7f);
		GetComponent<ParticleEmitter>().emit = false;
	}
}

[System.Serializable]
public class EmitStop : MonoBehaviour
{
	public virtual void Update()
	{
	}

	/// <summary>
	/// Emits at once for 2 seconds and then stops; no delay before the burst.
	/// </summary>
	public virtual IEnumerator Main()
	{
		GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(2);
		GetComponent<ParticleEmitter>().emit = false;
	}
}

[System.Serializable]
public class EmitStopLate : MonoBehaviour
{
	public virtual void Update()
	{
	}

	/// <summary>
	/// Same as EmitStop but stops after 3 seconds.
	/// </summary>
	public virtual IEnumerator Main()
	{
		GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(3);
		GetComponent<ParticleEmitter>().emit = false;
	}
}

[System.Serializable]
public class EmitStopSoon : MonoBehaviour
{
	public virtual void Update()
	{
	}

	/// <summary>
	/// Same as EmitStop but stops after 1 second.
	/// </summary>
	public virtual IEnumerator Main()
	{
		GetComponent<ParticleEmitter>().emit = true;
		yield return new WaitForSeconds(1);
		GetComponent<ParticleEmitter>().emit = false;
	}
}

[System.Serializable]
public class BlackBox : MonoBehaviour
{
	/// <summary>
	/// Inspector switch; when set, GetCurrentSetting erases all PlayerPrefs before loading, so
	/// every value below falls back to its default.
	/// </summary>
	public System.Boolean DeleteLocal;

	public NewMissionDBSet importmissiondb;

	[System.NonSerialized]
	public static UnityScript.Lang.Array DoneMissionNames = new UnityScript.Lang.Array(0);

	[System.NonSerialized]
	public static String[] JupsiMissionNameList;

	[System.NonSerialized]
	public static String[] JupsiMissionQantList;

	[System.NonSerialized]
	public static System.Int32 ServerCurMission;

	[System.NonSerialized]
	public static System.Int32 bntsys_bpower;

	[System.NonSerialized]
	public static System.Int32 curBombid;

	[System.NonSerialized]
	public static System.Int32 curTimeid;

	[System.NonSerialized]
	public static String[] bntt_bnum;

	[System.NonSerialized]
	public static String[] bntt_bpower;

	[System.NonSerialized]
	public static String[] bntt_blevel;

	[System.NonSerialized]
	public static String[] bntt_bruby;

	[System.NonSerialized]
	public static String[] bntt_bcoin;

	[System.NonSerialized]
	public static String[] bntt_ttime;

	[System.NonSerialized]
	public static String[] bntt_tlevel;

	[System.NonSerialized]
	public static String[] bntt_truby;

	[System.NonSerialized]
	public static String[] bntt_tcoin;

	public System.String InputVersion;

	[System.NonSerialized]
	public static String sendversion;

	/// <summary>
	/// Its enum name is turned into the string TestMode, and Start compares that string to
	/// "Test_ON" to choose testUrl or realUrl.
	/// </summary>
	public TestOnOff testmode = TestOnOff.Test_ON;

	public String testUrl = "http://game-server.example/susheez_test.php";

	public String realUrl = "http://game-server.example/release/susheez.php";

	public SelectMarket selected_market = SelectMarket.LGU_Plus;

	[System.NonSerialized]
	public static String TestMode = String.Empty;

	[System.NonSerialized]
	public static String targetUrl = String.Empty;

	[System.NonSerialized]
	public static String selMarket = String.Empty;

	[System.NonSerialized]
	public static String secretKey = "YOUR_SECRET_KEY";

	[System.NonSerialized]
	public static System.Int32 scorescramble = 8462;

	[System.NonSerialized]
	public static System.Int32 AddRubyinError;

	[System.NonSerialized]
	public static System.Int32 earnedtappoint;

	[System.NonSerialized]
	public static UnityEngine.Vector3 justclickpos;

	[System.NonSerialized]
	public static System.Boolean wastopview;

	[System.NonSerialized]
	public static System.Boolean directmission;

	[System.NonSerialized]
	public static System.Boolean TodayBonusIs;

	[System.NonSerialized]
	public static System.Boolean escisready = true;

	[System.NonSerialized]
	public static System.Boolean hook_new_on;

	[System.NonSerialized]
	public static System.Boolean joy_new_on;

	[System.NonSerialized]
	public static System.Boolean box_new_on;

	[System.NonSerialized]
	public static System.Boolean bg_new_on;

	[System.NonSerialized]
	public static System.Boolean doll_new_on;

	[System.NonSerialized]
	public static System.Boolean mission_new_on;

	[System.NonSerialized]
	public static System.Boolean justloaded = true;

	[System.NonSerialized]
	public static System.Int32 TodayBonusCoin = 5;

	[System.NonSerialized]
	public static String sysCountry;

	[System.NonSerialized]
	public static String sysPhoneCode;

	public UnityEngine.AudioSource bgaudio;

	public UnityEngine.AudioClip gameintroaudio;

	public UnityEngine.AudioClip gamebgaudio1;

	public UnityEngine.AudioClip gamebgaudio2;

	public UnityEngine.AudioClip gameendaudio;

	public UnityEngine.AudioClip gamescoreboard;

	public UnityEngine.GameObject blackbox;

	[System.NonSerialized]
	public static System.Int32 bgsoundindex;

	[System.NonSerialized]
	public static System.Single bgsoundvol = 0.5f;

	[System.NonSerialized]
	public static System.Single fxsoundvol = 0.5f;

	[System.NonSerialized]
	public static System.Boolean pausesound;

	[System.NonSerialized]
	public static System.Boolean pausegame;

	[System.NonSerialized]
	public static System.Boolean hackdetectied;

	[System.NonSerialized]
	public static String[] ChCollection;

	[System.NonSerialized]
	public static String[] SpChCollection;

	[System.NonSerialized]
	public static System.Boolean AllMissionisDone;

	[System.NonSerialized]
	public static System.Int32 curtMissionNum;

	[System.NonSerialized]
	public static System.Int32 curtClearedMissionNum;

	[System.NonSerialized]
	public static System.Int32 giventime = 90;

	[System.NonSerialized]
	public static String[] MissionCNameList;

	[System.NonSerialized]
	public static String CurMissionName;

	[System.NonSerialized]
	public static String[] MissionQantList;

	[System.NonSerialized]
	public static String[] MissionPriceList;

	[System.NonSerialized]
	public static System.Int32 invGetRuby;

	[System.NonSerialized]
	public static System.Int32 asktoinputonce;

	[System.NonSerialized]
	public static System.Int32 playmode = 1;

	[System.NonSerialized]
	public static System.Single curbgvol;

	[System.NonSerialized]
	public static System.Single curfxvol;

	[System.NonSerialized]
	public static String curRuby_Quantity;

	[System.NonSerialized]
	public static String curRuby_Cost;

	[System.NonSerialized]
	public static String curRuby_Bonus;

	[System.NonSerialized]
	public static System.Int32 curCoin = 20;

	[System.NonSerialized]
	public static System.Int32 curRuby = 10;

	[System.NonSerialized]
	public static String curname = String.Empty;

	[System.NonSerialized]
	public static String curAppId;

	[System.NonSerialized]
	public static System.Int32 curLevel;

	[System.NonSerialized]
	public static System.Int32 curRubyUpdate;

	[System.NonSerialized]
	public static String curCrainID;

	[System.NonSerialized]
	public static String curJoystickID;

	[System.NonSerialized]
	public static String curBoxID;

	[System.NonSerialized]
	public static String curBackID;

	[System.NonSerialized]
	public static System.Int32 RubybyLvl;

	[System.NonSerialized]
	public static System.Int32 CoinbyLvl;

	[System.NonSerialized]
	public static System.Int64 LvlClearPoint;

	[System.NonSerialized]
	public static System.Single AddScoreRate;

	[System.NonSerialized]
	public static System.Int32 curcountrynum;

	[System.NonSerialized]
	public static System.Int64 curscore;

	[System.NonSerialized]
	public static System.Int64 exaddscore;

	[System.NonSerialized]
	public static System.Int64 dpgettingscore;

	[System.NonSerialized]
	public static System.Int64 totalremainpoint;

	[System.NonSerialized]
	public static System.Int64 SavedLocalScore;

	[System.NonSerialized]
	public static System.Int64 SavedLocalRecentScore;

	[System.NonSerialized]
	public static System.Boolean TutorialisOn;

	[System.NonSerialized]
	public static System.Int32 TutorialNumoflook;

	[System.NonSerialized]
	public static System.Boolean InvitationOn;

	[System.NonSerialized]
	public static System.Int32 Bomb_Coin_Cost;

	[System.NonSerialized]
	public static System.Int32 Timmer_Coin_Cost;

	[System.NonSerialized]
	public static System.Int32 NumofBomb;

	[System.NonSerialized]
	public static System.Int32 TimmerAddTime;

	[System.NonSerialized]
	public static System.Boolean BombisOn;

	[System.NonSerialized]
	public static System.Boolean TimmerisOn;

	[System.NonSerialized]
	public static System.Boolean BombisReady = true;

	[System.NonSerialized]
	public static String curMyWorldRank;

	[System.NonSerialized]
	public static String curRankCountryData;

	[System.NonSerialized]
	public static String curRankScoreData;

	[System.NonSerialized]
	public static String curRankNameData;

	[System.NonSerialized]
	public static System.Int32 curLowScore;

	[System.NonSerialized]
	public static String curtmpID;

	[System.NonSerialized]
	public static System.Int64 curMyWorldScore;

	[System.NonSerialized]
	public static System.Int64 curWorldScoreCutLine;

	/// <summary>
	/// Index of the clip last applied by Update; it starts at 0, so a bgsoundindex of 0 triggers no
	/// call to MainBGSoundPlay.
	/// </summary>
	private System.Int32 currentBGIndexNum;

	/// <summary>
	/// Set only while Update has paused the music, so playback is resumed once when pausesound
	/// clears, not on every frame.
	/// </summary>
	private System.Boolean soundpaused;

	/// <summary>
	/// Last volume pushed to bgaudio; Update compares it with bgsoundvol to apply a change only
	/// once.
	/// </summary>
	private System.Single currentVol;

	/// <summary>
	/// Runs once: publishes inspector values to statics, loads saved settings, then loads the first
	/// scene asynchronously.
	/// </summary>
	public virtual IEnumerator Start()
	{
		sendversion = InputVersion;
		// curscore starts from scorescramble, not from zero.
		curscore = scorescramble;
		TestMode = testmode.ToString();
		selMarket = selected_market.ToString();
		if (TestMode == "Test_ON")
		{
			targetUrl = testUrl;
		}
		else
		{
			targetUrl = realUrl;
		}

		Input.multiTouchEnabled = false;
		// This flips the current fullscreen state rather than setting a fixed value, so the result
		// depends on the state at launch.
		Screen.fullScreen = !Screen.fullScreen;
		// Must run before the volume lines below, since it may replace bgsoundvol with the saved
		// value.
		GetCurrentSetting();
		bgaudio.volume = bgsoundvol;
		// Matching currentVol now keeps Update from applying the same volume again on its first
		// frame.
		currentVol = bgsoundvol;
		// Keeps the blackbox object, and so this component and its AudioSource, alive when the
		// next scene replaces the current one.
		DontDestroyOnLoad(blackbox);
		var loadscene = Application.LoadLevelAsync("1_StartLoader");
		// Yielding the AsyncOperation suspends Start until the scene has finished loading.
		yield return loadscene;
	}

	/// <summary>
	/// Polls the static sound fields each frame, because other scripts change them directly instead
	/// of calling into this component.
	/// </summary>
	public virtual void Update()
	{
		if (currentBGIndexNum != bgsoundindex)
		{
			MainBGSoundPlay(bgsoundindex);
			currentBGIndexNum = bgsoundindex;
		}

		// While pausesound stays true, Pause is called again each frame; the else branch restarts
		// playback only if this component was the one that paused it.
		if (pausesound)
		{
			bgaudio.Pause();
			soundpaused = true;
		}
		else if (soundpaused)
		{
			bgaudio.Play();
			soundpaused = false;
		}

		if (currentVol != bgsoundvol)
		{
			bgaudio.volume = bgsoundvol;
			currentVol = bgsoundvol;
		}
	}

	/// <summary>
	/// Always stops the current track first, so 0 and any value outside 1 to 5 leave the music
	/// silent; 1 to 5 each select one looping clip.
	/// </summary>
	public virtual void MainBGSoundPlay(Int32 indexnum)
	{
		bgaudio.Stop();
		if (indexnum == 0)
		{
			return;
		}
		else if (indexnum == 1)
		{
			bgaudio.clip = gameintroaudio;
			bgaudio.loop = true;
			bgaudio.Play();
		}
		else if (indexnum == 2)
		{
			bgaudio.clip = gamebgaudio1;
			bgaudio.loop = true;
			bgaudio.Play();
		}
		else if (indexnum == 3)
		{
			bgaudio.clip = gamebgaudio2;
			bgaudio.loop = true;
			bgaudio.Play();
		}
		else if (indexnum == 4)
		{
			bgaudio.clip = gameendaudio;
			bgaudio.loop = true;
			bgaudio.Play();
		}
		else if (indexnum == 5)
		{
			bgaudio.clip = gamescoreboard;
			bgaudio.loop = true;
			bgaudio.Play();
		}
	}

	/// <summary>
	/// Fills the static fields from PlayerPrefs, writing defaults or migrating old key formats
	/// where needed. Missing keys leave the field at its default or at the value given here.
	/// </summary>
	public virtual void GetCurrentSetting()
	{
		// The date as an eight-digit number of year, month and day; it is only compared for
		// equality with the stored bonus date.
		Int32 today = Int32.Parse(DateTime.Now.ToString("yyyyMMdd"));
		String temparray = String.Empty;
		Int32 topviewvalue = 0;
		if (DeleteLocal)
		{
			PlayerPrefs.DeleteAll();
			DeleteLocal = false;
		}

		if (PlayerPrefs.HasKey("Loc_name"))
		{
			curname = PlayerPrefs.GetString("Loc_name");
		}
		else
		{
			curname = String.Empty;
		}

		if (PlayerPrefs.HasKey("Loc_country"))
		{
			curcountrynum = PlayerPrefs.GetInt("Loc_country");
		}

		if (PlayerPrefs.HasKey("Lo_BGVol"))
		{
			bgsoundvol = PlayerPrefs.GetFloat("Lo_BGVol");
			// The FX volume is read only when the BG volume key exists, because both are always
			// written together in the else branch.
			fxsoundvol = PlayerPrefs.GetFloat("Lo_FXVol");
		}
		else
		{
			PlayerPrefs.SetFloat("Lo_BGVol", bgsoundvol);
			PlayerPrefs.SetFloat("Lo_FXVol", fxsoundvol);
		}

		if (PlayerPrefs.HasKey("Lo_curTopView"))
		{
			topviewvalue = PlayerPrefs.GetInt("Lo_curTopView");
			if (topviewvalue == 1)
			{
				wastopview = true;
			}
			else
			{
				wastopview = false;
			}
		}
		else
		{
			wastopview = false;
		}

		if (PlayerPrefs.HasKey("Lo_tuison"))
		{
			if (PlayerPrefs.GetInt("Lo_tuison") == 1)
			{
				TutorialisOn = true;
			}
			else
			{
				TutorialisOn = false;
			}
		}
		else
		{
			TutorialisOn = true;
		}

		if (PlayerPrefs.HasKey("Lo_tunumlook"))
		{
			TutorialNumoflook = PlayerPrefs.GetInt("Lo_tunumlook");
		}
		else
		{
			TutorialNumoflook = 0;
		}

		if (PlayerPrefs.HasKey("Lo_BombSwitch"))
		{
			if (PlayerPrefs.GetInt("Lo_BombSwitch") == 1)
			{
				BombisOn = true;
			}
			else
			{
				BombisOn = false;
			}
		}
		else
		{
			BombisOn = false;
		}

		if (PlayerPrefs.HasKey("Lo_SandWatchSwitch"))
		{
			if (PlayerPrefs.GetInt("Lo_SandWatchSwitch") == 1)
			{
				TimmerisOn = true;
			}
			else
			{
				TimmerisOn = false;
			}
		}
		else
		{
			TimmerisOn = false;
		}

		// Coins are loaded before the daily bonus below, so the bonus is added to the saved
		// amount.
		if (PlayerPrefs.HasKey("Lo_coin"))
		{
			curCoin = PlayerPrefs.GetInt("Lo_coin");
		}

		if (PlayerPrefs.HasKey("Lo_RubyAddError"))
		{
			AddRubyinError = PlayerPrefs.GetInt("Lo_RubyAddError");
		}
		else
		{
			AddRubyinError = 0;
		}

		Int32 lastdate = 0;
		// A stored date that differs from today grants the bonus once and stores today; with the
		// defaults, 20 saved coins become 25. On the very first run only the date is stored and no
		// bonus is given.
		if (PlayerPrefs.HasKey("Lo_TodayBonusDate"))
		{
			lastdate = PlayerPrefs.GetInt("Lo_TodayBonusDate");
			if (lastdate == today)
			{
				TodayBonusIs = false;
			}
			else
			{
				PlayerPrefs.SetInt("Lo_TodayBonusDate", today);
				TodayBonusIs = true;
				curCoin += TodayBonusCoin;
				PlayerPrefs.SetInt("Lo_coin", curCoin);
			}
		}
		else
		{
			PlayerPrefs.SetInt("Lo_TodayBonusDate", today);
			TodayBonusIs = false;
		}

		Int32 DBscoreVersion = 0;
		// One-time migration: scores once stored as ints are rewritten as strings so the
		// Int64.Parse calls below can read them. The done flag is set only when Lo_score existed,
		// so this check repeats on each start until a score has been saved.
		if (!PlayerPrefs.HasKey("Lo_UpdateDone"))
		{
			if (PlayerPrefs.HasKey("Lo_score"))
			{
				DBscoreVersion = 0;
				DBscoreVersion = PlayerPrefs.GetInt("Lo_score");
				PlayerPrefs.SetString("Lo_score", DBscoreVersion.ToString());
				if (PlayerPrefs.HasKey("Lo_exaddscore"))
				{
					DBscoreVersion = PlayerPrefs.GetInt("Lo_exaddscore");
					PlayerPrefs.SetString("Lo_exaddscore", DBscoreVersion.ToString());
				}

				if (PlayerPrefs.HasKey("Lo_dpgettingscore"))
				{
					DBscoreVersion = PlayerPrefs.GetInt("Lo_dpgettingscore");
					PlayerPrefs.SetString("Lo_dpgettingscore", DBscoreVersion.ToString());
				}

				PlayerPrefs.SetInt("Lo_UpdateDone", 1);
			}
		}

		if (PlayerPrefs.HasKey("Lo_score"))
		{
			// Int64.Parse throws if the stored string is not a number, so these keys must always
			// hold plain digits.
			SavedLocalScore = Int64.Parse(PlayerPrefs.GetString("Lo_score"));
		}

		if (PlayerPrefs.HasKey("Lo_recentscore"))
		{
			SavedLocalRecentScore = Int64.Parse(PlayerPrefs.GetString("Lo_recentscore"));
		}

		if (PlayerPrefs.HasKey("Lo_exaddscore"))
		{
			exaddscore = Int64.Parse(PlayerPrefs.GetString("Lo_exaddscore"));
		}

		if (PlayerPrefs.HasKey("Lo_dpgettingscore"))
		{
			dpgettingscore = Int64.Parse(PlayerPrefs.GetString("Lo_dpgettingscore"));
		}

		// Moves the old int key to a string key and deletes it, so this branch runs at most once
		// per device.
		if (PlayerPrefs.HasKey("Lo_totalremainscore"))
		{
			totalremainpoint = PlayerPrefs.GetInt("Lo_totalremainscore");
			PlayerPrefs.SetString("Lo_totalremainscorefix", totalremainpoint.ToString());
			PlayerPrefs.DeleteKey("Lo_totalremainscore");
		}

		if (PlayerPrefs.HasKey("Lo_totalremainscorefix"))
		{
			totalremainpoint = Int64.Parse(PlayerPrefs.GetString("Lo_totalremainscorefix"));
		}
		else
		{
			totalremainpoint = 0;
		}

		if (PlayerPrefs.HasKey("Lo_CCollection"))
		{
			temparray = PlayerPrefs.GetString("Lo_CCollection");
			// Splits on a comma; a saved empty string gives an array with one empty entry, while a
			// missing key gives an empty array.
			ChCollection = (temparray.Split(","[0]));
		}
		else
		{
			ChCollection = new String[0];
		}

		if (PlayerPrefs.HasKey("Lo_SPCCollection"))
		{
			temparray = PlayerPrefs.GetString("Lo_SPCCollection");
			SpChCollection = (temparray.Split(","[0]));
		}
		else
		{
			SpChCollection = new String[0];
		}

		// These six flags are assigned only when their key exists; otherwise they keep whatever
		// value they already have.
		if (PlayerPrefs.HasKey("Lo_hook_new_on"))
		{
			if (PlayerPrefs.GetInt("Lo_hook_new_on") == 1)
			{
				hook_new_on = true;
			}
			else
			{
				hook_new_on = false;
			}
		}

		if (PlayerPrefs.HasKey("Lo_joy_new_on"))
		{
			if (PlayerPrefs.GetInt("Lo_joy_new_on") == 1)
			{
				joy_new_on = true;
			}
			else
			{
				joy_new_on = false;
			}
		}

		if (PlayerPrefs.HasKey("Lo_box_new_on"))
		{
			if (PlayerPrefs.GetInt("Lo_box_new_on") == 1)
			{
				box_new_on = true;
			}
			else
			{
				box_new_on = false;
			}
		}

		if (PlayerPrefs.HasKey("Lo_bg_new_on"))
		{
			if (PlayerPrefs.GetInt("Lo_bg_new_on") == 1)
			{
				bg_new_on = true;
			}
			else
			{
				bg_new_on = false;
			}
		}

		if (PlayerPrefs.HasKey("Lo_chupdateicon"))
		{
			if (PlayerPrefs.GetInt("Lo_chupdateicon") == 1)
			{
				doll_new_on = true;
			}
			else
			{
				doll_new_on = false;
			}
		}

		if (PlayerPrefs.HasKey("Lo_missionupdateicon"))
		{
			if (PlayerPrefs.GetInt("Lo_missionupdateicon") == 1)
			{
				mission_new_on = true;
			}
			else
			{
				mission_new_on = false;
			}
		}

		if (PlayerPrefs.HasKey("Lo_InvitationRecord"))
		{
			// Inverted: a stored 1 means the invitation was already recorded, so InvitationOn
			// becomes false.
			if (PlayerPrefs.GetInt("Lo_InvitationRecord") == 1)
			{
				InvitationOn = false;
			}
			else
			{
				InvitationOn = true;
			}
		}
		else
		{
			InvitationOn = true;
		}

		if (PlayerPrefs.HasKey("cur_NewMission_Num"))
		{
			curtMissionNum = PlayerPrefs.GetInt("cur_NewMission_Num");
			Debug.Log("curtMissionNum" + curtMissionNum);
		}
		else
		{
			curtMissionNum = 0;
		}

		if (PlayerPrefs.HasKey("cur_ClearedMissionNum"))
		{
			curtClearedMissionNum = PlayerPrefs.GetInt("cur_ClearedMissionNum");
			Debug.Log("curtClearedMissionNum" + curtClearedMissionNum);
		}
		else
		{
			// -1 means no mission has been cleared, distinct from mission 0 being cleared.
			curtClearedMissionNum = -1;
		}

		// Only sets the flag to true; it is never reset to false here.
		if (curtMissionNum == 19 && curtClearedMissionNum == 19)
		{
			AllMissionisDone = true;
		}
	}

	/// <summary>
	/// Sets the score cutline to the player's own world score, or to the lowest listed score when
	/// the rank is "out". The rank is 1-based: with curRankScoreData "900,750,600" and rank "2",
	/// the cutline is 750. A rank outside the list throws, and a non-numeric rank makes Int32.Parse
	/// throw.
	/// </summary>
	public virtual void UpdateWorldScoreCutLine()
	{
		if (curMyWorldRank == "out")
		{
			curWorldScoreCutLine = curLowScore;
		}
		else
		{
			String temptargetData = String.Empty;
			Int32 myrank = 0;
			temptargetData = curRankScoreData;
			String[] rankscores = (temptargetData.Split(","[0]));
			myrank = Int32.Parse(curMyWorldRank);
			curMyWorldScore = Int64.Parse(rankscores[myrank - 1]);
			curWorldScoreCutLine = curMyWorldScore;
		}
	}

	/// <summary>
	/// Values above 9999 are shown in whole thousands using integer division: 12345 gives "12K",
	/// 9999 stays "9999", and 10999 gives "10K".
	/// </summary>
	public virtual String NumDisplayManager(Int32 inputnum)
	{
		String tempoutput = String.Empty;
		if (inputnum > 9999)
		{
			tempoutput = String.Empty + (inputnum / 1000) + "K";
		}
		else
		{
			tempoutput = String.Empty + inputnum;
		}

		return tempoutput;
	}

	public virtual String ScoreDisplayManager(Int64 inputscore)
	{
		String tempoutput = String.Empty;
		// Groups digits in thousands using the current culture's separator; in a comma culture,
		// 1234567 gives "1,234,567", and 0 still prints "0" because of the final 0 in the pattern.
		tempoutput = string.Format("{0:#,###0}", inputscore);
		return tempoutput;
	}

	public virtual void Main()
	{
	}
}
