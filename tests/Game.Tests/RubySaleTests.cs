/*
 * Checks ruby purchases from the shop and the main menu: a store purchase that is never paid, a
 * test purchase that the server credits, offer wall points, and the 9999 ruby cap. Scenes.Market
 * selects Google Play before the shop is opened. A purchase is made to succeed by adding
 * IABUIManager.PayNextPurchase's result to the server's Signatures while holding that list's lock.
 * Ruby totals start from a new player's 10.
 */
using UnityEngine;
using Xunit;

public class RubySaleTests
{
	[Fact]
	public void UnpaidPurchaseShowsCancelledAndKeepsRubies()
	{
		using (Play p = new Play())
		{
			Scenes.Market(SelectMarket.Google_Play);
			ShopTests.Shop(p, 0);
			p.Do("touch rubyaddbutton", "touch RubyDataBlock(Clone)/BuyButton 1", "wait 1");
			Assert.Contains("popup.resultmessage.messagetxt: Purchase process has been canceled.", p.Do("texts"));
			// The new player's 10 rubies are kept when the purchase is cancelled.
			Assert.Equal(10, BlackBox.curRuby);
			p.Do("touch popup.resultmessage.xbutton", "wait 1");
			Assert.False(Shop_Logic.popupisOn);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void TestPaidPurchaseIsCreditedByTheServer()
	{
		using (Play p = new Play())
		{
			Scenes.Market(SelectMarket.Google_Play);
			ShopTests.Shop(p, 0);
			lock (GameServer.Server.Signatures) GameServer.Server.Signatures.Add(IABUIManager.PayNextPurchase());
			p.Do("touch rubyaddbutton", "touch RubyDataBlock(Clone)/BuyButton 2", "wait 1");
			// Pack 2 gives 30 rubies plus 3 extra on top of the starting 10, and the header shows
			// the new total of 43.
			Assert.Equal(10 + 30 + 3, BlackBox.curRuby);
			string screen = p.Do("texts");
			Assert.Contains("rubynumtext: X43", screen);
			Assert.Contains("popup.resultmessage.messagetxt: TANK YOU", screen);
			// nospend is left empty once the purchase has been credited.
			Assert.Equal("", GoogleIABEventListener.nospend);
		}
	}

	[Fact]
	public void PurchasesFromTheMainMenuUpdateItsHeader()
	{
		using (Play p = new Play())
		{
			PlayerPrefs.SetInt("Lo_tunumlook", 1);
			PlayerPrefs.SetInt("Lo_InvitationRecord", 1);
			Scenes.Market(SelectMarket.Google_Play);
			p.Do("wait 3", "touch RubyAdd_Button", "touch RubyDataBlock(Clone)/BuyButton 1", "wait 1");
			Assert.Contains("popup.resultmessage.messagetxt: Purchase process has been canceled.", p.Do("texts"));
			lock (GameServer.Server.Signatures) GameServer.Server.Signatures.Add(IABUIManager.PayNextPurchase());
			p.Do("touch popup.resultmessage.xbutton", "touch RubyAdd_Button", "touch RubyDataBlock(Clone)/BuyButton 1", "wait 1");
			// Pack 1 adds 10 to the starting 10, and the main menu header shows X 20.
			Assert.Contains("RubyNum_Android_Txt: X 20", p.Do("texts"));
			p.Do("touch popup.resultmessage.xbutton");
			Assert.False(MainMenu_Center.Popis_On);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void OfferWallPointsAreSpentAndCreditedByTheServer()
	{
		using (Play p = new Play())
		{
			Shop_Logic shop = ShopTests.Shop(p, 0);
			p.Do("touch rubyaddbutton", "touch TabJoyBlock(Clone)/BuyButton", "wait 1");
			Assert.Contains("Tapjoy: offers shown", p.log.ToString());
			// Points added while the offer wall is open are credited when the shop reloads, giving
			// 10 + 20 = 30; the second reload does not credit them again.
			TapjoyPlugin.AddPoints(20);
			p.Do("touch popup.tjwin.xbutton", "load 4_StoreScene", "wait 1");
			Assert.Equal(30, BlackBox.curRuby);
			Assert.Contains("popup.resultmessage.messagetxt: You earned 20 Free Ruby.", p.Do("texts"));
			p.Do("load 4_StoreScene", "wait 1");
			Assert.Equal(30, BlackBox.curRuby);
			Assert.Empty(Engine.errors);
		}
	}

	[Fact]
	public void PackThatWouldPass9999RubiesCannotBeBought()
	{
		using (Play p = new Play())
		{
			Scenes.Market(SelectMarket.Google_Play);
			ShopTests.Shop(p, 0);
			// 10 + 9985 gives 9995 rubies. Any pack would pass 9999, so the first pack's buy
			// button is disabled and touching it starts no billing.
			TapjoyPlugin.AddPoints(9985);
			p.Do("load 4_StoreScene", "wait 1");
			Assert.Equal(9995, BlackBox.curRuby);
			p.Do("touch popup.resultmessage.xbutton", "touch rubyaddbutton");
			RubyList_Block pack = GameObject.Find("RubyDataBlock(Clone)").GetComponent<RubyList_Block>();
			Assert.False(pack.BuyButton.collider.enabled);
			p.Do("touch RubyDataBlock(Clone)/BuyButton 1", "wait 1");
			Assert.DoesNotContain("Google billing: purchase", p.log.ToString());
		}
	}
}
