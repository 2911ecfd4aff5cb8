/*
 * Fills one score row on start: tints the name text with an RGB colour and picks a flag by moving
 * the flag material's texture offset over a grid of tiles. SetFlag maps the country number to a
 * column and a band of 15 numbers per row, with the first band at the top of the texture.
 * ConvertColor turns 0–255 channel values into Unity's 0–1 colour range.
 */
using UnityEngine;

[System.Serializable]
public class ScoreList_Block : MonoBehaviour {
	
	public GameObject userinfobutton;
	public TextMesh ranktxt;
	public TextMesh nametxt;
	public TextMesh scoretxt;
	public int countrynum;
	public GameObject flag;
	public GameObject bgblock;
	
	//for flag
	private float flagtilesize = 0.06667f;
	
	public void Start () {
		
		nametxt.renderer.material.color = ConvertColor(49, 72, 244);
		SetFlag(countrynum);
			
	}
	
	public void SetFlag(int cnum){
		//cnum 값에 따라서 scroll과 y pos 값이 서로 달라진다.
		
		//1. countrynum이 214개 이지만 수정될 가능성이 있기 때문에 간단한 구간설정으로만 해결한다.
		float x = 0; //tile 좌표계
		float y = 0; //tile 좌표계
		
		// Each band covers 15 numbers; x moves one tile per number inside the band, and y moves
		// down one tile per band from the top. Example: cnum 17 is in the second band, so x =
		// 0.06667 * 2 ≈ 0.133 and y = 1 - 0.06667 * 2 ≈ 0.867.
		if(cnum <= 14){
			x = flagtilesize * cnum;
			y = 1.0f - (flagtilesize);
		}else if(cnum > 14 && cnum <= 29){
			x = flagtilesize * (cnum - 15);
			y = 1.0f - (flagtilesize * 2);
		}else if(cnum > 29 && cnum <= 44){
			x = flagtilesize * (cnum - 30);
			y = 1.0f - (flagtilesize * 3);
		}else if(cnum > 44 && cnum <= 59){
			x = flagtilesize * (cnum - 45);
			y = 1.0f - (flagtilesize * 4);
		}else if(cnum > 59 && cnum <= 74){
			x = flagtilesize * (cnum - 60);
			y = 1.0f - (flagtilesize * 5);
		}else if(cnum > 74 && cnum <= 89){
			x = flagtilesize * (cnum - 75);
			y = 1.0f - (flagtilesize * 6);
		}else if(cnum > 89 && cnum <= 104){
			x = flagtilesize * (cnum - 90);
			y = 1.0f - (flagtilesize * 7);
		}else if(cnum > 104 && cnum <= 119){
			x = flagtilesize * (cnum - 105);
			y = 1.0f - (flagtilesize * 8);
		}else if(cnum > 119 && cnum <= 134){
			x = flagtilesize * (cnum - 120);
			y = 1.0f - (flagtilesize * 9);
		}else if(cnum > 134 && cnum <= 149){
			x = flagtilesize * (cnum - 135);
			y = 1.0f - (flagtilesize * 10);
		}else if(cnum > 149 && cnum <= 164){
			x = flagtilesize * (cnum - 150);
			y = 1.0f - (flagtilesize * 11);
		}else if(cnum > 164 && cnum <= 179){
			x = flagtilesize * (cnum - 165);
			y = 1.0f - (flagtilesize * 12);
		}else if(cnum > 179 && cnum <= 194){
			x = flagtilesize * (cnum - 180);
			y = 1.0f - (flagtilesize * 13);
		}else if(cnum > 194 && cnum <= 209){
			x = flagtilesize * (cnum - 195);
			y = 1.0f - (flagtilesize * 14);
		}else if(cnum > 209){
			x = flagtilesize * (cnum - 210);
			y = 1.0f - (flagtilesize * 15);
		}
		
		// Each axis is written by reading the current offset, changing one component and assigning
		// the whole vector back.
		Vector2 offset = flag.renderer.material.mainTextureOffset;
		offset.x = x;
		flag.renderer.material.mainTextureOffset = offset;
		offset = flag.renderer.material.mainTextureOffset;
		offset.y = y;
		flag.renderer.material.mainTextureOffset = offset;
	}
	
	public Color ConvertColor(int r, int g, int b){
		Color ConvColor;
		ConvColor = new Color(r/255f, g/255f, b/255f);
		return ConvColor;
	}
}
