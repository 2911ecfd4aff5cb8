/*
 * Checks the main menu scene end to end against the in-process game server: header, ranking board,
 * profiles, invitation codes, coin exchange, power-up toggles, round start, options, daily bonus
 * and exit. Menu puts other players on the server before booting, so the board is filled when the
 * menu first loads. By default it also marks the tutorial seen and the invitation asked, which
 * keeps those popups from opening at start. Other talks to the server over HTTP directly, and
 * command 15 returns a player's invitation code. Tests that change PlayerPrefs call Boot again, so
 * the game starts over and reads them.
 */
using System;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	// The main menu of a new player, after others on the ranking board (the n-th with score 100n); quiet: the tutorial already seen and no invitation asked.
	static Play Menu(bool quiet = true, params string[] others)
	{
		Play p = new Play();
		for (int i = 0; i < others.Length; i++) Other(p, others[i], 100 * (i + 1));
		if (quiet) { PlayerPrefs.SetInt("Lo_tunumlook", 1); PlayerPrefs.SetInt("Lo_InvitationRecord", 1); }
		p.Boot();
		p.Do("wait 3");
		Assert.Equal("2_MainMenu", Application.loadedLevelName);
		return p;
	}

	/// <summary>
	/// Blocks on the async request with Result and returns the response body for the query appended
	/// to the server URL.
	/// </summary>
	static string Get(Play p, string query) { using (HttpClient c = new HttpClient()) return c.GetStringAsync(p.server.Url + "?" + query).Result; }

	// Another player on the server, with a best score on the board when score > 0; returns the appid.
	static string Other(Play p, string name, long score)
	{
		// Command 0 with appid none answers with a new appid as its first comma-separated field.
		string id = Get(p, "command=0&appid=none").Split(',')[0];
		// The two zeros match the nccode and nhistory values sent below; for example id 7, score
		// 100 and name P1 give 7100P100.
		string plain = id + score + name + "00";
		// The signature is the lowercase hex MD5 of that text followed by 8, the command number
		// used below, and the server's secret key.
		string hash = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(plain + "8" + GameServer.Settings.SecretKey)));
		// A score of 0 posts nothing, so the player exists but has no board entry, as the
		// invitation test needs for Fay.
		if (score > 0) Get(p, "command=8&appid=" + id + "&nscore=" + score + "&nname=" + name + "&nccode=0&nhistory=0&hash=" + hash);
		return id;
	}

	static void Type(Play p, string digits)
	{
		// Keypad buttons 0 to 8 stand for digits 1 to 9 and button 9 for 0; for example '3' gives
		// '3' - '1' = 2 and touches num_bt.2.
		foreach (char c in digits) p.Do("touch popup.keybpop.num_bt." + (c == '0' ? 9 : c - '1'));
	}

	[Fact]
	public void HeaderShowsServerAndSavedValues()
	{
		using (Play p = Menu())
		{
			PlayerPrefs.SetInt("Lo_UpdateDone", 1);
			PlayerPrefs.SetString("Loc_name", "Ann");
			PlayerPrefs.SetInt("Lo_coin", 12345);
			PlayerPrefs.SetString("Lo_score", "1234567");
			PlayerPrefs.SetString("Lo_recentscore", "56");
			PlayerPrefs.SetString("Lo_dpgettingscore", "250");
			PlayerPrefs.SetInt("Lo_hook_new_on", 1);
			// Booting again makes the game read the values written above.
			p.Boot();
			string t = p.Do("wait 3", "texts");
			// Coins 12345 show abbreviated as 12K, and the best score 1234567 shows with thousands
			// separators.
			foreach (string s in new[] { "youtext: Ann", "RubyNum_Android_Txt: X 10", "CoinNum_Android_Txt: X 12K", "LevelNum_Txt: 1", "MyExPercent: 25%", "YouJustGotScoretxt: 56", "YourBestScoretxt: 1,234,567" })
				Assert.Contains(s, t);
			MainMenu_Center mm = UnityEngine.Object.FindObjectOfType<MainMenu_Center>();
			// The item unlock icon follows the hook flag saved above, while the
			// character-collection icon stays off.
			Assert.True(mm.Item_UnLock_Icon.enabled);
			Assert.False(mm.CC_UnLock_Icon.enabled);
			// The App Store build shows its own menu's totals.
			p.Boot(false);
			// Boot(false) above skipped the first frame, so the market is switched before the
			// scene's first frame runs during the wait.
			Scenes.Market(SelectMarket.IOS_AppStore);
			t = p.Do("wait 3", "texts");
			Assert.Contains("RubyNum_IOS_Txt: X 10", t);
			Assert.Contains("CoinNum_IOS_Txt: X 12K", t);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void RankingRowsComeFromTheBoardAndScrollByDrag()
	{
		// The eight others get scores 100 to 800, P8 the highest.
		using (Play p = Menu(true, "P1", "P2", "P3", "P4", "P5", "P6", "P7", "P8"))
		{
			string t = p.Do("texts");
			Assert.Contains("nametxt: P8", t);
			Assert.Contains("scoretxt: 800", t);
			// The board lists the best score first, so P8's row comes before P1's.
			Assert.True(t.IndexOf("nametxt: P8") < t.IndexOf("nametxt: P1"));
			Assert.NotNull(GameObject.Find("rank8"));
			float y = GameObject.Find("rank4").transform.position.y;
			// After the drag and two seconds, row 4 must have risen by more than the 20 dragged.
			p.Do("drag Scroll_Touch_Area 0 20", "wait 2");
			Assert.True(GameObject.Find("rank4").transform.position.y > y + 20);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void ProfilesOfSelfWithInvitationCodeAndOfAnotherPlayer()
	{
		using (Play p = Menu(true, "Bob", "Cy"))
		{
			// Opens the player's own profile and asks for an invitation code.
			p.Do("touch mainUserInfoButton", "wait 1", "touch popup.userinfopop.invgenbutton", "wait 1");
			string t = p.Do("texts");
			Assert.Contains("popup.userinfopop.NameText: YOU", t);
			Assert.Contains("popup.userinfopop.HookNameText: NewbiePick", t);
			// The code shown must be the one the server returns for this player's appid.
			Assert.Contains("popup.userinfopop.invgentext: " + Get(p, "command=15&appid=" + BlackBox.curAppId), t);
			Assert.True(GameObject.Find("profileInvitationGroup") != null);
			// Bob scored 100 and Cy 200, so with the best first Bob is on rank2.
			p.Do("touch popup.userinfopop.xbutton", "touch rank2/userinfobutton", "wait 1");
			t = p.Do("texts");
			Assert.Contains("popup.userinfopop.NameText: Bob", t);
			Assert.Contains("popup.userinfopop.BestScoreText: 100", t);
			Assert.Null(GameObject.Find("profileInvitationGroup"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void InvitationCodeIsTypedOnTheKeypadSkippedOrRewarded()
	{
		using (Play p = Menu(false))
		{
			// Fay has score 0, so she is on the server but not on the board.
			string friend = Other(p, "Fay", 0), code = Get(p, "command=15&appid=" + friend);
			// With quiet off, closing the first popup brings up the invitation input.
			p.Do("touch popup.xbutton");
			Assert.Contains("popup.invinputpop.titletext: Input the invitation code", p.Do("texts"));
			// A lone 9 is not a valid code.
			Type(p, "9");
			p.Do("touch popup.invinputpop.confirmbutton", "wait 1");
			Assert.Contains("popup.invinputpop.titletext: The Code is invalid", p.Do("texts"));
			// Erases the typed 9 before the real code is entered.
			p.Do("touch popup.keybpop.back_bt");
			Type(p, code);
			p.Do("touch popup.invinputpop.confirmbutton", "wait 1");
			Assert.Contains("popup.invBonusPop.messagetext: Benefits of invitation Get 5rubies!", p.Do("texts"));
			Assert.Equal(1, PlayerPrefs.GetInt("Lo_InvitationRecord"));
			// 15 is the 10 rubies a new player starts with, as the header test shows, plus the 5
			// of the bonus.
			Assert.Equal(15, BlackBox.curRuby);
			// The friend's next start shows and applies the bonus that this code gave.
			PlayerPrefs.DeleteAll();
			// After wiping all saves, the next boot plays as Fay.
			PlayerPrefs.SetString("Lo_Appid", friend);
			p.Boot();
			p.Do("wait 3", "touch popup.xbutton");
			Assert.True(GameObject.Find("popup.invBonusPop.group") != null);
			p.Do("touch popup.invBonusPop.confirmbutton");
			// Fay also ends with 10 plus the 5 bonus rubies.
			Assert.Contains("RubyNum_Android_Txt: X 15", p.Do("texts"));
			// Another new player skips.
			PlayerPrefs.DeleteAll();
			// With every save wiped again, this boot is a new player who skips the code, and
			// skipping also records the invitation as asked.
			p.Boot();
			p.Do("wait 3", "touch popup.xbutton", "touch popup.invinputpop.skipbutton");
			Assert.Null(GameObject.Find("popup.invinputpop.group"));
			Assert.Equal(1, PlayerPrefs.GetInt("Lo_InvitationRecord"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void RubiesAreExchangedForCoins()
	{
		using (Play p = Menu())
		{
			// Exchange button 1 costs CoinExchangeRuby[1] rubies and takes the coins from the
			// starting 20 to 120.
			p.Do("touch CoinAdd_Button", "touch popup.coinadd.coinex_button.1", "wait 1");
			Assert.Contains("CoinNum_Android_Txt: X 120", p.Do("texts"));
			Assert.Equal(120, PlayerPrefs.GetInt("Lo_coin"));
			Assert.Equal(GameServer.Settings.StartRuby - GameServer.Settings.CoinExchangeRuby[1], BlackBox.curRuby);
			Assert.Null(GameObject.Find("popup.coinadd.group"));
		}
	}

	[Fact]
	public void NotEnoughRubiesAsksToBuyRubiesAndKeepsTheCoins()
	{
		using (Play p = Menu())
		{
			// Button 2 costs more rubies than a new player has, so nothing is exchanged.
			p.Do("touch CoinAdd_Button", "touch popup.coinadd.coinex_button.2", "wait 1");
			Assert.Contains("popup.askpop.messagetxt: You Don't Have Enough Ruby.", p.Do("texts"));
			Assert.True(UnityEngine.Object.FindObjectOfType<MainMenu_Center>().popup.askpop.charge_ruby);
			Assert.Equal(20, BlackBox.curCoin);
			Assert.Equal(GameServer.Settings.StartRuby, BlackBox.curRuby);
			Assert.Null(GameObject.Find("popup.coinadd.group"));
		}
	}

	[Fact]
	public void BombAndTimerTogglesAreSaved()
	{
		using (Play p = Menu())
		{
			p.Do("touch Bomb_Button", "touch Timmer_Button");
			Assert.True(BlackBox.BombisOn && BlackBox.TimmerisOn);
			Assert.Equal(1, PlayerPrefs.GetInt("Lo_BombSwitch"));
			Assert.Equal(1, PlayerPrefs.GetInt("Lo_SandWatchSwitch"));
			p.Do("touch Bomb_Button");
			Assert.False(BlackBox.BombisOn);
			Assert.Equal(0, PlayerPrefs.GetInt("Lo_BombSwitch"));
		}
	}

	[Fact]
	public void StartPaysACoinAndLoadsTheRound()
	{
		using (Play p = Menu())
		{
			p.Do("touch Start_Button", "wait 1");
			Assert.Equal("3_MainGame", Application.loadedLevelName);
			// Starting the round without power-ups takes 1 of the 20 starting coins.
			Assert.Equal(19, PlayerPrefs.GetInt("Lo_coin"));
		}
	}

	[Fact]
	public void RoundPriceCountsBothPowerUpsAndTooFewCoinsAskToExchange()
	{
		using (Play p = Menu())
		{
			p.Do("touch Bomb_Button", "touch Timmer_Button");
			// Coins exactly equal to both power-up costs are still too few: after one more coin
			// the round starts and leaves 0, so the price is both costs plus 1.
			BlackBox.curCoin = BlackBox.Bomb_Coin_Cost + BlackBox.Timmer_Coin_Cost;
			p.Do("touch Start_Button", "wait 1");
			Assert.Contains("popup.askpop.messagetxt", p.Do("texts"));
			p.Do("touch popup.askpop.obutton");
			Assert.True(GameObject.Find("popup.coinadd.group") != null);
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
			p.Do("touch popup.coinadd.xbutton");
			BlackBox.curCoin++;
			p.Do("touch Start_Button", "wait 1");
			Assert.Equal("3_MainGame", Application.loadedLevelName);
			Assert.Equal(0, PlayerPrefs.GetInt("Lo_coin"));
		}
	}

	[Fact]
	public void OptionsSaveVolumesAndTutorialSettingAndShowTheTutorial()
	{
		using (Play p = Menu())
		{
			p.Do("touch Speaker_Button", "drag popup.speaker.bgm_vol_ctrl_line 10 0", "touch popup.speaker.fx_min_button", "touch popup.speaker.Off_button", "touch popup.speaker.xbutton");
			// The volume from the drag is checked to three decimals; the fx minimum button sets 0
			// and the off button saves the tutorial setting as 0.
			Assert.Equal(9f / 38 + 0.5f, PlayerPrefs.GetFloat("Lo_BGVol"), 3);
			Assert.Equal(0, PlayerPrefs.GetFloat("Lo_FXVol"));
			Assert.Equal(0, PlayerPrefs.GetInt("Lo_tuison"));
			Tutorial_Logic tu = UnityEngine.Object.FindObjectOfType<Tutorial_Logic>();
			p.Do("touch Speaker_Button", "touch popup.speaker.tushow_button");
			Texture page = tu.Page.mainTexture;
			p.Do("touch popup.nextbutton");
			Assert.NotSame(page, tu.Page.mainTexture);
			p.Do("touch popup.prevbutton");
			Assert.Same(page, tu.Page.mainTexture);
			p.Do("touch popup.xbutton");
			// Closing the tutorial saves 2 in Lo_tunumlook.
			Assert.Equal(2, PlayerPrefs.GetInt("Lo_tunumlook"));
			Assert.False(MainMenu_Center.Popis_On);
		}
	}

	[Fact]
	public void DailyBonusNoticeFollowsTheTutorial()
	{
		using (Play p = Menu())
		{
			// Yesterday as an eight-digit year-month-day number makes today count as a new bonus
			// day.
			PlayerPrefs.SetInt("Lo_TodayBonusDate", int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
			// Tutorial on, so the tutorial popup opens first and popup.xbutton closes it before
			// the bonus notice appears.
			PlayerPrefs.SetInt("Lo_tuison", 1);
			p.Boot();
			p.Do("wait 3", "touch popup.xbutton", "wait 1");
			Assert.Contains("popup.message.messagetxt: * Daily Bonus *", p.Do("texts"));
			Assert.False(BlackBox.TodayBonusIs);
			p.Do("touch popup.message.xbutton", "touch Exit_Button");
			Assert.True(GameObject.Find("popup.exitpop.group") != null);
		}
	}

	[Fact]
	public void ExitPopupClosesOrQuits()
	{
		using (Play p = Menu())
		{
			// The escape key opens the same exit popup as Exit_Button.
			p.Do("key escape");
			Assert.True(GameObject.Find("popup.exitpop.group") != null);
			p.Do("touch popup.exitpop.xbutton");
			Assert.Null(GameObject.Find("popup.exitpop.group"));
			p.Do("touch Exit_Button", "touch popup.exitpop.obutton");
			Assert.True(Engine.quit);
		}
	}

	[Fact]
	public void ShopAndCollectionButtonsLoadTheirScenes()
	{
		using (Play p = Menu())
		{
			p.Do("touch Shop_Button", "wait 1");
			Assert.Equal("4_StoreScene", Application.loadedLevelName);
			// Reloads the main menu with a command before testing the collection button.
			p.Do("load 2_MainMenu", "wait 1", "touch Colleation_Button", "wait 1");
			Assert.Equal("5_Collection", Application.loadedLevelName);
		}
	}
}
