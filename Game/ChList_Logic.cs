/*
 * Sets a list item's look once, at Start, from two flags. imsp toggles the sp_bg backdrop. picison
 * decides between showing the picture normally and dimming it with the not-found icon.
 */
using UnityEngine;

[System.Serializable]
public class ChList_Logic : MonoBehaviour {

	//item bits
	public TextMesh nameText;
	public TextMesh exText;
	public TextMesh sushiNameText;
	public TextMesh DescriptionText;
	public Renderer picmaterial;

	
	public Renderer notfoundicon;
	
	public Renderer sp_bg;
	public bool picison;
	public bool imsp;
	
	public ChList_Logic() {
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		if(imsp)
		sp_bg.enabled=true;
		else
		sp_bg.enabled=false;
	
	
	if(picison)
	{
	picmaterial.material.color = new Color(1, 1, 1, 1);	
	notfoundicon.enabled=false;
	}
	else
	{
	// When picison is off, the picture is tinted half-transparent black and the not-found icon is
	// shown over it.
	picmaterial.material.color = new Color(0, 0, 0, 0.5f);	
	notfoundicon.enabled=true;
	}

	}
	
	public virtual void Main (){}
}
