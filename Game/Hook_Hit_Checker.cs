using UnityEngine;
using System;

[System.Serializable]
public class Hook_Hit_Checker : MonoBehaviour {

	public Main_Ctrl ImportMainCtrl;

	/// <summary>
	/// Only ever sets hookcollided to true. Clearing it happens outside this script.
	/// </summary>
	void OnTriggerEnter(Collider hit){

		if (hit.gameObject.tag == "Dolls"){
			Main_Ctrl.hookcollided = true;
		}

	}


	// Check Collision It It's between Hook and Items.

}
