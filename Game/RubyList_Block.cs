/*
 * Sets up one purchase row when it starts. The Tabjoy variant clears the quantity label and shows
 * a translated button label, while other rows show "+" and the quantity. The buy button is then
 * enabled with the OK texture only while the current rubies plus this quantity stay at or below
 * 9999.
 */
using UnityEngine;

[System.Serializable]
public class RubyList_Block : MonoBehaviour {
	
	public BlackBox importblackbox;
	public Transform BuyButton;
	public Texture BuyOK_Texture;
	public Texture BuyNo_Texture;
	public int RubyQuentity;
	public TextMesh RubyQuentitytxt;
	public TextMesh RubyCost;
	public TextMesh RubyBonus;
	
	//for Tabjoy
	public bool imTabjoybutton;
	public TextMesh TJButtonText;
	
	//for language
	public Multi_Lang_Set importlang;
	public GameObject importfinder;
	
	public void Start () {
		
		//for Tabjoy
		if(imTabjoybutton == true){
			importfinder = GameObject.Find("/AutoTransObj");
			importlang = importfinder.GetComponent<Multi_Lang_Set>();
			RubyQuentitytxt.text = "";
			TJButtonText.text = importlang.AutoTrans("GuidMsg25", TJButtonText, false, 0);	
		}else{
			//for Ads,IAP
			RubyQuentitytxt.text = "+" + RubyQuentity;
		}
		
		// Example: curRuby 9990 plus quantity 10 gives 10000, so the button's collider is disabled
		// and it shows BuyNo_Texture.
		int CurMaxRuby = BlackBox.curRuby + RubyQuentity;
		if(CurMaxRuby <= 9999){
			BuyButton.collider.enabled = true;
			BuyButton.renderer.material.mainTexture = BuyOK_Texture;
		}else{
			BuyButton.collider.enabled = false;
			BuyButton.renderer.material.mainTexture = BuyNo_Texture;
		}
		
	}
}
