// Stand-in for the ruby sale's part of the scene files of 2_MainMenu and 4_StoreScene: one builder for both.
using UnityEngine;

public static partial class Scenes
{
	static Ruby_Sail_Logic RubySale(Multi_Lang_Set lang, bool inMain)
	{
		Ruby_Sail_Logic rs = new GameObject("RubySail").AddComponent<Ruby_Sail_Logic>();
		rs.iminMainScene = inMain;
		rs.importlang = lang;
		rs.importblackbox = Box();
		return rs;
	}
}
