// Stand-in for the inspector data of the scene files and prefabs: the item lists on the shop's list rows and the doll prefabs' data, in one place for every level's builder.
using UnityEngine;

public static partial class Scenes
{
	static Texture Photo(string name) { return new Texture2D(4, 4) { name = name }; }

	// Hooks: name, level needed, ruby cost, grab, size, stable (1 to 9). The first item of each list is the server's starting item.
	public static HookDB_Group[] Hooks()
	{
		return new[] {
			Hook("NewbiePick", 1, 0, 2, 2, 2), Hook("TwinGrip", 2, 15, 4, 3, 3), Hook("IronClaw", 4, 40, 6, 4, 5),
			Hook("WideHand", 6, 80, 5, 8, 6), Hook("GoldenPick", 9, 150, 9, 6, 9),
		};
	}

	static HookDB_Group Hook(string name, int lvl, int cost, int grab, int size, int stable)
	{
		return new HookDB_Group { name = name, lvl = lvl, cost = cost, photo = Photo(name), p_grab = grab, p_size = size, p_stable = stable };
	}

	// Joysticks: name, level needed, ruby cost, speed (1 to 9), jog shuttle, auto stop.
	public static JoyStick_Group[] Joys()
	{
		return new[] {
			Joy("NewJoy", 1, 0, 3, false, false), Joy("QuickStick", 3, 20, 5, false, true),
			Joy("JogMaster", 5, 50, 6, true, true), Joy("TurboJoy", 8, 120, 9, true, true),
		};
	}

	static JoyStick_Group Joy(string name, int lvl, int cost, int speed, bool jog, bool autostop)
	{
		return new JoyStick_Group { name = name, lvl = lvl, cost = cost, photo = Photo(name), p_speed = speed, p_jog = jog, p_autostop = autostop };
	}

	// Boxes: name, level needed, ruby cost, type (1 to 4).
	public static Box_Group[] Boxes()
	{
		return new[] { Box("NewBox", 1, 0, 1), Box("GlassBox", 4, 60, 2), Box("RoundBox", 7, 120, 3) };
	}

	static Box_Group Box(string name, int lvl, int cost, int type)
	{
		return new Box_Group { name = name, lvl = lvl, cost = cost, photo = Photo(name), p_type_num = type };
	}

	// Backgrounds: name, level needed, ruby cost.
	public static Bg_Group[] Backgrounds()
	{
		return new[] { Bg("NewWorld", 1, 0), Bg("SushiBar", 3, 30), Bg("NightMarket", 6, 70), Bg("Seaside", 10, 150) };
	}

	static Bg_Group Bg(string name, int lvl, int cost) { return new Bg_Group { name = name, lvl = lvl, cost = cost, photo = Photo(name) }; }

	// List-row templates (prefabs), one maker per row type: a template object with its row script and the whole item list.
	static T Row<T>(string name) where T : Component { return Engine.Template(new GameObject(name)).AddComponent<T>(); }
	public static Hook_List_Logic HookRow(string name) { Hook_List_Logic r = Row<Hook_List_Logic>(name); r.hook = Hooks(); return r; }
	public static Joy_List_Logic JoyRow(string name) { Joy_List_Logic r = Row<Joy_List_Logic>(name); r.joy = Joys(); return r; }
	public static Box_List_Logic BoxRow(string name) { Box_List_Logic r = Row<Box_List_Logic>(name); r.box = Boxes(); return r; }
	public static BG_List_Logic BgRow(string name) { BG_List_Logic r = Row<BG_List_Logic>(name); r.bg = Backgrounds(); return r; }

	// Dolls: the names the mission tables ask for, each with its score; the guide is "title;description" as the collection splits it.
	public static readonly string[] DollNames = {
		"Tuna Boy", "Fatty Toro Boy", "Gay Toro", "Cucumber Roll", "Tuna Roll", "Mountain Boy", "Kanpyon", "Ikura Baby",
		"Sea Urchinist", "Hali", "Yellow Tailer", "AmberJack", "Ginger", "WasabinRadin", "Sard", "G.S.", "SM", "CAL", "Dragon",
		"Mr.Spicy", "Mr.Ten", "Abalonitch", "Arky", "Eggy", "Inarian", "Octopusher", "Squid", "Shrimppy", "M.S.", "Mr.Salom", "Uncle S.E.",
	};

	public static int DollScore(int i) { return 10 + i % 5 * 10; }

	// Puts doll i's prefab data on a Doll_Script.
	public static Doll_Script Doll(Doll_Script d, int i)
	{
		d.names = d.names_ko = d.names_jp = DollNames[i];
		d.guide = d.guide_ko = d.guide_jp = DollNames[i] + ";A sushi doll worth " + DollScore(i) + " points.";
		d.char_score = DollScore(i);
		return d;
	}

	// A doll prefab: a body and a capsule tagged Dolls on layer 9, with its Doll_Script (to be given its data) and the centre its mission mark turns on.
	public static Doll_Script DollPrefab(string name)
	{
		GameObject go = Engine.Template(new GameObject(name));
		go.tag = "Dolls";
		go.layer = 9;
		go.AddComponent<Rigidbody>();
		CapsuleCollider c = go.AddComponent<CapsuleCollider>();
		c.radius = 0.25f;
		c.height = 0.8f;
		Doll_Script d = go.AddComponent<Doll_Script>();
		d.DollCenterPos = new GameObject("Center").transform;
		d.DollCenterPos.parent = go.transform;
		return d;
	}

	// Doll i's prefab with its data; the round spawns these and the collection lists them.
	public static GameObject DollTemplate(int i)
	{
		return Doll(DollPrefab("Doll"), i).gameObject;
	}
}
