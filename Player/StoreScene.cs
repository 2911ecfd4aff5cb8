// Stand-in for the scene file of level 4_StoreScene: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	static void StoreScene()
	{
		Multi_Lang_Set lang = Common();
		Shop_Logic shop = new GameObject("Shop_Logic").AddComponent<Shop_Logic>();
		shop.importlang = lang;
		shop.importblackbox = Box();
		shop.maincamera = Camera.main;
		shop.importrubysail = RubySale(lang, false);
		shop.importrubysail.importshop = shop;
		// The row templates carry the item lists; the shop reads the list sizes from them.
		shop.importhook = shop.importhooklist = HookRow("hookitem_list_block");
		shop.importjoy = shop.importjoylist = JoyRow("joyitem_list_block");
		shop.importbox = shop.importboxlist = BoxRow("boxitem_list_block");
		shop.importbg = shop.importbglist = BgRow("bgitem_list_block");
		shop.hookitem_list_block = shop.importhook.gameObject;
		shop.joyitem_list_block = shop.importjoy.gameObject;
		shop.boxitem_list_block = shop.importbox.gameObject;
		shop.bgitem_list_block = shop.importbg.gameObject;
		// Each tab's group holds its list board, the folder its rows go in, so a hidden tab hides its rows.
		string[] tabs = { "hook", "joy", "box", "bg" };
		GameObject[] groups = new GameObject[4];
		shop.List_Board = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			groups[i] = new GameObject(tabs[i] + "_tabgroupobj");
			shop.List_Board[i] = new GameObject(tabs[i] + "listfolder").transform;
			shop.List_Board[i].parent = groups[i].transform;
		}
		shop.hook_tabgroupobj = groups[0];
		shop.joystick_tabgroupobj = groups[1];
		shop.box_tabgroupobj = groups[2];
		shop.bg_tabgroupobj = groups[3];
		shop.hooklistfolder = shop.List_Board[0];
		shop.joylistfolder = shop.List_Board[1];
		shop.boxlistfolder = shop.List_Board[2];
		shop.bglistfolder = shop.List_Board[3];
		// The item ask popup starts hidden (the shop's Start hides the other two).
		shop.popup.itemaskpop.group = new GameObject("popup.itemaskpop.group");
		shop.popup.itemaskpop.group.SetActive(false);
	}
}
