/*
 * JoyStick_Group holds one joystick item's shop data, a speed value and two on/off features, and
 * Joy_List_Logic displays the entry at index mynum in a shop row. Start fills the name, cost,
 * level, photo and speed, and shows or hides the jog and auto-stop icons. It then sets the lock
 * state from BlackBox.curLevel and calls ResetEMark, which ties the mark and the Set button to
 * Shop_Logic.tmpJoystickID.
 */
using UnityEngine;

[System.Serializable]
public class JoyStick_Group {
    public string name;
    public int lvl;
    public int cost;
    public Texture photo;
    public int p_speed;
    public bool p_jog;
    public bool p_autostop;
    public JoyStick_Group(){}
}

[System.Serializable]
public class Joy_List_Logic : MonoBehaviour {
	
public JoyStick_Group[] joy;
public BlackBox importblackbox;
public Shop_Logic importshop;
	
public int mynum;

public TextMesh ItemNametxt;
public TextMesh Lvltxt;
public TextMesh RubyCosttxt;

public Renderer E_mark;
public Transform Set_Button;
public Texture Set_Button_AV_Texture;
public Texture Set_Button_NV_Texture;

public Renderer Photobox;

public Transform LockIcon;
public Texture LockedTexture;
public Texture unLockTexture;
private bool imlocked;


public TextMesh P_Speed_num_txt; 
public Renderer P_Jog;
public Renderer P_AutoStop;



    // Use this for initialization
public virtual void Start()
    {
	
	ItemNametxt.text = joy[mynum].name;
	RubyCosttxt.text = string.Empty+joy[mynum].cost;
	Lvltxt.text = "Lv."+joy[mynum].lvl;
	Photobox.material.mainTexture = joy[mynum].photo;
	
	P_Speed_num_txt.text = string.Empty+joy[mynum].p_speed ;
	// The feature flags drive visibility directly: a joystick without jog hides the jog icon
	// instead of swapping its texture.
	P_Jog.renderer.enabled = joy[mynum].p_jog;
	P_AutoStop.renderer.enabled = joy[mynum].p_autostop;
	
	if(BlackBox.curLevel<joy[mynum].lvl){
		LockIcon.renderer.material.mainTexture = LockedTexture;
		imlocked = true;
	}else{
		LockIcon.renderer.material.mainTexture = unLockTexture;
		imlocked = false;
	}
	
	ResetEMark();
    }

public virtual void ResetEMark(){

	if(Shop_Logic.tmpJoystickID==joy[mynum].name) E_mark.enabled = true;
	else E_mark.enabled=false;
	
	// A marked entry is already the chosen joystick, so like a locked one it gets the NV texture
	// and no collider.
	if((!imlocked)&&(!E_mark.enabled)){
		Set_Button.renderer.material.mainTexture = Set_Button_AV_Texture;
		Set_Button.collider.enabled = true;
	}else{
		Set_Button.renderer.material.mainTexture = Set_Button_NV_Texture;
		Set_Button.collider.enabled = false;
	}
}
	
	
public virtual void Main () {

	}
}
