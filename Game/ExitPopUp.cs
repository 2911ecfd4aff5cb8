using UnityEngine;

/// <summary>
/// Groups a popup's root object and its two button transforms as serializable fields.
/// </summary>
[System.Serializable] public class ExitPopUp {
	public GameObject	group;
	public Transform	xbutton;
	public Transform	obutton;
}
