// Stand-in for the scene file of level 3_MainGame: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	static void MainGameScene()
	{
		Multi_Lang_Set lang = Common();
		BlackBox bb = Box();
		Main_Ctrl main = new GameObject("XXX Script XXX").AddComponent<Main_Ctrl>();
		Score_Logic score = new GameObject("Score_Logic").AddComponent<Score_Logic>();
		Generator gen = new GameObject("Generator").AddComponent<Generator>();
		main.importMissionDB = bb.GetComponent<NewMissionDBSet>();
		main.importblackbox = score.importblackbox = gen.importblackbox = bb;
		main.importgenerator = score.importgenerator = gen;
		main.importscore = gen.importscore = score;
		main.importlang = score.importlang = lang;
		score.importmain = main;

		// The claw hangs from the group, which is lowered and raised; its top link is steered on x and z, and the rope hangs from it by hinges.
		GameObject group = Part("Hook Group", null, new Vector3(0, 4, 0));
		group.layer = 8;
		GameObject upper = Part("Hook Upper Link", group, Vector3.zero);
		upper.AddComponent<Rigidbody>().isKinematic = true;
		GameObject middle = Hinged(Part("Middle Link", upper, new Vector3(0, -0.2f, 0)), upper);
		GameObject rope = Hinged(Part("Rope_B", group, new Vector3(0, -0.4f, 0)), middle);
		GameObject turn = Part("Hook Rotation Point", rope, Vector3.zero);
		GameObject connector = Part("Hook Connector", turn, new Vector3(0, -0.1f, 0));
		connector.AddComponent<Rigidbody>();
		main.ropeupperlink = group.transform;
		main.hookupperlink = upper.transform;
		main.hookrotatepoint = turn.transform;
		main.HookConnector = connector.transform;
		new GameObject("Hook Bar").AddComponent<Hook_Bar_Ctrl>().Top_Hook = upper.transform;
		// Steering speed per pixel of joystick tilt (divided by 10000 in Main_Ctrl.Start).
		main.hookmovespeed = 3;

		// The prize hole at the rewind corner: its cover, the area over it and the bottom that scores.
		main.holecover = gen.holecover = Volume("holecover", new Vector3(-1.55f, -0.9f, -1.55f), new Vector3(1, 0.1f, 1), false);
		Volume("HoleArea", new Vector3(-1.55f, -0.5f, -1.55f), Vector3.one, true).gameObject.AddComponent<Hole_Area_Checker>();
		Volume("HoleBottom", new Vector3(-1.55f, -1.5f, -1.55f), new Vector3(0.8f, 0.4f, 0.8f), true).tag = "HoleBottom";
		GameObject fx = new GameObject("FX Sound Sources");
		Part("FX Source For Doll", fx, Vector3.zero).AddComponent<AudioSource>();

		// A drag above the bottom quarter of the screen turns the view; the camera group sits there, behind the buttons.
		GameObject cams = new GameObject("camergroup");
		cams.transform.position = new Vector3(240, 600, 30);
		main.camergroup = cams.transform;
		main.localcamera = Part("localcamera", cams, Vector3.zero).transform;

		// The order list popup with its texts and close button, and the button that opens it, up in the screen's corner.
		GameObject orders = new GameObject("OrderList_PopGroup");
		orders.transform.position = new Vector3(300, 800, 0);
		main.OrderList_PopGroup = orders;
		main.OrderList_Folder = Part("OrderList_Folder", orders, new Vector3(0, -40, 0)).transform;
		main.OrderListMissionNameText = Text("OrderListMissionNameText", orders, new Vector3(0, -20, 0));
		main.OrderListMissionNumText = Text("OrderListMissionNumText", orders, Vector3.zero);
		(main.OrderListBG = Part("OrderListBG", orders, new Vector3(0, 0, 2))).AddComponent<Renderer>();
		(main.CloseOrderListButton = Part("CloseOrderListButton", orders, new Vector3(150, 40, 0)).transform).gameObject.AddComponent<BoxCollider>();
		main.OpenOrderListButtonObj = Part("OpenOrderListButton", null, new Vector3(450, 840, 0));
		main.OpenOrderListButtonObj.AddComponent<BoxCollider>();
		main.OpenOrderListButton = main.OpenOrderListButtonObj.transform;

		// The item prefabs, one per item of the shared lists, their values taken from the list rows.
		HookDB_Group[] hooks = Hooks();
		main.Hooks = new GameObject[hooks.Length];
		for (int i = 0; i < hooks.Length; i++)
		{
			HookDB_Group h = hooks[i];
			GameObject t = Engine.Template(new GameObject(h.name));
			t.layer = 8;
			Hook_Starter hs = t.AddComponent<Hook_Starter>();
			hs.sethookname = h.name;
			hs.sethookpickpower = hs.setSidearmPower = 800 + (h.p_grab - 1) * 650;
			hs.sethooksize = 0.18f + (h.p_size - 1) * 0.0275f;
			hs.setstability = 60 - (h.p_stable - 1) * 59 / 8f;
			t.AddComponent<Rigidbody>();
			t.AddComponent<HingeJoint>();
			t.AddComponent<Animation>();
			Part("SideHook", t, new Vector3(-1, -1, 0)).AddComponent<HingeJoint>();
			Part("Claw", t, new Vector3(1, -1, 0)).AddComponent<HingeJoint>();
			Volume("HitChecker", new Vector3(0, -3, 0), new Vector3(3, 1, 3), true, t).gameObject.AddComponent<Hook_Hit_Checker>();
			Volume("HoldChecker", new Vector3(0, -2, 0), new Vector3(2, 2, 2), true, t).gameObject.AddComponent<Hook_Hold_Checker>();
			main.Hooks[i] = t;
		}
		JoyStick_Group[] joys = Joys();
		main.Joys = new GameObject[joys.Length];
		for (int i = 0; i < joys.Length; i++)
		{
			GameObject t = Engine.Template(new GameObject(joys[i].name));
			JoyStick_Starter js = t.AddComponent<JoyStick_Starter>();
			js.setjoyname = joys[i].name;
			js.setjoyspeed = 1 - (joys[i].p_speed - 1) / 8f;
			js.setjoyrotate = joys[i].p_jog;
			js.setjoyautostop = joys[i].p_autostop;
			Part("joystickhandle", t, Vector3.zero).AddComponent<BoxCollider>();
			main.Joys[i] = t;
		}
		Box_Group[] boxes = Boxes();
		main.Boxs = new GameObject[boxes.Length];
		for (int i = 0; i < boxes.Length; i++)
		{
			Box_Starter bs = Engine.Template(new GameObject(boxes[i].name)).AddComponent<Box_Starter>();
			bs.boxname = boxes[i].name;
			bs.boxrotate_enable = boxes[i].p_type_num >= 2;
			bs.boxtopview_enable = boxes[i].p_type_num >= 3;
			main.Boxs[i] = bs.gameObject;
		}
		Bg_Group[] bgs = Backgrounds();
		main.BGs = new GameObject[bgs.Length];
		for (int i = 0; i < bgs.Length; i++)
		{
			BG_Starter bs = Engine.Template(new GameObject(bgs[i].name)).AddComponent<BG_Starter>();
			bs.bgname = bgs[i].name == "NewWorld" ? "Catcher3D" : bgs[i].name;
			main.BGs[i] = bs.gameObject;
		}

		// The dolls and the sand timer the generator drops, from a spot at the height the dolls rest at.
		gen.GenNum = 10;
		gen.ReGenTriggerNum = 3;
		gen.genpoint = new GameObject("genpoint").transform;
		gen.model = new GameObject[DollNames.Length];
		for (int i = 0; i < DollNames.Length; i++) gen.model[i] = DollTemplate(i);
		Doll_Script st = DollPrefab("SandTimmer");
		st.names = "SandTimmer";
		gen.sandtimmeritem = st.gameObject;

		GameObject bomb = Engine.Template(new GameObject("Bomb"));
		bomb.AddComponent<Rigidbody>();
		bomb.AddComponent<SphereCollider>().radius = 0.2f;
		bomb.AddComponent<Item_Script>();
		main.BombItem = bomb;
		score.poptext = Engine.Template(new GameObject("PopText"));
		score.poptext.AddComponent<TextPop_Logic>();
		main.OrderList_Block = Engine.Template(new GameObject("OrderBlock"));
		main.OrderList_Block.AddComponent<Mission_Oder_Block>();

		// The item lists Score_Logic counts unlocked items from.
		score.hooklistDB = HookRow("hooklistDB").gameObject;
		score.joylistDB = JoyRow("joylistDB").gameObject;
		score.bglistDB = BgRow("bglistDB").gameObject;
		RoundEnd(score);
	}

	static GameObject Hinged(GameObject go, GameObject to)
	{
		go.AddComponent<Rigidbody>();
		go.AddComponent<HingeJoint>().connectedBody = to.GetComponent<Rigidbody>();
		return go;
	}

	static BoxCollider Volume(string name, Vector3 at, Vector3 size, bool trigger, GameObject parent = null)
	{
		GameObject go = Part(name, parent, at);
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = trigger;
		return c;
	}
}
