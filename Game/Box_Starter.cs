/*
 * Publishes this box's settings into static Main_Ctrl fields: Awake hands over the two top-frame
 * renderer materials, then Start copies the rotate and top-view flags, so readers must run after
 * these callbacks.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Box_Starter : MonoBehaviour {
	public string boxname;
	public bool boxrotate_enable;
	public bool boxtopview_enable;
	public GameObject topframematerial; // Can be Texture Changable
	public GameObject topframematerialinside; // Can be Texture Changable
	private Main_Ctrl importmain;

	void Awake(){
        Main_Ctrl.boxframematerial = topframematerial.renderer.material;
        Main_Ctrl.boxframematerialinside = topframematerialinside.renderer.material;
	}
	
	
	void Start () {
		
        Main_Ctrl.mainctrl_boxrotate_enable = boxrotate_enable;
        Main_Ctrl.maincrtl_boxtopview_enable = boxtopview_enable;
	}

}
