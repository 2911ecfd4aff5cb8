/*
 * Opens the store scene after a given number of level-ups and checks its tabs, locking by level,
 * buying items with rubies, the not-enough-rubies path, and leaving the shop. Shop is shared with
 * RubySaleTests: it raises the level on the server through command 9, reboots so that the launch
 * reads the new level and rubies, and then loads 4_StoreScene. Row finds a list row by the text of
 * its ItemNametxt field through reflection, so one helper serves every row type that has that
 * field.
 */
using System.Net.Http;
using UnityEngine;
using Xunit;

public class ShopTests
{
	// A first launch, then `levelups` level-ups on the server (command 9 for level 5, as after rounds: level 6, +5 rubies
	// each), a returning launch that reads them, and the shop loaded from the main menu.
	public static Shop_Logic Shop(Play p, int levelups)
	{
		p.Do("wait 3");
		using (HttpClient c = new HttpClient())
			for (int i = 0; i < levelups; i++) c.GetStringAsync(p.server.Url + "?command=9&nlevel=5&appid=" + BlackBox.curAppId).Wait();
		// Only a returning launch picks up the server's changes, so the game boots again when
		// there were any.
		if (levelups > 0) { p.Boot(); p.Do("wait 3"); }
		p.Do("load 4_StoreScene", "wait 1");
		return Object.FindObjectOfType<Shop_Logic>();
	}

	static T Row<T>(string name) where T : Component
	{
		foreach (T r in Object.FindObjectsOfType(typeof(T)))
			if (((TextMesh)r.GetType().GetField("ItemNametxt").GetValue(r)).text == name) return r;
		return null;
	}

	[Fact]
	public void TabsShowTheirRowsLockedAboveTheLevelAndScroll()
	{
		using (Play p = new Play())
		{
			Shop_Logic shop = Shop(p, 1);
			Assert.Equal(6, BlackBox.curLevel);
			Assert.Equal(5, Object.FindObjectsOfType(typeof(Hook_List_Logic)).Length);
			// GoldenPick is above level 6, so its button's collider is off.
			Assert.False(Row<Hook_List_Logic>("GoldenPick").Set_Button.collider.enabled);
			// Touching a locked row's button opens no popup.
			p.Do("touch Set_Button 5", "wait 1");
			Assert.False(Shop_Logic.popupisOn);
			Assert.True(Row<Hook_List_Logic>("WideHand").Set_Button.collider.enabled);
			p.Do("touch joysticktabbutton", "wait 1");
			Assert.Equal(1, Shop_Logic.Tabselectnum);
			Assert.Empty(Object.FindObjectsOfType(typeof(Hook_List_Logic)));
			Assert.Equal(4, Object.FindObjectsOfType(typeof(Joy_List_Logic)).Length);
			p.Do("drag Scroll_Touch_Area 0 60", "wait 1");
			// A vertical drag of 60 scrolls the joystick tab's list board.
			Assert.True(shop.List_Board[1].position.y > 60);
			p.Do("touch boxtabbutton", "wait 1");
			// The box tab shows no scroll bar.
			Assert.False(shop.scrollbargroup.activeSelf);
			p.Do("touch bgtabbutton", "wait 1");
			Assert.Equal(4, Object.FindObjectsOfType(typeof(BG_List_Logic)).Length);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void BuyingAHookPaysItsCostAndTheNextRoundUsesIt()
	{
		using (Play p = new Play())
		{
			Shop(p, 1);
			// 15 rubies comes from the starting 10 plus 5 for one level-up.
			Assert.Equal(15, BlackBox.curRuby);
			// TwinGrip costs all 15 rubies, and buying it also equips it, so the E mark moves from
			// NewbiePick to TwinGrip.
			p.Do("touch Set_Button 2", "touch popup.itemaskpop.o_button", "wait 1");
			Assert.Equal(0, BlackBox.curRuby);
			Assert.Equal("TwinGrip", BlackBox.curCrainID);
			Assert.Contains("rubynumtext: X0", p.Do("texts"));
			Assert.True(Row<Hook_List_Logic>("TwinGrip").E_mark.enabled);
			Assert.False(Row<Hook_List_Logic>("NewbiePick").E_mark.enabled);
			// The reboot shows that the purchase was saved and that the next round builds
			// TwinGrip.
			p.Boot();
			p.Do("wait 3", "load 3_MainGame", "wait 3");
			Assert.Equal("TwinGrip", Object.FindObjectOfType<Hook_Starter>().sethookname);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void BombUpgradeThenHookChargesEachOnce()
	{
		using (Play p = new Play())
		{
			Shop(p, 2);
			Assert.Equal(20, BlackBox.curRuby);
			// The bomb upgrade costs 5 of the 20 rubies, and the hook then costs the remaining 15,
			// so each purchase is charged exactly once.
			p.Do("touch boxtabbutton", "touch bnt.bomb.setbutton", "touch popup.itemaskpop.o_button", "wait 1");
			Assert.Equal(1, BlackBox.curBombid);
			Assert.Equal(15, BlackBox.curRuby);
			p.Do("wait 3", "touch hooktabbutton", "touch Set_Button 2", "touch popup.itemaskpop.o_button", "wait 1");
			Assert.Equal(0, BlackBox.curRuby);
			Assert.Equal(1, BlackBox.curBombid);
			Assert.Equal("TwinGrip", BlackBox.curCrainID);
		}
	}

	[Fact]
	public void NotEnoughRubiesOffersTheRubySale()
	{
		using (Play p = new Play())
		{
			Shop_Logic shop = Shop(p, 1);
			// The third hook costs more than the 15 rubies on hand.
			p.Do("touch Set_Button 3", "touch popup.itemaskpop.o_button", "wait 1");
			Assert.Contains("popup.rubyGpop.messagetxt: You Don't Have Enough Ruby.", p.Do("texts"));
			Assert.Equal(15, BlackBox.curRuby);
			Assert.Equal("NewbiePick", BlackBox.curCrainID);
			p.Do("touch popup.rubyGpop.o_button", "wait 1");
			// The O button in that popup opens the ruby sale's offer wall window.
			Assert.True(shop.importrubysail.popup.tjwin.group.activeSelf);
		}
	}

	[Fact]
	public void ARefusedOrCancelledItemIsNotSentWithTheNextPurchase()
	{
		using (Play p = new Play())
		{
			Shop(p, 5);
			Assert.Equal(35, BlackBox.curRuby);
			// A hook that cannot be afforded is refused at the not-enough popup.
			p.Do("touch Set_Button 3", "touch popup.itemaskpop.o_button", "wait 1", "touch popup.rubyGpop.x_button");
			// QuickStick is bought, and the refused hook is neither charged nor equipped.
			p.Do("touch joysticktabbutton", "touch Set_Button 2", "touch popup.itemaskpop.o_button", "wait 1");
			Assert.Equal("QuickStick", BlackBox.curJoystickID);
			Assert.Equal("NewbiePick", BlackBox.curCrainID);
			// The background purchase is cancelled at its ask popup, so NewWorld stays.
			p.Do("wait 3", "touch bgtabbutton", "touch Set_Button 2", "touch popup.itemaskpop.x_button");
			p.Do("touch hooktabbutton", "touch Set_Button 2", "touch popup.itemaskpop.o_button", "wait 1");
			Assert.Equal("TwinGrip", BlackBox.curCrainID);
			Assert.Equal("NewWorld", BlackBox.curBackID);
			// 35 minus 20 for QuickStick minus 15 for TwinGrip leaves 0, so neither the refused
			// item nor the cancelled item was charged.
			Assert.Equal(0, BlackBox.curRuby);
		}
	}

	[Fact]
	public void LeavingSavesTheBadgesAndLoadsTheMainMenu()
	{
		using (Play p = new Play())
		{
			p.Do("wait 3");
			// The badge is set before the shop loads, so the hook tab shows it, and leaving the
			// shop clears it both in memory and in PlayerPrefs.
			BlackBox.hook_new_on = true;
			Shop_Logic shop = Shop(p, 0);
			Assert.True(shop.HookItemUnlockIcon.enabled);
			p.Do("touch mainxbutton", "wait 1");
			Assert.Equal("2_MainMenu", Application.loadedLevelName);
			Assert.False(BlackBox.hook_new_on);
			Assert.Equal(0, PlayerPrefs.GetInt("Lo_hook_new_on", 1));
		}
	}
}
