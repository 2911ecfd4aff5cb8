/*
 * Shows one tile of a 15 by 15 texture atlas on this object's material by shifting the main
 * texture offset. Start applies the serialized countrynum, and SetFlag can be called later to
 * switch tiles while recording the new index. Each block of 15 indexes selects a row counted down
 * from the top, and the remainder within it selects the column.
 */
using System;
using UnityEngine;

[System.Serializable]
public class FlagPanScript : MonoBehaviour
{
	/// <summary>
	/// Atlas index, read left to right and top to bottom, where 0 is the top-left tile.
	/// </summary>
	public int countrynum = 0;
	
	/// <summary>
	/// The atlas is 15 by 15 tiles, each 1/15 wide. The constructor sets the rounded value 0.06667.
	/// </summary>
	private float flagtilesize = 1f/15f;
	
	public FlagPanScript()
    {
        flagtilesize = 0.06667f;
    }
	
	public virtual void Start(){
		
		SetFlag(countrynum);
		
	}
	
	/// <summary>
	/// Row is cnum/15 counted down from the top, and column is cnum%15. For example, 17 gives x =
	/// 2/15 ≈ 0.133 and y = 1 - 2/15 ≈ 0.867.
	/// </summary>
	public virtual void SetFlag(int cnum){
		
		countrynum = cnum;
		
		float tempoffsetx = 0f;
		float tempoffsety = 0f;
		
		// Negative values also land in this branch and give a negative x offset.
		if(cnum <= 14){ 
			tempoffsetx = flagtilesize * cnum;
			tempoffsety = 1 - flagtilesize;
		} else if (cnum > 14 && cnum <= 29){
			tempoffsetx = flagtilesize * (cnum - 15);
			tempoffsety = 1-(flagtilesize*2);
		} else if (cnum > 29 && cnum <= 44){
			tempoffsetx = flagtilesize * (cnum - 30);
			tempoffsety = 1-(flagtilesize*3);
		} else if (cnum > 44 && cnum <= 59){
			tempoffsetx = flagtilesize * (cnum - 45);
			tempoffsety = 1-(flagtilesize*4);
		} else if (cnum > 59 && cnum <= 74){
			tempoffsetx = flagtilesize * (cnum - 60);
			tempoffsety = 1-(flagtilesize*5);
		} else if (cnum > 74 && cnum <= 89){
			tempoffsetx = flagtilesize * (cnum - 75);
			tempoffsety = 1-(flagtilesize*6);
		} else if (cnum > 89 && cnum <= 104){
			tempoffsetx = flagtilesize * (cnum - 90);
			tempoffsety = 1-(flagtilesize*7);
		} else if (cnum > 104 && cnum <= 119){
			tempoffsetx = flagtilesize * (cnum - 105);
			tempoffsety = 1-(flagtilesize*8);
		} else if (cnum > 119 && cnum <= 134){
			tempoffsetx = flagtilesize * (cnum - 120);
			tempoffsety = 1-(flagtilesize*9);
		} else if (cnum > 134 && cnum <= 149){
			tempoffsetx = flagtilesize * (cnum - 135);
			tempoffsety = 1-(flagtilesize*10);
		} else if (cnum > 149 && cnum <= 164){
			tempoffsetx = flagtilesize * (cnum - 150);
			tempoffsety = 1-(flagtilesize*11);
		} else if (cnum > 164 && cnum <= 179){
			tempoffsetx = flagtilesize * (cnum - 165);
			tempoffsety = 1-(flagtilesize*12);
		} else if (cnum > 179 && cnum <= 194){
			tempoffsetx = flagtilesize * (cnum - 180);
			tempoffsety = 1-(flagtilesize*13);
		} else if (cnum > 194 && cnum <= 209){
			tempoffsetx = flagtilesize * (cnum - 195);
			tempoffsety = 1-(flagtilesize*14);
		} else if (cnum > 209){
			tempoffsetx = flagtilesize * (cnum - 210);
			tempoffsety = 1-(flagtilesize*15);
		}
		
        // mainTextureOffset returns a Vector2 copy, so each changed component must be assigned
        // back to take effect.
        Vector2 tempvector = renderer.material.mainTextureOffset;
		tempvector.x = tempoffsetx;
		
		renderer.material.mainTextureOffset = tempvector;
		
        Vector2 tempvector2 = renderer.material.mainTextureOffset;
		tempvector2.y = tempoffsety;
		
		renderer.material.mainTextureOffset = tempvector2;
		
	}
	
}
