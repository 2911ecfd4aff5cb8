using UnityEngine;

/// <summary>
/// Groups a popup's root object, title and ID texts, and three buttons, two of which have their own
/// text labels.
/// </summary>
[System.Serializable] public class InvitationInput {
	public GameObject	group;
	public TextMesh		titletext;
	public TextMesh		idtext;
	public Transform	idtextboxbutton;
	public Transform	confirmbutton;
	public Transform	skipbutton;
	public TextMesh		confirmtext;
	public TextMesh		skiptext;
}
