// Stand-in for the end-of-round parts of the 3_MainGame scene file: the on-screen keyboard's keys and the name popup's flag, which the blank scene does not make.
using UnityEngine;

public static partial class Scenes
{
	// Called by the 3_MainGame builder. The keyboard and the name popup get their groups here, so that the keys and the flag hide
	// with them; the blank scene puts the popups' other buttons and texts in these groups.
	static void RoundEnd(Score_Logic score)
	{
		KeyBoardPopUp kb = score.popup.KeyBoardPop;
		kb.group = new GameObject("popup.KeyBoardPop.group");
		kb.num_bt = Keys("popup.KeyBoardPop.num_bt", "1234567890", "1234567890", kb.group.transform, -100);
		kb.key_bt = Keys("popup.KeyBoardPop.key_bt", "QWERTYUIOPASDFGHJKLZXCVBNM", "qwertyuiopasdfghjklzxcvbnm", kb.group.transform, -112);
		NameInputPopUp np = score.popup.nameInputPop;
		np.group = new GameObject("popup.nameInputPop.group");
		np.flag1_button = Piece("popup.nameInputPop.flag1_button", np.group.transform, new Vector3(-6, -88, 0), false).transform;
		np.flag1_button.gameObject.AddComponent<FlagPanScript>();
	}
}
