/*
 * Drives the collection scene through Play's typed commands and checks what it shows, pays and
 * saves. Open writes the owned and special doll lists and the mission progress into PlayerPrefs
 * before Boot, so the game reads them at start, then waits out the boot and loads the collection
 * scene. Each test reads the result back from scene objects, BlackBox statics, PlayerPrefs and the
 * label dump that the texts command returns. Two of the tests also end by checking that the engine
 * logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CollectionTests
{
	// Boots with two dolls owned (one special) and the saved mission progress given, then opens the collection from the main menu.
	static void Open(Play p, int mission, int cleared)
	{
		PlayerPrefs.SetString("Lo_CCollection", "Tuna Boy,Ginger");
		PlayerPrefs.SetString("Lo_SPCCollection", "Ginger");
		PlayerPrefs.SetInt("cur_NewMission_Num", mission);
		PlayerPrefs.SetInt("cur_ClearedMissionNum", cleared);
		p.Boot();
		// The three seconds let the boot reach the main menu before the collection scene is
		// loaded.
		p.Do("wait 3", "load 5_Collection", "wait 1");
	}

	/// <summary>
	/// Keeps the rows' order, so the comparisons below also check the order in which the scene
	/// returned them.
	/// </summary>
	static string[] Names(ChList_Logic[] rows) { return rows.Select(r => r.nameText.text).ToArray(); }

	[Fact]
	public void CharacterBookMarksOwnedAndSpecialDolls()
	{
		using (Play p = new Play())
		{
			Open(p, 0, -1);
			ChList_Logic[] rows = Object.FindObjectsOfType(typeof(ChList_Logic)).Cast<ChList_Logic>().ToArray();
			// Every doll gets a row, owned or not, in Scenes.DollNames order.
			Assert.Equal(Scenes.DollNames, Names(rows));
			// Owned rows hide their not-found icon, and unowned rows keep it enabled.
			Assert.Equal(new[] { "Tuna Boy", "Ginger" }, Names(rows.Where(r => !r.notfoundicon.enabled).ToArray()));
			Assert.Equal(new[] { "Ginger" }, Names(rows.Where(r => r.sp_bg.enabled).ToArray()));
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void ClearedMissionPaysTheRewardAndMovesOnAndAPlatePreviewsItsMission()
	{
		using (Play p = new Play())
		{
			// Cleared 0 matches the current mission 0, so the mission tab offers the completed
			// mission's reward.
			Open(p, 0, 0);
			int ruby = BlackBox.curRuby;
			Mission_Logic ml = Object.FindObjectOfType<Mission_Logic>();
			float tilt = ml.MenuListGroup.eulerAngles.z;
			string shown = p.Do("touch mitab_button", "texts");
			Assert.Contains("ordernametext: Fatty Toro Boy", shown);
			Assert.Contains("mission_pop_title_num: 1/20", shown);
			shown = p.Do("touch completepopup_next_button", "wait 1", "texts");
			// The reward adds exactly the server's MissionRuby setting to the rubies held before.
			Assert.Equal(ruby + GameServer.Settings.MissionRuby, BlackBox.curRuby);
			Assert.Contains("missionprize_Rubynumtxt: + " + GameServer.Settings.MissionRuby, shown);
			Assert.Contains("OrderList_MissionNumText: Mission No. 2", shown);
			Assert.Contains("ordernametext: Kanpyon", shown);
			Assert.Equal(1, BlackBox.curtMissionNum);
			Assert.Equal(1, PlayerPrefs.GetInt("cur_NewMission_Num"));
			// Compared to two decimals: moving on to the next mission must leave the menu list's
			// tilt as it was.
			Assert.Equal(tilt, ml.MenuListGroup.eulerAngles.z, 2);
			// Jupsi5 previews mission 6, one past its index.
			shown = p.Do("touch Jupsi5", "texts");
			Assert.Contains("MSP_Mission_NumText: Mission No. 6", shown);
			Assert.Contains("ordernametext: Sard", shown);
			// Another preview leaves the rows' folder as it was.
			tilt = ml.OrderList_Folder.eulerAngles.z;
			p.Do("touch MSP_XButotn", "touch Jupsi0");
			Assert.Equal(tilt, ml.OrderList_Folder.eulerAngles.z, 2);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void XAndEscapeGoBackToTheMainMenu()
	{
		using (Play p = new Play())
		{
			Open(p, 0, -1);
			Assert.Equal("2_MainMenu", p.Do("touch Xbutton", "scene").Trim());
			Assert.Equal("2_MainMenu", p.Do("load 5_Collection", "wait 1", "key escape", "scene").Trim());
		}
	}

	[Fact]
	public void AFailedRewardRequestShowsTheMessageWhoseXReloadsTheCollection()
	{
		using (Play p = new Play())
		{
			Open(p, 0, 0);
			Collection_Logic cl = Object.FindObjectOfType<Collection_Logic>();
			// With the server down, the reward request started by the next touches fails.
			p.server.Stop();
			p.Do("touch mitab_button", "touch completepopup_next_button", "wait 1");
			Assert.True(cl.MessagePop.activeSelf);
			p.Do("touch MessageXbutton", "wait 1");
			// The scene is looked up again because closing the message reloads the collection, so
			// cl belongs to the scene that was replaced.
			Assert.False(Object.FindObjectOfType<Collection_Logic>().MessagePop.activeSelf);
			Assert.Equal("5_Collection", Application.loadedLevelName);
		}
	}

	// Collection_Logic 537: when the server's mission number is not the one the game moved on to, the game takes the server's.
	[Fact]
	public void RewardTakesTheServersMissionWhenItDisagrees()
	{
		using (Play p = new Play())
		{
			Open(p, 3, 3);
			int ruby = BlackBox.curRuby;
			p.Do("touch mitab_button", "touch completepopup_next_button", "wait 1");
			Assert.Equal(2, BlackBox.ServerCurMission);
			Assert.Equal(1, BlackBox.curtMissionNum);
			// The ruby reward is still paid in full even though the mission numbers came from the
			// server.
			Assert.Equal(ruby + GameServer.Settings.MissionRuby, BlackBox.curRuby);
		}
	}
}
