using UnityEngine;

/// <summary>
/// Groups references for a popup with two matching sets of controls (line, handle, max and min
/// buttons), plus two renderers and three more buttons.
/// </summary>
[System.Serializable] public class SpeakerPopUp {
	public GameObject	group;
	public Transform	xbutton;
	public Transform	bgm_vol_ctrl_line;
	public Transform	bgm_vol_ctrl_button;
	public Transform	bgm_max_button;
	public Transform	bgm_min_button;
	public Transform	fx_vol_ctrl_line;
	public Transform	fx_vol_ctrl_button;
	public Transform	fx_max_button;
	public Transform	fx_min_button;
	public Renderer		OnV;
	public Renderer		OffV;
	public Transform	On_button;
	public Transform	Off_button;
	public Transform	tushow_button;
}
