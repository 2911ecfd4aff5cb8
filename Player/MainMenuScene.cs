// Stand-in for the scene file of level 2_MainMenu: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using System;
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static void MainMenuScene()
	{
		Multi_Lang_Set lang = Common();
		BlackBox bb = Box();
		MainMenu_Center mm = new GameObject("MainMenu_Center").AddComponent<MainMenu_Center>();
		PopUpWindows p = mm.popup;
		mm.importlang = lang;
		mm.importblackbox = bb;
		mm.maincamera = Camera.main;
		mm.importrubysail = RubySale(lang, true);
		mm.importrubysail.importmainmenu = mm;

		// The popups the scene file holds closed (the menu itself closes the exit, message and speaker popups).
		p.invBonusPop.group = Closed("popup.invBonusPop.group");
		p.invinputpop.group = Closed("popup.invinputpop.group");
		p.askpop.group = Closed("popup.askpop.group");
		p.coinadd.group = Closed("popup.coinadd.group");
		p.coinadd.coinex_button = Array.ConvertAll(Buttons("popup.coinadd.coinex_button", 3, p.coinadd.group.transform, -124), b => b.transform);
		p.keybpop.group = Closed("popup.keybpop.group");
		p.keybpop.num_bt = Keys("popup.keybpop.num_bt", "1234567890", "1234567890", p.keybpop.group.transform, -100);
		p.keybpop.key_bt = Keys("popup.keybpop.key_bt", "QWERTYUIOPASDFGHJKLZXCVBNM", "qwertyuiopasdfghjklzxcvbnm", p.keybpop.group.transform, -112);

		// The volume sliders: a line as wide as the handle's travel (x from -19 to 19), touched anywhere along it.
		p.speaker.group = new GameObject("popup.speaker.group");
		p.speaker.bgm_vol_ctrl_line = Slider("popup.speaker.bgm_vol_ctrl_line", p.speaker.group.transform, -40);
		p.speaker.bgm_vol_ctrl_button = Piece("popup.speaker.bgm_vol_ctrl_button", p.speaker.group.transform, new Vector3(0, -40, 0), false).transform;
		p.speaker.fx_vol_ctrl_line = Slider("popup.speaker.fx_vol_ctrl_line", p.speaker.group.transform, -52);
		p.speaker.fx_vol_ctrl_button = Piece("popup.speaker.fx_vol_ctrl_button", p.speaker.group.transform, new Vector3(0, -52, 0), false).transform;

		// The profile popup: its texts and pictures sit in HideGroup, shown once the server has answered.
		GameObject ug = Closed("popup.userinfopop.group");
		p.userinfopop.group = ug;
		mm.profileInvitationGroup = Piece("profileInvitationGroup", ug.transform, Vector3.zero, false);
		UserInfo_Ctrl ui = ug.AddComponent<UserInfo_Ctrl>();
		ui.importblackbox = bb;
		ui.importmain = mm;
		ui.importlang = lang;
		ui.HideGroup = Piece("HideGroup", ug.transform, Vector3.zero, false);
		foreach (FieldInfo f in typeof(UserInfo_Ctrl).GetFields())
			if (f.FieldType == typeof(TextMesh)) f.SetValue(ui, Label("popup.userinfopop." + f.Name, ui.HideGroup.transform));
		ui.JoyWinPic = Piece("JoyWinPic", ui.HideGroup.transform, Vector3.zero, false);
		ui.HookWinPic = Piece("HookWinPic", ui.HideGroup.transform, Vector3.zero, false);
		ui.Flag = Piece("Flag", ui.HideGroup.transform, Vector3.zero, false);
		ui.Flag.AddComponent<FlagPanScript>();
		ui.JoyPrefeb = JoyRow("joylist").gameObject;
		ui.HookPrefeb = HookRow("hooklist").gameObject;

		Tutorial_Logic tu = new GameObject("Tutorial").AddComponent<Tutorial_Logic>();
		tu.importblackbox = bb;
		tu.importmainmenu = mm;
		tu.maincamera = Camera.main;
		tu.popup.group = new GameObject("popup.group");
		tu.page3text = Label("page3text", tu.popup.group.transform);
		tu.PageTextures = new Texture[] { Photo("tutorial1"), Photo("tutorial2"), Photo("tutorial3"), Photo("tutorial4") };
		mm.importtu = tu;

		// The world ranking: a board left of the blank scene's grid, with folders of rows; each row is named rankN by the menu.
		mm.Ranking_Board = Piece("Ranking_Board", null, new Vector3(-400, 0, 0), false).transform;
		mm.Scroll_Button = Piece("Scroll_Button", null, new Vector3(-380, 0, 0), false).transform;
		mm.emptyfolder = Engine.Template(new GameObject("emptyfolder"));
		GameObject row = Engine.Template(new GameObject("ranking_list_Block"));
		ScoreList_Block sb = row.AddComponent<ScoreList_Block>();
		sb.userinfobutton = Piece("userinfobutton", row.transform, Vector3.zero, true);
		sb.ranktxt = Label("ranktxt", row.transform);
		sb.nametxt = Label("nametxt", row.transform);
		sb.scoretxt = Label("scoretxt", row.transform);
		sb.flag = Piece("flag", row.transform, Vector3.zero, false);
		sb.bgblock = Piece("bgblock", row.transform, Vector3.zero, false);
		mm.ranking_list_Block = row;
	}

	static GameObject Closed(string name)
	{
		GameObject g = new GameObject(name);
		g.SetActive(false);
		return g;
	}

	static Transform Slider(string name, Transform parent, float y)
	{
		GameObject line = Piece(name, parent, new Vector3(0, y, 0), true);
		line.GetComponent<BoxCollider>().size = new Vector3(38, 1, 1);
		return line.transform;
	}

	// The buttons of an array field, named NAME.0 to NAME.(n-1), in a row at height y left of the blank scene's grid (x >= 0).
	static GameObject[] Buttons(string name, int n, Transform parent, float y)
	{
		GameObject[] row = new GameObject[n];
		for (int i = 0; i < n; i++) row[i] = Piece(name + "." + i, parent, new Vector3(-6 - 12 * i, y, 0), true);
		return row;
	}

	// The on-screen keyboard's keys (KeyPad_Logic), one a label: big labels show with shift off, small ones with it on.
	public static GameObject[] Keys(string name, string big, string small, Transform parent, float y)
	{
		GameObject[] keys = Buttons(name, big.Length, parent, y);
		for (int i = 0; i < keys.Length; i++)
		{
			KeyPad_Logic k = keys[i].AddComponent<KeyPad_Logic>();
			k.myBigkeystring = big[i].ToString();
			k.mySmallKeystring = small[i].ToString();
			k.keytext = keys[i].AddComponent<TextMesh>();
			k.bt_collider = keys[i].GetComponent<BoxCollider>();
		}
		return keys;
	}
}
