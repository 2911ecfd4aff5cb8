/*
 * Each frame eases the bar material's alpha toward 0.3 while Main_Ctrl.yrotationtarget is nonzero
 * and toward 1 otherwise, copies that alpha to the side material, and slides bar_y to the hook's x
 * and bar_x to its z so both bars track Top_Hook.
 */
using UnityEngine;
using System;

[System.Serializable]
public class Hook_Bar_Ctrl : MonoBehaviour {

	public Transform bar_x;
	public Transform bar_y;
	public Transform Top_Hook;
	public Material bar_mat;
	public Material bar_side_mat;
	
	private Main_Ctrl importmain;
    private float targetalpha = 1f;
	/// <summary>
	/// SmoothDamp's velocity carried between frames; dimspeed is its smooth time, so the fade
	/// settles over roughly two seconds.
	/// </summary>
	private float alphavel = 2;
	private float dimspeed = 2;

	void Update () {

		if (Main_Ctrl.yrotationtarget != 0){ targetalpha = 0.3F; }
		else{ targetalpha = 1; }
		
		float newalpha = Mathf.SmoothDamp(bar_mat.color.a, targetalpha, ref alphavel, dimspeed);
		
        Color matcolor = bar_mat.color;

		matcolor.a = newalpha;
		bar_mat.color = matcolor;
		
		float sidenewalpha = bar_mat.color.a;
		Color sidecolor = bar_side_mat.color;

		sidecolor.a = sidenewalpha;
		bar_side_mat.color = sidecolor;
		
		float xpos = Top_Hook.transform.position.x;
		float zpos = Top_Hook.transform.position.z;
		Vector3 barypos = bar_y.transform.position;
		barypos.x = xpos;
		bar_y.transform.position = barypos;

		Vector3 barxpos = bar_x.transform.position;
		barxpos.z = zpos;
		bar_x.transform.position = barxpos;
	}
}
