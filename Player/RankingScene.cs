// Stand-in for the scene file of level Ranking: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	static GameObject RankingAt(string name, float x, float y, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go;
	}

	// The code takes the screen's middle as x 0 (the swipe compares the touch panel's x with ±touchpanel_sensitive), so the
	// touch panel and the moving board sit at 0; the panel lies behind the buttons and is wide enough to follow a swipe.
	static void RankingScene()
	{
		Common();
		GameObject go = new GameObject("Ranking_Logic");
		go.AddComponent<AudioSource>();
		Ranking_Logic rl = go.AddComponent<Ranking_Logic>();
		rl.theBoard = Engine.Template(RankingAt("theBoard", 240, 500, 0));
		rl.theBoard.AddComponent<Board_Script>();
		rl.Gen_Circle_Button_Folder = RankingAt("Gen_Circle_Button_Folder", 240, 60, 0);
		rl.Nav_Circle_Button = RankingAt("Nav_Circle_Button", 240, 60, 0);
		rl.Nav_Circle_Button.AddComponent<Renderer>();
		rl.Nav_Circle_Button.AddComponent<BoxCollider>();
		rl.theMovingBoard = RankingAt("theMovingBoard", 0, 0, 0).transform;
		rl.touchpanel = RankingAt("touchpanel", 0, 0, 20).transform;
		rl.touchpanel.gameObject.AddComponent<BoxCollider>().size = new Vector3(Screen.width * 2, Screen.height * 2, 1);
	}
}
