// Stand-in for the ruby sale's part of the scene files of 2_MainMenu and 4_StoreScene: one builder for both.
using UnityEngine;

public static partial class Scenes
{
	// The market the build is made for (the Player's --market), read when the boot scene starts.
	public static void Market(SelectMarket market) { Box().selected_market = market; }

	// The caller wires its own controller (importmainmenu or importshop).
	static Ruby_Sail_Logic RubySale(Multi_Lang_Set lang, bool inMain)
	{
		Ruby_Sail_Logic rs = new GameObject("RubySail").AddComponent<Ruby_Sail_Logic>();
		rs.gameObject.AddComponent<AudioSource>();
		rs.iminMainScene = inMain;
		rs.importlang = lang;
		rs.importblackbox = Box();
		rs.maincamera = Camera.main;
		// The offer wall answers the object of this name.
		rs.importTabjoyCtrl = new GameObject("TabJoyCtrl").AddComponent<TabJoyCtrlFunctions>();
		// Row templates: one per product, and the offer-wall row.
		rs.RubyDataBlock = Row<RubyList_Block>("RubyDataBlock").gameObject;
		RubyList_Block tj = Row<RubyList_Block>("TabJoyBlock");
		tj.imTabjoybutton = true;
		rs.TabJoyBlock = tj.gameObject;
		// The product board is in the main window and scrolls; the offer-wall-only window has its own board.
		rs.popup.mainwin.group = new GameObject("popup.mainwin.group");
		rs.popup.tjwin.group = new GameObject("popup.tjwin.group");
		rs.RubyListBoard = rs.List_Board = new GameObject("RubyListBoard").transform;
		rs.RubyListBoard.parent = rs.popup.mainwin.group.transform;
		rs.RubyListBoard.position = new Vector3(3, 0, 0); // off the blanks' grid, so its rows' buttons stay apart from the blanks
		rs.RubyListBoard2 = new GameObject("RubyListBoard2").transform;
		rs.RubyListBoard2.parent = rs.popup.tjwin.group.transform;
		return rs;
	}
}
