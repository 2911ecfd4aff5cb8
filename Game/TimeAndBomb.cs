/*
 * Serializable groups for the bomb and time item menus. Each menu keeps its lock icon, level, ruby
 * and coin texts, one stat text and a set button, while BombnTime_Group holds the textures both
 * menus share.
 */
using UnityEngine;

[System.Serializable]
public class BombMenu_Group {
    public Renderer lockicon;
    public TextMesh leveltext;
    public TextMesh rubytext;
    public TextMesh numofbombtext;
    public TextMesh cointext;
    public TextMesh powertext;
    public GameObject setbutton;
    
    public BombMenu_Group(){}
}

[System.Serializable]
public class TimeMenu_Group {
    public Renderer lockicon;
    public TextMesh leveltext;
    public TextMesh rubytext;
    public TextMesh timeaddtext;
    public TextMesh cointext;
    public GameObject setbutton;
    
    public TimeMenu_Group(){}
}

[System.Serializable]
public class BombnTime_Group {
    //texture
    public Texture setBdonetexture;
    public Texture setBtexture;
    public Texture lockiconTexture;
    public Texture unlockiconTexture;
    public BombMenu_Group bomb;
    public TimeMenu_Group time;
    
    
    /// <summary>
    /// The constructor creates both menu groups, so bomb and time are non-null on a new instance.
    /// </summary>
    public BombnTime_Group(){
	bomb = new BombMenu_Group();
	time = new TimeMenu_Group();
    }
}
