using UnityEngine;

public class Jupsi_Ctrl : MonoBehaviour {
	//집시 제어 스크립트
	//1.기준표시
	//2.현재미션
	//3.해결 표시
	public GameObject selectIndicator;//선택 버튼
	public GameObject currentIndicator;//현재 미션
	public GameObject clearIndicator;//클리어 미션	
	// Use this for initialization
	public void Awake () {
		selectIndicator.renderer.enabled = false;
		currentIndicator.renderer.enabled = false;
		clearIndicator.renderer.enabled = false;
		
		SetIndicator(0);
		}
	//======================
	
	public void SetIndicator (int indnum) {
// 0 hides both markers, 1 shows the current one, 2 shows the cleared one; other values change
// nothing.
switch(indnum)
	{
		case 0://disable all
			currentIndicator.renderer.enabled = false;
			clearIndicator.renderer.enabled = false;		
		break;

		case 1://current mission
			currentIndicator.renderer.enabled = true;
			clearIndicator.renderer.enabled = false;
		break;

		case 2://current missionclear
			currentIndicator.renderer.enabled = false;
			clearIndicator.renderer.enabled = true;
		break;
	}
	
	}
}
