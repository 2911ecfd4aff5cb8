// The host's part of the start: builds the boot scene and each level's scene (stand-ins for the scene files), as the phone's player loads them; the small scene-part makers every builder uses.
using UnityEngine;

public static partial class Scenes
{
	// A fresh engine with the boot scene: the BlackBox object, kept across scenes, that loads 1_StartLoader.
	public static void Boot(string server)
	{
		Engine.Reset();
		Engine.Register("1_StartLoader", StartLoaderScene);
		Engine.Register("2_MainMenu", MainMenuScene);
		Engine.Register("3_MainGame", MainGameScene);
		Engine.Register("4_StoreScene", StoreScene);
		Engine.Register("5_Collection", CollectionScene);
		Engine.Register("Ranking", RankingScene);
		Engine.Build(() =>
		{
			GameObject go = new GameObject("BlackBox Obj");
			BlackBox bb = go.AddComponent<BlackBox>();
			NewMissionDBSet db = go.AddComponent<NewMissionDBSet>();
			bb.blackbox = go;
			bb.testUrl = server;
			bb.bgaudio = go.AddComponent<AudioSource>();
			bb.importmissiondb = db;
			db.importblackbox = bb;
		});
	}

	static BlackBox Box() { return GameObject.Find("BlackBox Obj").GetComponent<BlackBox>(); }

	// Every level has its camera and its own translator on /AutoTransObj.
	static Multi_Lang_Set Common()
	{
		GameObject cam = new GameObject("Main Camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();
		Multi_Lang_Set lang = new GameObject("AutoTransObj").AddComponent<Multi_Lang_Set>();
		lang.importblackbox = Box();
		return lang;
	}

	static void StartLoaderScene()
	{
		Multi_Lang_Set lang = Common();
		StartLoader sl = new GameObject("StartLoader").AddComponent<StartLoader>();
		sl.importlang = lang;
		sl.importblackbox = Box();
		sl.importadmanager = new GameObject("AdManager").AddComponent<AdManager>();
		sl.importTabJoy = new GameObject("TapjoyPlugin").AddComponent<TapjoyPlugin>();
	}

	// An object at a local position, on its parent's layer.
	static GameObject Part(string name, GameObject parent, Vector3 local)
	{
		GameObject go = new GameObject(name);
		if (parent != null) { go.transform.parent = parent.transform; go.layer = parent.layer; }
		go.transform.localPosition = local;
		return go;
	}

	static TextMesh Text(string name, GameObject parent, Vector3 local)
	{
		GameObject go = Part(name, parent, local);
		go.AddComponent<Renderer>();
		return go.AddComponent<TextMesh>();
	}

	// A part of the scene at a given spot under parent: a renderer, and a collider when it is touched.
	static GameObject Piece(string name, Transform parent, Vector3 at, bool touched)
	{
		GameObject go = Part(name, parent == null ? null : parent.gameObject, at);
		go.AddComponent<Renderer>();
		if (touched) go.AddComponent<BoxCollider>();
		return go;
	}

	static TextMesh Label(string name, Transform parent) { return Text(name, parent.gameObject, Vector3.zero); }
}
