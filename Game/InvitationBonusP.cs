using UnityEngine;

/// <summary>
/// Groups a popup's root object, a message text and one confirm button with its label.
/// </summary>
[System.Serializable] public class InvitationBonusP {
	public GameObject	group;
	public TextMesh		messagetext;
	public Transform	confirmbutton;
	public TextMesh		confirmtext;
}
