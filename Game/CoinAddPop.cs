using UnityEngine;

/// <summary>
/// Groups a popup's root object, one button transform and an array of further buttons.
/// </summary>
[System.Serializable] public class CoinAddPop {
	public GameObject	group;
	public Transform	xbutton;
	public Transform[]	coinex_button;
}
