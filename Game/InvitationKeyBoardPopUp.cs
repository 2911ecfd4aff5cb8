using UnityEngine;

/// <summary>
/// Groups a popup's root object, two arrays of key objects and four single-key transforms.
/// </summary>
[System.Serializable] public class InvitationKeyBoardPopUp {
	public GameObject		group;
	public GameObject[]		num_bt;
	public GameObject[]		key_bt;
	public Transform		shift_bt;
	public Transform		space_bt;
	public Transform		back_bt;
	public Transform		enter_bt;
}
