/*
 * Box_Group holds one box item's shop data, and Box_List_Logic shows the entry at index mynum of
 * its box array in a shop row. Start writes the name, cost, level and photo, picks a type icon
 * from p_type_num, sets the lock icon from BlackBox.curLevel, and then calls ResetEMark.
 * ResetEMark marks the row when Shop_Logic.tmpBoxID equals the item name, and enables the Set
 * button only for an unlocked, unmarked row.
 */
using UnityEngine;

[System.Serializable]
public class Box_Group {
    public string name;
    public int lvl;
    public int cost;
    public Texture photo;
    public int p_type_num; // 1 2 3 4
    public Box_Group(){}
}

[System.Serializable]
public class Box_List_Logic : MonoBehaviour {
	
public Box_Group[] box;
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
/// <summary>
/// Set in Start and read by ResetEMark, so it only holds a real value after Start has run.
/// </summary>
private bool imlocked;

public int P_Type;
public Renderer P_Type_Icon;

public Texture Type1_Texture;
public Texture Type2_Texture;
public Texture Type3_Texture;
public Texture Type4_Texture;



    // Use this for initialization
    public virtual void Start()
    {
	ItemNametxt.text = box[mynum].name;
	// Concatenating with string.Empty turns the int cost into text, so 120 becomes "120".
	RubyCosttxt.text = string.Empty+box[mynum].cost;
	Lvltxt.text = "Lv."+box[mynum].lvl;
	
	Photobox.material.mainTexture = box[mynum].photo;
	P_Type = box[mynum].p_type_num;
	
	// Values outside 1 to 4 match no case and leave the icon's texture as it was.
	switch ( P_Type ) {
		case 1: P_Type_Icon.material.mainTexture=Type1_Texture;
		break;
		case 2: P_Type_Icon.material.mainTexture=Type2_Texture;
		break;
		case 3: P_Type_Icon.material.mainTexture=Type3_Texture;
		break;
		case 4: P_Type_Icon.material.mainTexture=Type4_Texture;
		break;
	}

	if(BlackBox.curLevel<box[mynum].lvl){
		LockIcon.renderer.material.mainTexture = LockedTexture;
		imlocked = true;
	}else{
		LockIcon.renderer.material.mainTexture = unLockTexture;
		imlocked = false;
	}
	
	ResetEMark();
    }
	
public virtual void ResetEMark(){

	if(Shop_Logic.tmpBoxID==box[mynum].name) E_mark.enabled = true;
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
