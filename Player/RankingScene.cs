// Stand-in for the scene file of level Ranking: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	// The code takes the screen's middle as x 0 (the swipe compares the touch panel's x with ±touchpanel_sensitive), so the
	// touch panel and the moving board sit at 0; the panel lies behind the buttons and is wide enough to follow a swipe.
	static void RankingScene()
	{
		Common();
		GameObject go = new GameObject("Ranking_Logic");
		go.AddComponent<AudioSource>();
		Ranking_Logic rl = go.AddComponent<Ranking_Logic>();
		rl.theBoard = Engine.Template(Part("theBoard", null, new Vector3(240, 500, 0)));
		rl.theBoard.AddComponent<Board_Script>();
		rl.Gen_Circle_Button_Folder = Part("Gen_Circle_Button_Folder", null, new Vector3(240, 60, 0));
		rl.Nav_Circle_Button = Piece("Nav_Circle_Button", null, new Vector3(240, 60, 0), true);
		rl.theMovingBoard = Part("theMovingBoard", null, new Vector3(0, 0, 0)).transform;
		rl.touchpanel = Part("touchpanel", null, new Vector3(0, 0, 20)).transform;
		rl.touchpanel.gameObject.AddComponent<BoxCollider>().size = new Vector3(Screen.width * 2, Screen.height * 2, 1);
	}
}
