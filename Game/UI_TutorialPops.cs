/*
 * Runs a paged tutorial popup. TutrorialStarter shows the group, marks the popup open and picks a
 * starting page. While it is open, Update raycasts from the pointer each frame and starts
 * ButtonHit for the close, next or previous button, or for close on Escape. ButtonHit plays a
 * sound and enlarges the button for the clip's length, then closes the popup or moves the page;
 * UpdatePage shows the page by swapping the shared material's texture. The buttonisready flag and
 * BlackBox.justclickpos keep one press from firing repeatedly.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TutorialPops {
	
	public GameObject group;
	public Transform xbutton;
	public Transform nextbutton;
	public Transform prevbutton;
}

[System.Serializable]
public class Tutorial_Logic : MonoBehaviour {
	
	public TextMesh page3text;
	public Material Page;
	public Texture[] PageTextures;
	
	public BlackBox importblackbox;
	public MainMenu_Center importmainmenu;
	//effect snd
	public AudioSource tu_audio;
	public AudioClip clicksound;
	public AudioClip exitsound;
	
	//page flag
	private int totalpage; //설정된 page의 총 량
	private int currentpage; //현재 page
	//popup exist flag
	private bool popupison;
	//false면 버튼이 실행 준비가 되지 않은 상태.
	private bool buttonisready = true;
	
	//camera
	public Camera maincamera;
	//hit 감지용
	private RaycastHit hit;
	private Ray ray;
	public TutorialPops popup = new TutorialPops();

	/// <summary>
	/// The group is hidden in Awake, so the active check in TutrorialStarter sees the popup as
	/// closed until it is started.
	/// </summary>
	public void Awake(){
		popup.group.SetActiveRecursively(false);
	}
	
	public void Start(){
		tu_audio.volume = BlackBox.fxsoundvol;
	}
	
	public void Update () {
	
		if(popupison == true){
			
			ray = maincamera.ScreenPointToRay(Input.mousePosition);
			
			if(Input.GetKey("escape") && buttonisready == true && BlackBox.escisready == true){
				StartCoroutine( ButtonHit(popup.xbutton, exitsound, 0.5f, true));
			}
					
			if(Physics.Raycast(ray, out hit, 80)){
						
				// The hit is matched to a button by comparing world positions, and the raycast
				// reaches at most 80 units.
				if(hit.transform.position == popup.xbutton.position && buttonisready == true && (Input.GetMouseButton(0) == true)){
					StartCoroutine( ButtonHit(popup.xbutton, clicksound, 0.5f, true));
				}
				if(hit.transform.position == popup.nextbutton.position && buttonisready == true && (Input.GetMouseButton(0) == true)){
					StartCoroutine( ButtonHit(popup.nextbutton, clicksound, 0.5f, false));
				}
				if(hit.transform.position == popup.prevbutton.position && buttonisready == true && (Input.GetMouseButton(0) == true)){
					StartCoroutine( ButtonHit(popup.prevbutton, clicksound, 0.5f, false));
				}
				
				}
			
			}
		
		// Releasing the mouse sets buttonisready again, so holding the button down starts
		// ButtonHit only once.
		if(Input.GetMouseButton(0) == false && buttonisready == false){
			buttonisready = true;
		}
		
	}
	
	public void TutrorialStarter(){
		if(popup.group.active == false){
			popup.group.SetActiveRecursively(true);
			popupison = true;
			MainMenu_Center.Popis_On = true;
			IntPage();
		}
	}
	
	public IEnumerator ButtonHit(Transform buttonname, AudioClip clicksound, float clicksize, bool clickonce){
		bool blockcommand = false;
		BlackBox.escisready = false;
		buttonisready = false;
		
		// A press on the button whose position was last recorded is ignored. Close passes
		// clickonce true and keeps its position recorded, while next and previous clear it after
		// the sound, so they can be pressed again.
		if(BlackBox.justclickpos != buttonname.position){
			
			BlackBox.justclickpos = buttonname.position;
			blockcommand = false;
					
			tu_audio.clip = clicksound;
			tu_audio.Play();
					
			// x and z grow by clicksize for the length of the sound and then shrink back; y is set
			// to 1 both times.
			buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x + clicksize, 1.0f, buttonname.transform.localScale.z + clicksize);
					
			yield return new WaitForSeconds(clicksound.length);
			buttonname.transform.localScale = new Vector3(buttonname.transform.localScale.x - clicksize, 1.0f, buttonname.transform.localScale.z - clicksize);
			
			if(clickonce == false){
				BlackBox.justclickpos = Vector3.zero;
			}
			
		}else{
			blockcommand = true;
		}
		
		//실제적인 command의 실행.
		if(blockcommand == false){
		
		//popup 종료
		if(buttonname == popup.xbutton){
			BlackBox.TutorialNumoflook++;
			PlayerPrefs.SetInt("Lo_tunumlook", BlackBox.TutorialNumoflook);
			popup.group.SetActiveRecursively(false);
			popupison= false;
			
			MainMenu_Center.Popis_On = false;
			//for TodayBonus
			if(BlackBox.TodayBonusIs == true){
				StartCoroutine( importmainmenu.CheckTodayCoinBonusChecker() );
			}else{
				MainMenu_Center.Popis_On = false;
			}
			
		}else if(buttonname == popup.nextbutton){
			// Paging wraps around: moving past the last page goes to 0, and moving before 0 goes
			// to the last page.
			currentpage++;
			if(currentpage > totalpage-1){
				currentpage = 0;
			}
			UpdatePage();
		}else if(buttonname == popup.prevbutton){
			currentpage--;
			if(currentpage < 0){
				currentpage = totalpage-1;
			}
			UpdatePage();
		}
		
		}//end of if(blockcommand == false)
		
	}
	
	public void IntPage(){
		totalpage = PageTextures.Length;
		// The integer Random.Range excludes its upper bound, so it returns 0 to totalpage, and
		// totalpage is clamped to the last page. Example: with 5 textures it returns 0–5, and 5
		// becomes 4, so page 4 is drawn twice as often.
		currentpage = Random.Range(0, totalpage+1);
		if(currentpage >= totalpage){
			currentpage = totalpage-1;
		}
		UpdatePage();
	}
	
	public void UpdatePage(){
		//currentpage가 변경 되면 Texturemap 갱신.
		if(currentpage == 3){
			page3text.renderer.enabled = true;
			
			// Page 3 shows a time sum. Example: giventime 90 and TimmerAddTime 30 give "1:30",
			// "+30" and "=2:00".
			int tmptime = BlackBox.TimmerAddTime;
			int initmtgtime = BlackBox.giventime;
			int min = initmtgtime/60;
			int sec = initmtgtime-(min*60);
			int newinitmtg = tmptime + initmtgtime;
			int newmin = newinitmtg/60;
			int newsec = newinitmtg-(newmin*60);
			
			page3text.text = min.ToString("D1") + ":" + sec.ToString("D2") +"\n"+
							"+" + tmptime + "\n" +
							"=" + newmin.ToString("D1") + ":" + newsec.ToString("D2");
		}else{
			page3text.renderer.enabled = false;
		}
		if(currentpage > totalpage){
			currentpage = totalpage-1;
		}
		Page.mainTexture = PageTextures[currentpage];
	}
}	
