/*
 * Drives rounds of 3_MainGame, started from the main menu with chosen items and power-ups, and
 * checks setup, claw movement and grabbing, bombs, combo and multi-catch scoring, sand timers and
 * the bonus wave, pause, special dolls and missions. Round writes the chosen item ids and power-up
 * flags into BlackBox before loading the game scene. Step and Time read the private fields
 * gamestep and totaltimesec by reflection. Plain takes the doll that GameObject.Find returns and
 * clears its special flag. A catch is made by moving a doll to (-1.55, -1.5, -1.55), the prize
 * hole under the claw's home corner.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

public class RoundTests
{
	// The main menu's part: the round starts from 2_MainMenu with the chosen items and power-ups.
	static Play Round(string hook = "NewbiePick", string joy = "NewJoy", string box = "NewBox", bool bomb = false, bool timer = false)
	{
		Play p = new Play();
		p.Boot();
		p.Do("wait 3");
		BlackBox.curCrainID = hook;
		BlackBox.curJoystickID = joy;
		BlackBox.curBoxID = box;
		BlackBox.BombisOn = bomb;
		BlackBox.TimmerisOn = timer;
		// The items must be in BlackBox before this load so that the game scene's starters build
		// them.
		p.Do("load 3_MainGame", "wait 3");
		return p;
	}

	[Fact]
	public void SetUpBuildsTheChosenItemsShowsTheOrderListSpawnsDollsAndRunsTheTimer()
	{
		using (Play p = Round(hook: "IronClaw", joy: "JogMaster", box: "RoundBox", timer: true))
		{
			Hook_Starter hook = UnityEngine.Object.FindObjectOfType<Hook_Starter>();
			Assert.Equal("IronClaw", hook.sethookname);
			// IronClaw's side hinge spring is 4050.
			Assert.Equal(4050, GameObject.Find("SideHook").hingeJoint.spring.spring);
			Assert.Equal("JogMaster", UnityEngine.Object.FindObjectOfType<JoyStick_Starter>().setjoyname);
			// JogMaster turns on the jog shuttle, auto stop and the box top view together.
			Assert.True(Main_Ctrl.jogshuttle_enable && Main_Ctrl.autostop_enable && Main_Ctrl.maincrtl_boxtopview_enable);
			Assert.Equal("Catcher3D", UnityEngine.Object.FindObjectOfType<BG_Starter>().bgname);
			// A round starts with 10 or 11 dolls.
			Assert.InRange(UnityEngine.Object.FindObjectsOfType(typeof(Doll_Script)).Length, 10, 11);
			string texts = p.Do("touch OpenOrderListButton", "texts");
			Assert.Contains("OrderListMissionNumText: Mission No. 1", texts);
			Assert.Contains("ordernametext: Tuna Boy", texts);
			// The clock starts at 90 s plus the sand timer power-up's TimmerAddTime, shown as
			// minutes:seconds; for example, if TimmerAddTime were 15, then 105 s would show as
			// 1:45.
			int time = 90 + BlackBox.TimmerAddTime;
			Assert.Contains("UI_Timmer_Sc: " + time / 60 + ":" + (time % 60).ToString("D2"), texts);
			// The clock only runs after the joystick is first touched, so two seconds later it
			// shows two seconds less.
			p.Do("wait 3", "drag joystickhandle 0 0", "wait 2");
			Assert.Contains("UI_Timmer_Sc: " + time / 60 + ":" + (time % 60 - 2).ToString("D2"), p.Do("texts"));
			Assert.Empty(Engine.errors);
		}
	}

	// The first doll that a typed line finds, not made special by chance.
	static Doll_Script Plain()
	{
		Doll_Script d = GameObject.Find("Doll(Clone)").GetComponent<Doll_Script>();
		// Clearing im_sp makes the doll score its plain char_score, not the special multiple.
		d.im_sp = false;
		return d;
	}

	/// <summary>
	/// These tests treat gamestep 3 as the claw going down and gamestep 2 as the claw back home and
	/// ready for a new pick.
	/// </summary>
	static int Step(Main_Ctrl m) { return (int)typeof(Main_Ctrl).GetField("gamestep", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(m); }

	[Fact]
	public void TheJoystickStepsTheClawWithinItsLimitsTheJogSpinsItDragsTurnTheViewAndPickGrabs()
	{
		using (Play p = Round(joy: "JogMaster", box: "RoundBox"))
		{
			Main_Ctrl m = UnityEngine.Object.FindObjectOfType<Main_Ctrl>();
			Transform claw = m.hookupperlink;
			// A full down-left drag drives the claw to its limit of -1.55 on both x and z.
			p.Do("wait 4", "drag joystickhandle -100 -100", "wait 1");
			Assert.Equal(-1.55f, claw.position.x, 2);
			Assert.Equal(-1.55f, claw.position.z, 2);
			// Two right-and-up drags move it off that limit, further along x than along z.
			p.Do("drag joystickhandle 100 50", "drag joystickhandle 100 50", "wait 1");
			Assert.True(claw.position.x > -1.4f && claw.position.z > -1.5f && claw.position.z < claw.position.x);
			// Dragging the jog shuttle spins the claw's rotate point by between 5 and 30 degrees.
			p.Do("drag JogShuttle 0 40");
			Assert.InRange(m.hookrotatepoint.localEulerAngles.y, 5, 30);
			// Dragging the camera group 100 to the side turns the view by 90 degrees.
			p.Do("drag camergroup 100 0", "wait 2");
			Assert.Equal(90, m.camergroup.eulerAngles.y, 0);
			// A downward drag switches to the top view and tilts the camera to 35 degrees.
			p.Do("drag camergroup 0 -200", "wait 2");
			Assert.True(m.currenttopviewpos);
			Assert.Equal(35, m.camergroup.eulerAngles.x, 0);
			float x = claw.position.x;
			// Pick lowers the claw in step 3; a second later the claw has closed, and its pick
			// animation is held at speed 0.
			p.Do("touch pickbutton", "wait 1");
			Assert.Equal(3, Step(m));
			Assert.InRange(claw.position.y, 0.9f, 2);
			p.Do("wait 1");
			Assert.True(Main_Ctrl.hookisgrap);
			Assert.Equal(0, Main_Ctrl.pickingani["pickani"].speed);
			p.Do("wait 3");
			// The joystick stops by itself: an empty claw opens where it was raised.
			Assert.Equal(2, Step(m));
			Assert.Equal(4, claw.position.y, 1);
			Assert.Equal(x, claw.position.x, 2);
			// Speed -1 plays the pick animation backwards, which opens the claw.
			Assert.Equal(-1f, Main_Ctrl.pickingani["pickani"].speed);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void WithoutAutoStopTheClawStopsOnADollThenRewindsHomeAndOpens()
	{
		using (Play p = Round())
		{
			Main_Ctrl m = UnityEngine.Object.FindObjectOfType<Main_Ctrl>();
			Transform claw = m.hookupperlink;
			p.Do("wait 4", "drag joystickhandle 100 100", "drag joystickhandle 100 100", "wait 1");
			// A doll is placed under the claw at height 1.5 so that the lowering claw hits it;
			// Invariant keeps '.' as the decimal sign in the command text.
			p.Do(FormattableString.Invariant($"move Doll(Clone) {claw.position.x} 1.5 {claw.position.z}"), "touch pickbutton");
			// Layers 8 and 9 collide while the claw drops, and they ignore each other again once
			// it is home.
			Assert.False(Physics.GetIgnoreLayerCollision(8, 9));
			p.Do("wait 1");
			Assert.True(Main_Ctrl.hookcollided);
			// The claw stops on the doll, between heights 2.5 and 3.5, instead of going lower.
			Assert.InRange(claw.position.y, 2.5f, 3.5f);
			p.Do("wait 7");
			Assert.Equal(2, Step(m));
			// Without auto stop, the claw rewinds to its home corner at height 4 and then opens.
			Assert.Equal(new Vector3(-1.55f, 4, -1.55f), claw.position);
			Assert.Equal(-1f, Main_Ctrl.pickingani["pickani"].speed);
			Assert.True(Physics.GetIgnoreLayerCollision(8, 9));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void PickPressedAsSoonAsTheClawIsHomeAgainLowersIt()
	{
		using (Play p = Round())
		{
			Main_Ctrl m = UnityEngine.Object.FindObjectOfType<Main_Ctrl>();
			p.Do("wait 4", "touch pickbutton", "wait 1");
			while (Step(m) != 2) Engine.Frame();
			p.Do("touch pickbutton");
			Assert.Equal(3, Step(m));
			Assert.False(Physics.GetIgnoreLayerCollision(8, 9));
		}
	}

	[Fact]
	public void ABombExplodesAfterItsFuseAndPushesTheDolls()
	{
		using (Play p = Round(bomb: true))
		{
			int bombs = BlackBox.NumofBomb;
			Assert.True(bombs > 0);
			// Using a bomb takes one from the count and marks the bomb not ready until its fuse
			// ends.
			p.Do("wait 4", "touch bombbutton");
			Assert.NotNull(GameObject.Find("Bomb(Clone)"));
			Assert.Contains("numofbombtext: " + (bombs - 1), p.Do("texts"));
			Assert.False(BlackBox.BombisReady);
			Rigidbody doll = GameObject.Find("Doll(Clone)").rigidbody;
			// The dolls are at rest before the blast.
			Assert.Equal(Vector3.zero, doll.velocity);
			// After 2.2 s the fuse has ended: the bomb is ready again, and the doll has been
			// pushed to a speed above 1.
			p.Do("wait 2.2");
			Assert.True(BlackBox.BombisReady);
			Assert.True(doll.velocity.magnitude > 1);
			p.Do("wait 3");
			// The bomb object is gone a few seconds after the blast.
			Assert.Null(GameObject.Find("Bomb(Clone)"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void DollsInTheHoleScoreWithComboAndMultiJoinTheCollectionAndShowOnTheHud()
	{
		using (Play p = Round())
		{
			p.Do("wait 4");
			Doll_Script a = Plain(), b;
			// Doll a is destroyed in the hole, so it compares equal to null as a Unity object, but
			// its fields can still be read afterwards.
			p.Do("move Doll(Clone) -1.55 -1.5 -1.55", "wait 0.5");
			Assert.True(a == null);
			// The next doll found is the one used for the second catch.
			b = Plain();
			int points = a.char_score + b.char_score;
			p.Do("move Doll(Clone) -1.55 -1.5 -1.55", "wait 2");
			// Two catches: a combo of 2 (2 x 2 x 1000) and, within two seconds, a multi-catch of 2 (10^4).
			Assert.Contains("UI_Score_Sc: " + (points + 4000 + 10000).ToString("#,###0"), p.Do("texts"));
			// The caught doll's name is added to the comma-separated collection list in
			// PlayerPrefs.
			Assert.Contains(b.names, PlayerPrefs.GetString("Lo_CCollection").Split(','));
			Assert.Equal(2, Generator.numoffall);
			Assert.Empty(Engine.errors);
		}
	}

	static int Time(Score_Logic s) { return (int)typeof(Score_Logic).GetField("totaltimesec", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(s); }

	[Fact]
	public void ASandTimerAndABonusWaveAddTimeAndTheWaveRefills()
	{
		using (Play p = Round(timer: true))
		{
			Generator gen = UnityEngine.Object.FindObjectOfType<Generator>();
			// A sand timer is created when the round did not spawn one.
			if (GameObject.Find("SandTimmer(Clone)") == null) UnityEngine.Object.Instantiate(gen.sandtimmeritem);
			// Catching the sand timer adds TimmerAddTime a second time, on top of the power-up.
			p.Do("wait 4", "move SandTimmer(Clone) -1.55 -1.5 -1.55", "wait 0.1");
			// The last made fall first, so that the refill's ids do not simply count on from the first.
			UnityEngine.Object[] dolls = UnityEngine.Object.FindObjectsOfType(typeof(Doll_Script));
			// Eight dolls in the hole trigger the bonus wave and its 15 extra seconds.
			for (int i = 0; i < 8; i++)
			{
				((Doll_Script)dolls[dolls.Length - 1 - i]).transform.position = new Vector3(-1.55f, -1.5f, -1.55f);
				p.Do("wait 0.1");
			}
			Assert.Contains("BONUS TIME +15 sec.", p.Do("texts"));
			// The refill holds the joystick until it is done.
			p.Do("wait 2", "drag joystickhandle 0 0", "wait 1");
			// The expected time is 90 s, plus TimmerAddTime twice (for the power-up and the caught
			// sand timer), plus the 15 s bonus, minus the one second that ran after the joystick
			// was touched.
			Assert.Equal(90 + 2 * BlackBox.TimmerAddTime + 15 - 1, Time(UnityEngine.Object.FindObjectOfType<Score_Logic>()));
			Assert.InRange(GameObject.FindObjectsOfType(typeof(Doll_Script)).Length, 10, 11);
			// The refill's dolls take the ids of the dolls that fell.
			foreach (Doll_Script d in UnityEngine.Object.FindObjectsOfType(typeof(Doll_Script))) Assert.True(d.myidnum <= gen.GenNum || d.myidnum == 100);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void EscapePausesTheRoundAndItsOLeavesForTheMainMenu()
	{
		using (Play p = Round())
		{
			Score_Logic score = UnityEngine.Object.FindObjectOfType<Score_Logic>();
			// Escape pauses the round once it has started, and the clock holds while the round is
			// paused.
			p.Do("wait 4", "drag joystickhandle 0 0", "key escape");
			Assert.True(BlackBox.pausegame);
			int left = Time(score);
			p.Do("wait 2");
			Assert.Equal(left, Time(score));
			// The x button resumes the round and closes the exit popup.
			p.Do("touch exitpopup.xbutton");
			Assert.False(BlackBox.pausegame);
			Assert.Null(GameObject.Find("exitpopup.group"));
			// The O button leaves for the main menu and writes Lo_curTopView as 0.
			p.Do("wait 2", "key escape", "touch exitpopup.obutton", "wait 1");
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
			Assert.Equal(0, PlayerPrefs.GetInt("Lo_curTopView", -1));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void ASpecialDollScoresAHundredTimesAndJoinsTheSpecialCollection()
	{
		using (Play p = Round())
		{
			Doll_Script d = Plain();
			// A special doll scores 100 times its char_score, becomes the special collection's
			// only entry, and is counted in speccounter.
			d.im_sp = true;
			p.Do("wait 4", "move Doll(Clone) -1.55 -1.5 -1.55", "wait 2");
			Assert.Contains("UI_Score_Sc: " + (100 * d.char_score).ToString("#,###0"), p.Do("texts"));
			Assert.Equal(d.names, PlayerPrefs.GetString("Lo_SPCCollection"));
			Assert.Equal(1, Score_Logic.speccounter);
		}
	}

	[Fact]
	public void TheMissionCountsDownToCompleteAndIsSaved()
	{
		using (Play p = Round())
		{
			Generator gen = UnityEngine.Object.FindObjectOfType<Generator>();
			Vector3 hole = new Vector3(-1.55f, -1.5f, -1.55f);
			for (int i = 0; i < 3; i++)
			{
				Assert.False(BlackBox.mission_new_on);
				// Model i is dropped straight into the hole, which brings order i's remaining
				// count to 0 and ticks its V mark; the mission stays open until all three are
				// done.
				UnityEngine.Object.Instantiate(gen.model[i], hole, Quaternion.identity);
				p.Do("wait 0.5");
				Assert.Equal("0", BlackBox.MissionQantList[i]);
				Assert.True(Main_Ctrl.GenOrderLists[i].GetComponent<Mission_Oder_Block>().Vmark.enabled);
			}
			// After the third model the mission is complete: its badge flag is set, cleared
			// mission number 0 is saved, and the update icon is flagged.
			Assert.True(BlackBox.mission_new_on);
			Assert.Equal(0, PlayerPrefs.GetInt("cur_ClearedMissionNum", -1));
			Assert.Equal(1, PlayerPrefs.GetInt("Lo_missionupdateicon"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void TheComboGrowsAcrossCatchesUntilTwoPicksInARowCatchNothing()
	{
		using (Play p = Round())
		{
			p.Do("wait 4");
			int points = Plain().char_score;
			// The first catch scores its plain points; the second adds 2 x 2 x 1000 for a combo of
			// 2.
			p.Do("move Doll(Clone) -1.55 -1.5 -1.55", "wait 3");
			points += Plain().char_score + 2 * 2 * 1000;
			p.Do("move Doll(Clone) -1.55 -1.5 -1.55", "wait 3");
			Assert.Contains("combo_dp_Sc: Combo X2", p.Do("texts"));
			// showdpscore also carries scorescramble, so the offset is taken off before comparing.
			Assert.Equal(points, Score_Logic.showdpscore - BlackBox.scorescramble);
			// Two picks in a row that catch nothing end the combo; the wait of 6 lets the first
			// pick return home.
			p.Do("touch pickbutton", "wait 6", "touch pickbutton", "wait 1");
			Assert.Contains("combo_dp_Sc: \n", p.Do("texts").Replace("\r", ""));
			// After the reset, a catch adds only its plain points.
			points += Plain().char_score;
			p.Do("move Doll(Clone) -1.55 -1.5 -1.55", "wait 3");
			Assert.Equal(points, Score_Logic.showdpscore - BlackBox.scorescramble);
		}
	}
}
