/*
 * HookDB_Group holds one hook item's price, level, photo and three stat numbers, and
 * Hook_List_Logic renders the entry at index mynum into a shop row. Start fills the texts and
 * photo, shows the grab, size and stable stats as plain numbers, and decides locking from
 * BlackBox.curLevel before calling ResetEMark. The equipped mark follows Shop_Logic.tmpCrainID and
 * is matched by item name.
 */
using UnityEngine;

[System.Serializable]
public class HookDB_Group {
    public string name;
    public int lvl;
    public int cost;
    public Texture photo;
    public int p_grab;
    public int p_size;
    public int p_stable;
    public HookDB_Group(){}
}

[System.Serializable]
public class Hook_List_Logic : MonoBehaviour {
	
public HookDB_Group[] hook;
public BlackBox importblackbox;
public Shop_Logic importshop;
	
/// <summary>
/// Index into hook; Start and ResetEMark both read hook[mynum] with no bounds check, so it must be
/// a valid index.
/// </summary>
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


public TextMesh P_Grab_num_txt; 
public TextMesh P_Size_num_txt;
public TextMesh P_Stable_num_txt;
	

	    // Use this for initialization
public virtual void Start()
    {
	
	ItemNametxt.text = hook[mynum].name;
	RubyCosttxt.text = string.Empty+hook[mynum].cost;
	Lvltxt.text = "Lv."+hook[mynum].lvl;
	
	Photobox.material.mainTexture = hook[mynum].photo;
	
	P_Grab_num_txt.text = string.Empty+hook[mynum].p_grab;
	P_Size_num_txt.text = string.Empty+hook[mynum].p_size;
	P_Stable_num_txt.text = string.Empty+hook[mynum].p_stable;
	
	if(BlackBox.curLevel<hook[mynum].lvl){
		LockIcon.renderer.material.mainTexture = LockedTexture;
		imlocked = true;
	}else{
		LockIcon.renderer.material.mainTexture = unLockTexture;
		imlocked = false;
	}
	
	ResetEMark();
    }

public virtual void ResetEMark(){

	// The match is by name, so two entries sharing a name would both show the mark.
	if(Shop_Logic.tmpCrainID==hook[mynum].name) E_mark.enabled = true;
	else E_mark.enabled=false;
	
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
