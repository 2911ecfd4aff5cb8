/*
 * Groups the objects of one popup: root object, message text, two buttons and a flag.
 */
using UnityEngine;

[System.Serializable] public class AskPop {
	public GameObject	group;
	public TextMesh		messagetxt;
	public Transform	xbutton;
	public Transform	obutton;
	public bool			charge_ruby;
}
