// Stand-in for the scene file of level 2_MainMenu: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	static void MainMenuScene()
	{
		Common();
	}
}
