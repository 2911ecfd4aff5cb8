// The host's part of the start: builds the boot scene and each level's scene (stand-ins for the scene files), as the phone's player loads them.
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
}
