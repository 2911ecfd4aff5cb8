/*
 * Plays short rounds to their end and checks the score breakdown popup and what follows it: naming
 * a world score on the on-screen keyboard, the plain return to the menu, mission and level-up
 * popups, item unlocks, and the connection-failure retry. Round sets BlackBox values before
 * loading 3_MainGame and waits until Score_Logic.gameover is set. Type turns a string into the
 * keyboard's button touches. Each test then reads the texts dump, BlackBox fields and PlayerPrefs
 * to see what was shown, saved and sent.
 */
using UnityEngine;
using Xunit;

public class RoundEndTests
{
	// A new player's round of 3 s (the timer starts from BlackBox.giventime), played to its score breakdown; a caught doll is one
	// put in the prize hole. The menu it goes back to is quiet: the tutorial already seen and no invitation asked.
	static Play Round(bool caught, int level = 1, bool levelup = false)
	{
		Play p = new Play();
		PlayerPrefs.SetInt("Lo_tunumlook", 1);
		PlayerPrefs.SetInt("Lo_InvitationRecord", 1);
		p.Boot();
		p.Do("wait 3");
		// These values are set between the first boot and the game scene load, so the round that
		// follows reads them.
		BlackBox.giventime = 3;
		BlackBox.curLevel = level;
		// Setting exaddscore to LvlClearPoint makes this round end in a level-up.
		if (levelup) BlackBox.exaddscore = BlackBox.LvlClearPoint;
		// The round's clock only runs once the joystick is touched, so the drag at 0 0 starts it
		// after the scene has had 6 s to settle.
		p.Do("load 3_MainGame", "wait 6", "drag joystickhandle 0 0");
		// Moving a doll to this point, the prize hole, counts as a catch.
		if (caught) p.Do("move Doll(Clone) -1.55 -1.5 -1.55");
		// Twenty seconds covers the 3 s round and the end-of-round tally.
		p.Do("wait 20");
		Assert.True(Score_Logic.gameover);
		return p;
	}

	// Types on the on-screen keyboard: digits on the number pad, letters (upper case unless shift is on) and spaces.
	static void Type(Play p, string s)
	{
		foreach (char c in s)
			p.Do(c == ' ' ? "touch popup.KeyBoardPop.space_bt" : char.IsDigit(c) ? "touch popup.KeyBoardPop.num_bt." + "1234567890".IndexOf(c)
				: "touch popup.KeyBoardPop.key_bt." + "QWERTYUIOPASDFGHJKLZXCVBNM".IndexOf(char.ToUpper(c)));
	}

	[Fact]
	public void NewWorldScoreIsNamedOnTheKeyboardSentAndShownInTheMenusRanking()
	{
		using (Play p = Round(true))
		{
			// curscore carries BlackBox.scorescramble on top of the score, so the real score is
			// their difference.
			long score = BlackBox.curscore - BlackBox.scorescramble;
			Assert.True(score > 0);
			string t = p.Do("texts");
			Assert.Contains("popup.scorecalpop.totalscoretxt: " + score, t);
			Assert.Contains("popup.scorecalpop.poptext: NEW WORLD SCORE", t);
			// The breakdown's enter button opens the name input, and its name area opens the
			// keyboard.
			p.Do("touch popup.scorecalpop.enterbutton", "touch popup.nameInputPop.namearea_button");
			Type(p, "KIM");
			p.Do("touch popup.KeyBoardPop.enter_bt", "touch popup.nameInputPop.enterbutton", "wait 3");
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
			t = p.Do("texts");
			Assert.Contains("nametxt: KIM", t);
			Assert.Contains("scoretxt: " + score, t);
			// This is the only score on the server, so it ranks first.
			Assert.Equal("1", BlackBox.curMyWorldRank);
			Assert.Equal(score.ToString(), PlayerPrefs.GetString("Lo_score"));
			Assert.Equal("KIM", PlayerPrefs.GetString("Loc_name"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void KeyboardKeepsNamesTo15CharactersAndCodesTo4DigitsWithTheirFlag()
	{
		using (Play p = Round(true))
		{
			p.Do("touch popup.scorecalpop.enterbutton", "touch popup.nameInputPop.namearea_button");
			Type(p, "AB");
			p.Do("touch popup.KeyBoardPop.shift_bt");
			// After AB, shift switches letters to lower case. Of "cd 12345678901", only 15
			// characters in all fit, so the final 1 is dropped, leaving "ABcd 1234567890".
			Type(p, "cd 12345678901");
			// Back removes the 0 and leaves 14 characters, so of "ef" only the e fits.
			p.Do("touch popup.KeyBoardPop.back_bt");
			Type(p, "ef");
			string t = p.Do("texts");
			Assert.Contains("popup.nameInputPop.nametxt: ABcd 123456789e", t);
			// Shift is still on, so the first letter key shows a lower-case q.
			Assert.Contains("popup.KeyBoardPop.key_bt.0: q", t);
			p.Do("touch popup.KeyBoardPop.enter_bt", "touch popup.nameInputPop.ccodearea_button");
			// Code 82 selects flag entry 95.
			Type(p, "82");
			FlagPanScript flag = GameObject.Find("popup.nameInputPop.flag1_button").GetComponent<FlagPanScript>();
			Assert.Equal(95, flag.countrynum);
			// Only four digits fit, so 821 and 8212 are kept and the 3 is dropped; no flag matches
			// 8212, so countrynum falls to 0.
			Type(p, "123");
			Assert.Contains("popup.nameInputPop.ccodetxt: 8212", p.Do("texts"));
			Assert.Equal(0, flag.countrynum);
			// An unknown code gives way to the one shown before.
			p.Do("touch popup.KeyBoardPop.enter_bt");
			Assert.Contains("popup.nameInputPop.ccodetxt: 1", p.Do("texts"));
			// Typing 82 again brings back flag 95, which is saved along with the name.
			p.Do("touch popup.nameInputPop.ccodearea_button");
			Type(p, "82");
			p.Do("touch popup.KeyBoardPop.enter_bt", "touch popup.nameInputPop.enterbutton", "wait 3");
			Assert.Equal("ABcd 123456789e", PlayerPrefs.GetString("Loc_name"));
			Assert.Equal(95, PlayerPrefs.GetInt("Loc_country"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void PlainRoundGoesBackToTheMenu()
	{
		using (Play p = Round(false))
		{
			// With no catch, the breakdown popup's headline is empty.
			Assert.Contains("popup.scorecalpop.poptext: \n", p.Do("texts").Replace("\r", ""));
			p.Do("touch popup.scorecalpop.enterbutton", "wait 1");
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
			// The recent score is saved as 0, and no best score key is written.
			Assert.Equal("0", PlayerPrefs.GetString("Lo_recentscore"));
			Assert.False(PlayerPrefs.HasKey("Lo_score"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void ClearedMissionShowsItsPopupWhoseIconOpensTheMissionTab()
	{
		using (Play p = Round(false))
		{
			// MissionComplete is called directly so that the mission popup follows the breakdown.
			UnityEngine.Object.FindObjectOfType<Score_Logic>().MissionComplete();
			p.Do("touch popup.scorecalpop.enterbutton");
			Assert.Contains("popup.mission.message: Mission completed.", p.Do("texts"));
			p.Do("touch popup.mission.iconbutton", "wait 1");
			Assert.Equal("5_Collection", Application.loadedLevelName);
			// The icon opens the collection on its mission tab, not on the character tab.
			Assert.NotNull(GameObject.Find("mi_tab_group"));
			Assert.Null(GameObject.Find("ch_tab_group"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void LevelUpSendsNineShowsTheRewardsAndRaisesTheMenusLevel()
	{
		// Starts at level 6 with a forced level-up, so the round ends at level 7.
		using (Play p = Round(false, 6, true))
		{
			int ruby = BlackBox.curRuby, coin = BlackBox.curCoin;
			Assert.Contains("popup.scorecalpop.poptext: LEVEL UP", p.Do("texts"));
			p.Do("touch popup.scorecalpop.enterbutton", "wait 1");
			string t = p.Do("texts");
			Assert.Contains("popup.lvluppop.curLevelnum: 7", t);
			// Level 7's rewards are index 4 of the server settings' LevelRuby and LevelCoin
			// arrays, and they are added to both the in-memory and the saved totals.
			Assert.Contains("popup.lvluppop.rubyaddnum: + " + GameServer.Settings.LevelRuby[4], t);
			Assert.Contains("popup.lvluppop.coinaddnum: + " + GameServer.Settings.LevelCoin[4], t);
			// Reaching level 7 unlocks no item, unlike level 2 in the next test.
			Assert.DoesNotContain("popup.ItemUnlockPop", t);
			Assert.Equal(ruby + GameServer.Settings.LevelRuby[4], BlackBox.curRuby);
			Assert.Equal(coin + GameServer.Settings.LevelCoin[4], PlayerPrefs.GetInt("Lo_coin"));
			// The extra score that forced the level-up is cleared once it has been used.
			Assert.Equal("0", PlayerPrefs.GetString("Lo_exaddscore"));
			p.Do("touch popup.lvluppop.XButton", "wait 1");
			Assert.Contains("LevelNum_Txt: 7", p.Do("texts"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void LevelThatUnlocksAnItemShowsTheUnlockPopupWhoseButtonOpensTheShop()
	{
		using (Play p = Round(false, 1, true))
		{
			p.Do("touch popup.scorecalpop.enterbutton", "wait 1");
			Assert.Contains("popup.ItemUnlockPop.messagetxt: Item Unlocked", p.Do("texts"));
			// Level 2 unlocks a hook, so only the hook badge is set, both in BlackBox and in
			// PlayerPrefs.
			Assert.True(BlackBox.hook_new_on);
			Assert.False(BlackBox.joy_new_on);
			Assert.Equal(1, PlayerPrefs.GetInt("Lo_hook_new_on"));
			p.Do("touch popup.ItemUnlockPop.unlockbutton", "wait 1");
			Assert.Equal("4_StoreScene", Application.loadedLevelName);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void NetworkErrorOffersExitAndRetrySendsAgainOnceTheServerIsBack()
	{
		using (Play p = Round(false, 1, true))
		{
			// The server is stopped before the breakdown is confirmed, so the level-up request
			// fails.
			p.server.Stop();
			p.Do("touch popup.scorecalpop.enterbutton", "wait 1");
			Assert.Contains("popup.messagepop.messagetxt: Connection Fail", p.Do("texts"));
			// Closing the failure message asks whether to exit; declining with x leaves the
			// message's retry button to be touched.
			p.Do("touch popup.messagepop.XButton");
			Assert.NotNull(GameObject.Find("popup.exitpop.o_button"));
			p.Do("touch popup.exitpop.x_button");
			p.server.Start();
			p.Do("touch popup.messagepop.retryButton", "wait 2");
			Assert.Contains("popup.lvluppop.curLevelnum: 2", p.Do("texts"));
			int coin = BlackBox.curCoin;
			p.Do("touch popup.lvluppop.XButton", "wait 1");
			// The reboot shows that the new level and coin total were saved, not only held in
			// memory.
			p.Boot();
			p.Do("wait 3");
			Assert.Equal(2, BlackBox.curLevel);
			Assert.Equal(coin, BlackBox.curCoin);
			Assert.Empty(Engine.errors);
		}
	}
}
