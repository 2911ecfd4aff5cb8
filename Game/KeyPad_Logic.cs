/*
 * Shows one key label on a TextMesh, using a dash when the key is hidden.
 */
using UnityEngine;

public class KeyPad_Logic : MonoBehaviour 
{
   
   
   public int mykeycodenum =0;

   public string myBigkeystring;
   public string mySmallKeystring;
   public bool shifton =false;
   public bool hide =false;
   public TextMesh keytext;
   
   public BoxCollider bt_collider;


	//---------유니티 오버라이딩 부류---------------
	public void Start () 
	{
	KeyUpdate();
	}



	//--------------custom function-----------------
	public void KeyUpdate()
	{
	if (hide==true)
	keytext.text="-";
	else
	{
		// With shift off, the big string is shown.
		if(shifton==false)
		keytext.text=myBigkeystring;
		else
		keytext.text=mySmallKeystring;
	}
	
	}

}
