using UnityEngine;

/// <summary>
/// Groups a popup's root object, one button transform and a message text.
/// </summary>
[System.Serializable] public class MessagePopUp {
	public GameObject	group;
	public Transform	xbutton;
	public TextMesh		messagetxt;
}
