/*
 * Fills one background shop entry from bg[mynum]: its name, cost, required level and photo. It
 * then locks the entry when BlackBox.curLevel is below that level and refreshes the equipped mark
 * and the Set button. Start must run before ResetEMark, since the button state reads imlocked.
 */
using UnityEngine;

[System.Serializable]
public class BG_List_Logic : MonoBehaviour {
	
public Bg_Group[] bg;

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


    public virtual void Start()
    {
	
	ItemNametxt.text = bg[mynum].name;

	RubyCosttxt.text = string.Empty+bg[mynum].cost;
	Lvltxt.text = "Lv."+bg[mynum].lvl;
	
	Photobox.material.mainTexture = bg[mynum].photo;

	// An entry is locked only when the level is strictly below: curLevel 4 with lvl 5 locks, and
	// curLevel 5 unlocks.
	if(BlackBox.curLevel<bg[mynum].lvl){
		LockIcon.renderer.material.mainTexture = LockedTexture;
		imlocked = true;
	}else{
		LockIcon.renderer.material.mainTexture = unLockTexture;
		imlocked = false;
	}
	
	ResetEMark();
    }

public virtual void ResetEMark(){

	if(Shop_Logic.tmpBackID==bg[mynum].name) E_mark.enabled = true;
	else E_mark.enabled=false;
	
	// Set is clickable only for an unlocked entry that is not the current choice; otherwise its
	// collider is turned off.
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
