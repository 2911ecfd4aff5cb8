/*
 * Sets Main_Ctrl.hookisholding each physics step to whether a Dolls-tagged collider stayed in this
 * trigger since the last step, clearing stay after reading it.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Hook_Hold_Checker : MonoBehaviour {

	public Main_Ctrl ImportMainCtrl;
	private bool stay;

	void OnTriggerStay(Collider hit){

		if (hit.CompareTag("Dolls")){
			stay = true;
		}
	}
	
	public virtual void FixedUpdate () {
		if (stay){
			Main_Ctrl.hookisholding = true;
			stay = false;
		}else{
			Main_Ctrl.hookisholding = false;
		}
	}

}
