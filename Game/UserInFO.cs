using UnityEngine;

/// <summary>
/// Groups a popup's root object, two button transforms and one text label.
/// </summary>
[System.Serializable] public class UserInFO {
	public GameObject	group;
	public Transform	xbutton;
	public Transform	invgenbutton;
	public TextMesh		invgentext;
}
