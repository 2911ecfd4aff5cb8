/*
 * Declares plain serializable holder classes, each gathering one score-screen popup's root object
 * with its buttons and TextMesh labels, so Unity can store these references and show them for
 * assignment in the Inspector. PopUpsforScore nests one instance of each holder, so a component
 * holding it exposes every popup in one place.
 */
using System;
using UnityEngine;

[Serializable]
public class ExitGamePopupWin
{
	public GameObject group;
	public Transform x_button;
	public Transform o_button;
}

[Serializable]
public class MissionPopup
{
	public GameObject group;
	public TextMesh message;
	public TextMesh bottrommessage;
	public Transform iconbutton;
	public Transform XButton;
}

[Serializable]
public class LvlUpPop
{
	public GameObject group;
	public TextMesh curLevelnum;
	public TextMesh rubyaddnum;
	public TextMesh coinaddnum;
	public Transform XButton;
}

[Serializable]
public class MessageUpPop
{
	public GameObject group;
	public TextMesh messagetxt;
	public Transform XButton;
	public Transform retryButton;
	public TextMesh retaytext;
}

[Serializable]
public class KeyBoardPopUp
{
	public GameObject group;
	/// <summary>
	/// The initializers give 10 digit slots and 26 letter slots; Unity replaces these arrays with
	/// whatever was saved for the field once data has been serialized.
	/// </summary>
	public GameObject[] num_bt = new GameObject[10];
	public GameObject[] key_bt = new GameObject[26];
	public Transform shift_bt;
	public Transform space_bt;
	public Transform back_bt;
	public Transform enter_bt;
}

[Serializable]
public class NameInputPopUp
{
	public GameObject group;
	public Transform 
	ccodearea_button;
	public Transform 
	namearea_button;
	public Transform 
	flag1_button;
	public Transform 
	enterbutton;
	public TextMesh
	 newscore;
	public TextMesh
	 ccodetxt;
	public TextMesh
	 nametxt;
}

[Serializable]
public class ScoreCalPop
{
	public GameObject group;
	public TextMesh pickscoretxt;
	public TextMesh combonumtxt;
	public TextMesh speacialchtxt;
	public TextMesh multicatchnumtxt;
	public TextMesh lvladdpointtxt;
	public TextMesh totalscoretxt;
	public Transform enterbutton;
	public TextMesh poptext;
}

[Serializable]
public class UnlockItemPop
{
	public GameObject group;
	public Transform unlockbutton;
	public TextMesh messagetxt;
}

[Serializable]
public class PopUpsforScore
{
	/// <summary>
	/// Each popup holder is created by its field initializer, so none starts null before Unity
	/// deserializes over it.
	/// </summary>
	public MissionPopup mission=new MissionPopup();
	
	public UnlockItemPop ItemUnlockPop=new UnlockItemPop();
	public NameInputPopUp nameInputPop=new NameInputPopUp();
	public KeyBoardPopUp KeyBoardPop=new KeyBoardPopUp();
	public ScoreCalPop scorecalpop=new ScoreCalPop();
	public MessageUpPop messagepop=new MessageUpPop();
	public LvlUpPop lvluppop=new LvlUpPop();
	public ExitGamePopupWin exitpop=new ExitGamePopupWin();
}
