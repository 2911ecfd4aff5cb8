/*
 * Boots the game with and without the test server and checks what the start loader does: the daily
 * coin bonus, account creation, resending a lost score and level, the news slideshow, and the
 * server and network failure popups. Each test builds a new Play, sometimes with the network off
 * or with news pages, and Boot runs a launch. A second Boot in the same test plays a returning
 * launch over the PlayerPrefs the first one saved.
 */
using System;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void DailyBonusIsGrantedOncePerCalendarDay()
	{
		using (Play p = new Play(network: false))
		{
			// The last bonus date is set to yesterday as a yyyyMMdd number, so this launch grants
			// the bonus, 10 + 5 = 15 coins, and the second launch on the same day grants none.
			PlayerPrefs.SetInt("Lo_TodayBonusDate", int.Parse(DateTime.Now.AddDays(-1).ToString("yyyyMMdd")));
			PlayerPrefs.SetInt("Lo_coin", 10);
			p.Boot();
			Assert.Empty(Engine.errors);
			Assert.Equal(15, BlackBox.curCoin);
			Assert.True(BlackBox.TodayBonusIs);
			p.Boot();
			Assert.Equal(15, BlackBox.curCoin);
			Assert.False(BlackBox.TodayBonusIs);
		}
	}

	[Fact]
	public void FirstLaunchCreatesTheAccountAndLoadsTheMainMenu()
	{
		using (Play p = new Play())
		{
			p.Boot();
			TextMesh bar = UnityEngine.Object.FindObjectOfType<StartLoader>().persentnmumtxt;
			Assert.Equal("2_MainMenu", p.Do("wait 3", "scene").Trim());
			Assert.Equal("100%", bar.text);
			string appid = PlayerPrefs.GetString("Lo_Appid");
			// The new appid is 32 characters long and is saved in PlayerPrefs.
			Assert.Equal(32, appid.Length);
			Assert.Equal(GameServer.Settings.StartCoin, BlackBox.curCoin);
			Assert.Equal(GameServer.Settings.RubyQuantity.Length, BlackBox.curRuby_Quantity.Split(',').Length);
			// There is no score yet, so the world rank reads "out".
			Assert.Equal("out", BlackBox.curMyWorldRank);
			Assert.Empty(Engine.errors);
			p.Boot();
			p.Do("wait 3");
			// The returning launch reuses the saved appid instead of creating a new one.
			Assert.Equal(appid, BlackBox.curAppId);
		}
	}

	[Fact]
	public void ReturningLaunchResendsTheLostScoreAndLevel()
	{
		using (Play p = new Play())
		{
			p.Boot();
			p.Do("wait 3");
			// This is a score of 500 with its accepted second field (500 + 158) * 3 = 1974, plus a
			// flag for a lost level-up.
			PlayerPrefs.SetString("Lo_SSatError", "500," + (500 + 158) * 3);
			PlayerPrefs.SetInt("Lo_LostLevel", 1);
			p.Boot();
			p.Do("wait 3");
			Assert.Equal("500", BlackBox.curRankScoreData.Split(',')[0]);
			Assert.Equal("1", BlackBox.curMyWorldRank);
			// The lost level-up raises level 1 to 2, and both keys are removed once they have been
			// sent.
			Assert.Equal(2, BlackBox.curLevel);
			Assert.False(PlayerPrefs.HasKey("Lo_SSatError"));
			Assert.False(PlayerPrefs.HasKey("Lo_LostLevel"));
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void TamperedLostScoreIsNotSent()
	{
		using (Play p = new Play())
		{
			p.Boot();
			p.Do("wait 3");
			// 1980 does not match the 1974 that goes with 500, so the score is not sent and the
			// key stays.
			PlayerPrefs.SetString("Lo_SSatError", "500,1980");
			p.Boot();
			p.Do("wait 3");
			Assert.Equal("out", BlackBox.curMyWorldRank);
			Assert.True(PlayerPrefs.HasKey("Lo_SSatError"));
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void NewsSlideshowPagesLinksAndCloses()
	{
		using (Play p = new Play(news: 2))
		{
			p.Boot();
			p.Do("wait 3");
			StartLoader sl = UnityEngine.Object.FindObjectOfType<StartLoader>();
			Assert.True(sl.popup.news.group.activeSelf);
			Assert.Same(sl.popup.news.NewsImages[0], sl.newsbgimg.renderer.material.mainTexture);
			p.Do("touch popup.news.nextbutton", "wait 1");
			Assert.Same(sl.popup.news.NewsImages[1], sl.newsbgimg.renderer.material.mainTexture);
			p.Do("touch popup.news.link_button", "wait 1");
			// The link button opens the second news page's URL on the test server.
			Assert.Contains("OpenURL " + p.server.Url + "news2", p.log.ToString());
			p.Do("touch popup.news.x_button", "wait 1");
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
		}
	}

	[Fact]
	public void AFailedInvitationBonusRequestShowsTheErrorPopup()
	{
		using (Play p = new Play())
		{
			// The server is made to fail command 14, and the launch shows the communication error
			// popup.
			p.server.Down.Add("14");
			p.Boot();
			Assert.Contains("popup.message.message_txt: Sorry, communication with the server has failed.", p.Do("wait 3", "texts"));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void NoNetworkShowsTheErrorThenRetriesOrQuits()
	{
		using (Play p = new Play(network: false))
		{
			p.Boot();
			Assert.Contains("popup.message.message_txt: Check Your Network", p.Do("wait 3", "texts"));
			// Wrapped at the English line width of 13 characters.
			Assert.Equal("Check Your\nNetwork", UnityEngine.Object.FindObjectOfType<StartLoader>().popup.message.message_txt.text);
			// Retry reaches the server once it has been started again.
			p.server.Start();
			p.Do("touch popup.message.retryButton", "wait 3");
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
			p.Boot();
			p.server.Stop();
			// With the server down again, x on the error asks whether to quit, and O quits.
			p.Do("wait 3", "touch popup.message.x_button", "wait 1");
			Assert.True(GameObject.Find("popup.ox.group").activeSelf);
			p.Do("touch popup.ox.o_button", "wait 1");
			Assert.True(Engine.quit);
		}
	}
}
