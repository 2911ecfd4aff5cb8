/*
 * Runs the startup loading screen: it asks the server for the player's data, shop prices,
 * inventory and leaderboard, loads them into the static BlackBox fields, and replays any score or
 * level-up saved locally after an earlier failed upload. Start issues the requests and hands each
 * reply to the Input* parsers. FixedUpdate fills the progress bar and routes taps and Escape to
 * ButtonHit, which drives the news, error and quit-confirm popups. The main menu is entered only
 * after RestoreLostRecord sets lostcheck and every news image has loaded (newsloadingisdone); news
 * pages are shown first if there are any, and ReadyToGO then starts the async scene load.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class StartLoader : MonoBehaviour
{
	public TextMesh versionnum;

	private string curVersion;

	public TapjoyPlugin importTabJoy;

	public Transform LoadBar;

	public TextMesh persentnmumtxt;

	private AsyncOperation loadingscene;

	private bool loadingprogressstart;

	private float progesspersent;

	private bool finalload;

	/// <summary>
	/// Set only at the end of RestoreLostRecord; FixedUpdate will not leave the loading screen
	/// until it is true.
	/// </summary>
	private bool lostcheck;

	public GameObject ratelogo;

	public Material Logobase;

	public Texture engLogo;

	public Texture korLogo;

	public Texture jpnLogo;

	public TextMesh logtext;

	public AdManager importadmanager;

	public Multi_Lang_Set importlang;

	public float NextScene_DelyTime;

	public BlackBox importblackbox;

	public WWW get_starting_data;

	public WWW get_score_data;

	public WWW get_ruby_product_data;

	public WWW get_inv_data;

	public AudioSource fxaudiosource;

	public AudioClip selectfx;

	public AudioClip closefx;

	public GameObject newsbgimg;

	/// <summary>
	/// True when there are no news pages, or once the image for the last news index has been
	/// fetched.
	/// </summary>
	private bool newsloadingisdone;

	/// <summary>
	/// 1-based page number; shownews reads the page at index currentpage-1.
	/// </summary>
	private int currentpage;

	private string currenttargeturl;

	private int numofnewspage;

	private string[] NewsURL;

	public PopUpsatLoad popup;

	public TextMesh loadingmessage;

	private string secretKey;

	private string myAppId;

	private bool buttonisready;

	private Vector3 buttonorisize;

	/// <summary>
	/// True while any popup owns input; FixedUpdate then checks only the buttons of the active
	/// popup groups.
	/// </summary>
	private bool popison;

	/// <summary>
	/// True when no stored app id existed, so the id the server returns is saved and the first-run
	/// coin count is applied after the requests finish.
	/// </summary>
	private bool IgotNewID;

	private float loadingtimmer;

	/// <summary>
	/// Both flags start true, so FixedUpdate advances the bar while the first requests are still
	/// pending; an error clears them and stops the bar until a retry succeeds.
	/// </summary>
	private bool connection_pass_1;

	private bool connection_pass_2;

	private bool ReadyToGO;

	private bool GameisStarting;

	private string NewsStartDate;

	private string NewsEndDate;

	private string NewsMessage;

	private int firstcoinnum;

	public RaycastHit touched;

	public StartLoader()
	{
		curVersion = string.Empty;
		NextScene_DelyTime = 1.5f;
		currentpage = 1;
		currenttargeturl = string.Empty;
		popup = new PopUpsatLoad();
		secretKey = "YOUR_SECRET_KEY";
		buttonisready = true;
		buttonorisize = Vector3.zero;
		connection_pass_1 = true;
		connection_pass_2 = true;
		NewsStartDate = string.Empty;
		NewsEndDate = string.Empty;
		NewsMessage = string.Empty;
	}

	public virtual IEnumerator Start()
	{
		// Retry controls stay hidden until ShowErrorMessage turns them on. Start also runs again
		// from the retry and quit-cancel buttons, so every popup and flag is reset here.
		popup.message.retryButton.collider.enabled = false;
		popup.message.retryButton.renderer.enabled = false;
		popup.message.retryText.renderer.enabled = false;
		fxaudiosource.volume = BlackBox.fxsoundvol;
		if (BlackBox.selMarket == "LGU_Plus")
		{
			ratelogo.SetActive(true);
		}
		else
		{
			ratelogo.SetActive(false);
		}
		curVersion = BlackBox.sendversion;
		versionnum.text = "Ver " + curVersion;
		importadmanager.GetInfo();
		var simcountry = string.Empty;
		string tempsysSimCountry = AdManager.gotSimInfo;
		string tempsysinfo = AdManager.gotUserLoc;
		// The first comma-separated field of the location string is stored as the phone code.
		string[] tempsysinfoarry = tempsysinfo.Split(new char[] { char.Parse(","), });
		// An empty SIM string becomes null, so the simcountry parameter and the INFO text carry no
		// value.
		simcountry = ((!(tempsysSimCountry == string.Empty)) ? tempsysSimCountry : null);
		BlackBox.sysPhoneCode = tempsysinfoarry[0];
		string cursyslanguage = Application.systemLanguage.ToString();
		// Only Korean and Japanese system languages get their own country code and logo texture;
		// every other language falls back to "UNK" and the English logo.
		if (cursyslanguage == "Korean")
		{
			BlackBox.sysCountry = "KR";
		}
		else if (cursyslanguage == "Japanese")
		{
			BlackBox.sysCountry = "JP";
		}
		else
		{
			BlackBox.sysCountry = "UNK";
		}
		logtext.text = "INFO. : " + simcountry;
		if (BlackBox.sysCountry == "KR")
		{
			Logobase.mainTexture = korLogo;
		}
		else if (BlackBox.sysCountry == "JP")
		{
			Logobase.mainTexture = jpnLogo;
		}
		else
		{
			Logobase.mainTexture = engLogo;
		}
		GameisStarting = false;
		ReadyToGO = false;
		popup.news.group.SetActive(false);
		popup.message.group.SetActive(false);
		popup.ox.group.SetActive(false);

			loadingmessage.text=importlang.AutoTrans("GuidMsg1",loadingmessage,false,0);
			// The saved app id identifies the player to the server; without one the literal "none"
			// is sent.
			if(PlayerPrefs.HasKey("Lo_Appid"))
			{
				myAppId=PlayerPrefs.GetString("Lo_Appid");
				IgotNewID=false;
			}
			else
			{
				myAppId="none";
				IgotNewID=true;
			}

			string getuserdata=BlackBox.targetUrl
			+"?appid="+WWW.EscapeURL(myAppId)
			+"&simcountry="+WWW.EscapeURL(simcountry)
			+"&language="+WWW.EscapeURL(cursyslanguage)
			+"&market="+WWW.EscapeURL(BlackBox.selMarket)
			+"&appver="+WWW.EscapeURL(curVersion)
			+"&command="+0;
			
			// The three requests run at the same time, and the yields below only wait for each one
			// to finish in turn.
			get_starting_data=new WWW(getuserdata);		
			
			string get_rubyp_data=BlackBox.targetUrl+"?command="+3;
			get_ruby_product_data=new WWW(get_rubyp_data);
			
			string getinvdata=BlackBox.targetUrl+"?appid="+WWW.EscapeURL(myAppId)+"&command="+14;
			get_inv_data=new WWW(getinvdata);
			
			yield return get_starting_data;
			yield return get_ruby_product_data;
			yield return get_inv_data;
			Debug.Log("get_inv_data.text :"+get_inv_data.text);
			
			string[] chk_error_1=null;
			string[] chk_error_2=null;
			string[] chk_error_4=null;
			// The replies are split only when the first request succeeded. The next branch checks
			// every request's error first, so the split arrays are read only when all three
			// succeeded.
			if(string.IsNullOrEmpty(get_starting_data.error))
			{
				chk_error_1=get_starting_data.text.Split(new char[]{",".ToCharArray()[0]});
				chk_error_2=get_ruby_product_data.text.Split(new char[]{",".ToCharArray()[0]});
				chk_error_4=get_inv_data.text.Split(new char[]{",".ToCharArray()[0]});
			}
			
			if(!string.IsNullOrEmpty(get_starting_data.error) || !string.IsNullOrEmpty(get_ruby_product_data.error) || !string.IsNullOrEmpty(get_inv_data.error))
			{
				// not sucessfully connected
				ShowErrorMessage("GuidMsg2",true,false);
				connection_pass_1=false;
			}
			else if(chk_error_1[0]=="Error" || chk_error_2[0]=="Error" || chk_error_4[0]=="Error")
			{
				// sucessfully connected,but something wrong in returnvalue
				ShowErrorMessage("GuidMsg0_0",true,false);
				connection_pass_1=false;
			}
			else
			{
				InputUserData(get_starting_data.text);
				InputRubyProductData(get_ruby_product_data.text);
				// The inventory reply is "count,value": the value is read only when the count is
				// above zero, for example "2,150" sets invGetRuby 2 and curRubyUpdate 150.
				if(chk_error_4[0]!=null) BlackBox.invGetRuby=int.Parse(chk_error_4[0]);
				if(BlackBox.invGetRuby>0 && chk_error_4[1]!=null) BlackBox.curRubyUpdate=int.Parse(chk_error_4[1]);
				connection_pass_1=true;
			}

			// The leaderboard is fetched after the first batch, so it can be requested with the
			// same app id.
			string getleaderboarddata=BlackBox.targetUrl
			+"?appid="+WWW.EscapeURL(myAppId)
			+"&command="+1;
			
			get_score_data=new WWW(getleaderboarddata);
			
			yield return get_score_data;

			string[] chk_error_3=null;
			if(string.IsNullOrEmpty(get_score_data.error)) chk_error_3=get_score_data.text.Split(new char[]{",".ToCharArray()[0]});

			if(!string.IsNullOrEmpty(get_score_data.error))
			{
				// not sucessfully connected
				ShowErrorMessage("GuidMsg2",false,true);
				connection_pass_2=false;
			}
			else if(chk_error_3[0]=="Error")
			{
				// sucessfully connected,but something wrong in returnvalue
				ShowErrorMessage("GuidMsg0_0",false,true);
				connection_pass_2=false;
			}
			else
			{
				InputRankData(get_score_data.text);
				connection_pass_2=true;
			}

			// A first run saves the id assigned by the server and seeds the coin count from field
			// 11 of the user data.
			if(IgotNewID)
			{
				PlayerPrefs.SetString("Lo_Appid",BlackBox.curAppId);
				BlackBox.curCoin=firstcoinnum;
			}

		
		// Lost-record recovery and item-value setup run only when every request succeeded.
		// Otherwise lostcheck stays false and the player must retry.
		if(connection_pass_1 && connection_pass_2 && !popup.news.group.active)
		{
			StartCoroutine(RestoreLostRecord());
			BnTSysValueReset();
		}
	}
	
	public virtual void FixedUpdate()
	{
		// Time.time is seconds since startup, so NextScene_DelyTime (default 1.5) is a minimum
		// time on the loading screen, not a delay after loading.
		loadingtimmer=Time.time;
		
		if(connection_pass_1 && connection_pass_2)
		{
			// At 0.9 per physics step the bar needs 112 steps to pass 100 (111 steps reach 99.9).
			if(progesspersent<100) progesspersent+=0.9f;
			else
			{
				progesspersent=100;
				// Once full, the bar waits for both recovery and the news images. Pending news
				// pages are redrawn every step while shown, so ReadyToGO is set only when there
				// are no pages.
				if(lostcheck && newsloadingisdone) if(numofnewspage>0) shownews(currentpage); else ReadyToGO=true;
			}
			
			// The mask offset runs from 0 to -1. At 50 percent the offset is -0.5, which uncovers
			// half of the bar.
			float progesst=progesspersent/100*-1;
			LoadBar.renderer.material.SetTextureOffset("_Mask",new Vector2(progesst,0));
			
			int shownpersent=(int)progesspersent;
			persentnmumtxt.text= shownpersent + "%";
			// Activation is not requested until loadingscene exists, which happens one step after
			// ReadyToGO, and finalload makes it happen once.
			if(loadingtimmer>NextScene_DelyTime && progesspersent>=100 && loadingscene!=null && ReadyToGO && !finalload)
			{
				finalload=true;
				StartCoroutine(LoadNextScene());

			}
		}
		
		if(ReadyToGO)
		{
			if(!GameisStarting)
			{
				// The main menu loads in the background with activation held back until
				// LoadNextScene releases it.
				GameisStarting=true;
				loadingscene=Application.LoadLevelAsync("2_MainMenu");
				loadingscene.allowSceneActivation=false;
			}
		}
		else
		{		
			// Escape is re-armed only after the key is released, so holding it fires one action.
			if(!Input.GetKey(KeyCode.Escape) && !BlackBox.escisready) BlackBox.escisready=true;
		
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if(popison)
			{				
				if(popup.news.group.active)
				{	
					if(Input.GetKey(KeyCode.Escape) && buttonisready && BlackBox.escisready) StartCoroutine(ButtonHit(popup.news.x_button,closefx,0.5f,true));
					
					if(Physics.Raycast(ray,out touched))
					{					
						// Hits are matched by comparing the hit object's position with each
						// button's position, not by object identity.
						if(touched.transform.position==popup.news.x_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.news.x_button,closefx,0.5f,true));
						if(touched.transform.position==popup.news.nextbutton.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.news.nextbutton,closefx,0.5f,false));
						if(touched.transform.position==popup.news.link_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.news.link_button,selectfx,0.5f,false));
						
					}	
				}
				
				if(popup.message.group.active)
				{	
					if(Input.GetKey(KeyCode.Escape) && buttonisready && BlackBox.escisready) StartCoroutine(ButtonHit(popup.message.x_button,closefx,0.5f,true));
					
					if(Physics.Raycast(ray,out touched))
					{					
						if(touched.transform.position==popup.message.x_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.message.x_button,closefx,0.5f,true));
						if(touched.transform.position==popup.message.retryButton.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.message.retryButton,selectfx,0.5f,false));
						
					}	
				}
				
				if(popup.ox.group.active)
				{	
					if(Input.GetKey(KeyCode.Escape) && buttonisready && BlackBox.escisready) StartCoroutine(ButtonHit(popup.ox.x_button,closefx,0.5f,true));
					
					if(Physics.Raycast(ray,out touched))
					{					
						if(touched.transform.position==popup.ox.x_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.ox.x_button,closefx,0.5f,true));
						if(touched.transform.position==popup.ox.o_button.position && Input.GetMouseButton(0) && buttonisready) StartCoroutine(ButtonHit(popup.ox.o_button,selectfx,0.5f,true));
						
					}
				}
				
			}
			else
			{
				// With no popup open, Escape goes through the error popup's close button, which
				// opens the quit-confirm popup.
				if(Input.GetKey(KeyCode.Escape) && buttonisready && BlackBox.escisready) StartCoroutine(ButtonHit(popup.message.x_button,closefx,0.5f,true));
			}		
			// Releasing the mouse re-arms buttons, so a held press triggers at most one ButtonHit.
			if(!Input.GetMouseButton(0) && !buttonisready) buttonisready=true;
		}
	}
	
	/// <summary>
	/// Plays the click sound and grows the button on x and z for the sound's length, then runs the
	/// button's action. A press at the same position as BlackBox.justclickpos is dropped.
	/// clickonce=true keeps that position stored, so the button stays locked until another button
	/// is pressed; false clears it after the sound.
	/// </summary>
	public virtual IEnumerator ButtonHit(Transform buttonname, AudioClip clicksound, float enlargesize, bool clickonce)
	{
		bool blockcommand=false;
		buttonisready=false;
		BlackBox.escisready=false;
		if(BlackBox.justclickpos!=buttonname.position)
		{
			BlackBox.justclickpos=buttonname.position;
			blockcommand=false;
			fxaudiosource.clip=clicksound;
			fxaudiosource.Play();
			// The y scale is forced to 1 both times, so these buttons are assumed to be flat with
			// y scale 1.
			buttonname.localScale=new Vector3((buttonname.localScale.x+enlargesize),1,(buttonname.localScale.z+enlargesize));
			yield return new WaitForSeconds(clicksound.length);
			buttonname.localScale=new Vector3((buttonname.localScale.x-enlargesize),1,(buttonname.localScale.z-enlargesize));
			if(!clickonce) BlackBox.justclickpos=Vector3.zero;
		}
		else blockcommand=true;
		
		if(!blockcommand)
		{
			if(buttonname==popup.news.x_button)
			{
				// Closing the last news page loads the main menu directly, without the ReadyToGO
				// path in FixedUpdate.
				AsyncOperation loadingscene=null;
				loadingscene=Application.LoadLevelAsync("2_MainMenu");
				yield return loadingscene;
			}
			else if(buttonname==popup.news.nextbutton)
			{
				currentpage++;
				shownews(currentpage);
			}
			else if(buttonname==popup.news.link_button)
			{
				Application.OpenURL(currenttargeturl);
			}
			else if(buttonname==popup.message.x_button)
			{
				// Closing the error popup does not quit; it opens the yes/no popup. Its cancel
				// button restarts Start, and its confirm button quits.
				if(popup.message.group.active) popup.message.group.SetActive(false);
				popup.ox.group.SetActive(true);
				popison=true;
			}
			else if(buttonname==popup.message.retryButton)
			{
				if(popup.message.group.active) popup.message.group.SetActive(false);
				StartCoroutine(Start());
			}
			else if(buttonname==popup.ox.x_button)
			{
				if(popup.ox.group.active) popup.ox.group.SetActive(false);
				StartCoroutine(Start());
			}
			else if(buttonname==popup.ox.o_button)
			{
				StartCoroutine(ExitTheGame());
			}
		}
		
	}
	
	public virtual IEnumerator ExitTheGame()
	{
		// Waits for the select sound to finish before quitting, so the click is heard.
		yield return new WaitForSeconds(selectfx.length);
		Application.Quit();
	}
	
	/// <summary>
	/// Parses the comma-separated user reply. Field 5 is itself split on '/' into box id, bomb id,
	/// timer id and nine ';'-separated tables. Field 16 is the news page count N; fields 17 to 16+N
	/// hold image hosts and 17+N to 16+2N hold link hosts. For example, N=2 puts images at 17 and
	/// 18 and links at 19 and 20.
	/// </summary>
	public virtual void InputUserData(string input)
	{
		string[] newformat=input.Split(new char[]{",".ToCharArray()[0]});
		BlackBox.curAppId=newformat[0];
		// The id is saved here as soon as the reply parses, as well as after the requests for a
		// new player.
		PlayerPrefs.SetString("Lo_Appid",BlackBox.curAppId);
		BlackBox.curLevel=int.Parse(newformat[1]);
		BlackBox.curRuby=int.Parse(newformat[2]);
		BlackBox.curCrainID=newformat[3];
		BlackBox.curJoystickID=newformat[4];
		
		string bntdata=newformat[5];
		string[] seconddevide=bntdata.Split(new char[]{"/".ToCharArray()[0]});
		BlackBox.curBoxID=seconddevide[0];
		BlackBox.curBombid=int.Parse(seconddevide[1]);
		BlackBox.curTimeid=int.Parse(seconddevide[2]);
		bntdata=seconddevide[3];
		BlackBox.bntt_bnum=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[4];
		BlackBox.bntt_bpower=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[5];
		BlackBox.bntt_blevel=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[6];
		BlackBox.bntt_bruby=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[7];
		BlackBox.bntt_bcoin=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[8];
		BlackBox.bntt_ttime=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[9];
		BlackBox.bntt_tlevel=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[10];
		BlackBox.bntt_truby=bntdata.Split(new char[]{";".ToCharArray()[0]});
		bntdata=seconddevide[11];
		BlackBox.bntt_tcoin=bntdata.Split(new char[]{";".ToCharArray()[0]});

		BlackBox.curBackID=newformat[6];
		BlackBox.RubybyLvl=int.Parse(newformat[7]);
		BlackBox.CoinbyLvl=int.Parse(newformat[8]);
		BlackBox.LvlClearPoint=long.Parse(newformat[9]);
		// The invariant culture makes "1.5" parse the same on devices whose locale uses a decimal
		// comma.
		BlackBox.AddScoreRate=float.Parse(newformat[10], System.Globalization.CultureInfo.InvariantCulture);
		
		firstcoinnum=int.Parse(newformat[11]);
		// These four values are overwritten by BnTSysValueReset from the tables when startup
		// succeeds.
		BlackBox.Bomb_Coin_Cost=int.Parse(newformat[12]);
		BlackBox.Timmer_Coin_Cost=int.Parse(newformat[13]);
		BlackBox.NumofBomb=int.Parse(newformat[14]);
		BlackBox.TimmerAddTime=int.Parse(newformat[15]);

		
		myAppId=BlackBox.curAppId;

		
		numofnewspage=0;
		numofnewspage=int.Parse(newformat[16]);
		// Arrays are sized to the page count, so shownews can index them with page-1.
		popup.news.NewsImages=new Texture2D[numofnewspage];
		NewsURL=new string[numofnewspage];
		
		if(numofnewspage>0)
		for(int lp=0;lp<numofnewspage;lp++)
		{
			// Each page's image loads in its own coroutine while the link URL is filled in at
			// once.
			StartCoroutine(URLImageLoading(newformat,lp,numofnewspage));
			
			if(newformat[lp+numofnewspage+17]==null || newformat[lp+numofnewspage+17]==string.Empty) NewsURL[lp]=string.Empty;
			else NewsURL[lp]="http://"+newformat[lp+numofnewspage+17];
			
		}
		else newsloadingisdone=true;
		
	}
	
	/// <summary>
	/// The loop runs only once. Only the coroutine for the last index sets newsloadingisdone, so
	/// that flag tracks the last page's image, not all of them.
	/// </summary>
	public virtual IEnumerator URLImageLoading(string[] newformat, int newsindex, int numofpage)
	{
		while(true)
		{
			string sendurl= "http://" + newformat[newsindex + 17];
			WWW imgurl = new WWW(sendurl);
			yield return imgurl;
			// The texture is created at 480x854, and LoadImageIntoTexture then replaces its size
			// and contents with the downloaded image.
			popup.news.NewsImages[newsindex]= new Texture2D(480,854);
			imgurl.LoadImageIntoTexture(popup.news.NewsImages[newsindex]);
			if(newsindex==numofpage-1) 
			{
				newsloadingisdone=true;
				break;
			}
			break;
		}
	}
	
	/// <summary>
	/// Compares today's date as a yyyyMMdd integer, such as 20240131, with the stored one, and
	/// records today whenever they differ. A second call on the same day returns true.
	/// </summary>
	public virtual bool NewsAlreadySeenCheck()
	{
		int todayDate= int.Parse(DateTime.Now.ToString("yyyyMMdd"));
		var isSeen=false;
		if(PlayerPrefs.HasKey("Lo_ISawNews"))
		{
			var lastNewsSeenDate=PlayerPrefs.GetInt("Lo_ISawNews");
			if(lastNewsSeenDate==todayDate) isSeen=true;
			else isSeen=false;
		}
		if(!isSeen) PlayerPrefs.SetInt("Lo_ISawNews",todayDate);
		
		return isSeen;
	}
	
	public virtual void shownews(int pn)
	{
		if(popup.message.group.active) popup.message.group.SetActive(false);
		if(!popup.news.group.active) popup.news.group.SetActive(true);
		if(!popison) popison=true;
		// Page numbers wrap only with more than one page: 0 goes to the last page and N+1 goes
		// back to 1.
		if(pn<1 && numofnewspage>1)
		{
			pn=numofnewspage;
			currentpage=pn;
		}
		if(pn>numofnewspage && numofnewspage>1)
		{
			pn=1;
			currentpage=pn;
		}
		// With several pages, Next is shown at half alpha and the close button is hidden until the
		// last page. With three pages, pages 1 and 2 show Next and page 3 shows close.
		if(numofnewspage>1)
		{
			float alp=.5f;
			Color tmp=popup.news.nextbutton.renderer.material.color;
			tmp.a=alp;
			popup.news.nextbutton.renderer.material.color=tmp;
			if(currentpage==1)
			{
				popup.news.nextbutton.renderer.enabled=true;
				popup.news.nextbutton.collider.enabled=true;
				popup.news.x_button.active=false;
				popup.news.x_button.renderer.enabled=false;
				popup.news.x_button.collider.enabled=false;
			}
			else if(currentpage>1 && currentpage<numofnewspage)
			{
				popup.news.nextbutton.renderer.enabled=true;
				popup.news.nextbutton.collider.enabled=true;
				popup.news.x_button.active=false;
				popup.news.x_button.renderer.enabled=false;
				popup.news.x_button.collider.enabled=false;
			}
			else if(currentpage==numofnewspage)
			{
				popup.news.nextbutton.renderer.enabled=false;
				popup.news.nextbutton.collider.enabled=false;
				popup.news.x_button.active=true;
				popup.news.x_button.renderer.enabled=true;
				popup.news.x_button.collider.enabled=true;
			}
		}
		else if(numofnewspage==1)
		{
			popup.news.nextbutton.renderer.enabled=false;
			popup.news.nextbutton.collider.enabled=false;
			popup.news.x_button.active=true;
			popup.news.x_button.renderer.enabled=true;
			popup.news.x_button.collider.enabled=true;
		}
		
		// Pages are 1-based while the image and URL arrays are 0-based.
		int delynum=pn-1;
		newsbgimg.renderer.material.mainTexture = popup.news.NewsImages[delynum];
		currenttargeturl=NewsURL[delynum];
	}
	
	public virtual void InputRubyProductData(string input)
	{
		// The product reply has three lines: quantities, costs and bonuses, each kept as raw text.
		string[] rubyinput=input.Split(new char[]{"\n".ToCharArray()[0]});
		BlackBox.curRuby_Quantity=rubyinput[0];
		BlackBox.curRuby_Cost=rubyinput[1];
		BlackBox.curRuby_Bonus=rubyinput[2];
	}

	
	public virtual void InputRankData(string input)
	{
		// The rank reply has six lines. An empty first line means no ranking yet, and two-entry
		// placeholders are stored instead.
		string[] curRankData=input.Split(new char[]{"\n".ToCharArray()[0]});
		if(curRankData[0]==string.Empty)
		{
			BlackBox.curRankCountryData="0,0";
			BlackBox.curRankScoreData="0,0";
			BlackBox.curRankNameData="NO RECORD,NO RECORD";
			BlackBox.curMyWorldRank="out";
			BlackBox.curLowScore=0;
			BlackBox.curtmpID="NO ID,NO ID";
		}
		else
		{
			BlackBox.curRankCountryData=curRankData[0];
			BlackBox.curRankScoreData=curRankData[1];
			BlackBox.curRankNameData=curRankData[2];
			BlackBox.curMyWorldRank=curRankData[3];
			BlackBox.curLowScore=int.Parse(curRankData[4]);
			BlackBox.curtmpID=curRankData[5];
		}
		
		// Runs after either branch, so the score cut line is recomputed from whichever data was
		// stored.
		importblackbox.UpdateWorldScoreCutLine();
		
	}
	
	/// <summary>
	/// check1 and check2 pick which connection flag to clear; the first covers the data requests
	/// and the second the leaderboard. On the iOS market the close button is hidden, so only retry
	/// is offered.
	/// </summary>
	public virtual void ShowErrorMessage(string transMessage, bool check1, bool check2)
	{
		if(check1) connection_pass_1=false;
		if(check2) connection_pass_2=false;
		if(!popup.message.group.active)
		{
			if(BlackBox.selMarket=="IOS_AppStore")
			{
				popup.message.x_button.collider.enabled=false;
				popup.message.x_button.renderer.enabled=false;
			}
			popup.message.group.SetActive(true);
		}
		popup.message.retryButton.collider.enabled=true;
		popup.message.retryButton.renderer.enabled=true;
		popup.message.retryText.renderer.enabled=true;
		
		popup.message.message_txt.text=importlang.AutoTrans(transMessage,popup.message.message_txt,false,0);
		popison=true;
	}
	
	/// <summary>
	/// Replays a score and a level-up that were saved locally after an earlier upload failed. Each
	/// saved key is deleted only after the server accepts it, so a failed replay is tried again on
	/// the next start; lostcheck is set however the requests end.
	/// </summary>
	public virtual IEnumerator RestoreLostRecord()
	{
		string[] chkerror=null;
		string[] chklvlerror=null;
		WWW get_rank_up_result = null;
		WWW send_levelup_info = null;
		string s_appid=BlackBox.curAppId;
		// This default is used only when a saved score fails its check, and in that case nothing
		// is sent.
		long s_score=BlackBox.curscore - BlackBox.scorescramble;
		string s_name=BlackBox.curname;
		int s_countryc=BlackBox.curcountrynum;
		int s_level=BlackBox.curLevel;
		string s_history="none";

		long lastlostscore=0L;
		if(PlayerPrefs.HasKey("Lo_SSatError"))
		{
			string getlostdata=PlayerPrefs.GetString("Lo_SSatError");
			string[] lostdata=getlostdata.Split(new char[]{",".ToCharArray()[0]});
			long nakedscore=long.Parse(lostdata[0]);
			long saltedscore=long.Parse(lostdata[1]);
			// The stored pair is accepted only if salted/3-158 equals the plain score. For
			// example, 1000 is stored with 3474, and 3474/3-158 is 1000.
			saltedscore=saltedscore/3 - 158;
			if(nakedscore==saltedscore)
			{
				s_score=nakedscore;
				lastlostscore=s_score;
			}
			else lastlostscore=0;
			 
			
			// A verified score of 0 is treated as no saved score and is not sent.
			if(lastlostscore!=0)
			{			
				// The hash covers the same values sent in the query, plus the command number 8 and
				// BlackBox.secretKey, in this order; the server presumably checks it against the
				// query.
				string hash=MD5functions.Md5SumAction(s_appid + s_score + s_name + s_countryc + s_history + 8 + BlackBox.secretKey);
				string updatemyrank=BlackBox.targetUrl
				+"?appid="+WWW.EscapeURL(s_appid)
				+"&nscore="+s_score
				+"&nname="+WWW.EscapeURL(s_name)
				+"&nccode="+s_countryc
				+"&nhistory="+WWW.EscapeURL(s_history)
				+"&command="+8
				+"&hash="+hash;
			
				
				get_rank_up_result=new WWW(updatemyrank);
			
				yield return get_rank_up_result;

				if(string.IsNullOrEmpty(get_rank_up_result.error)) chkerror=get_rank_up_result.text.Split(new char[]{",".ToCharArray()[0]});
				if(string.IsNullOrEmpty(get_rank_up_result.error) && chkerror[0]!="Error")
				{
				string temprank=get_rank_up_result.text;
				string[] curRankData=temprank.Split(new char[]{"\n".ToCharArray()[0]});				
				BlackBox.curRankCountryData=curRankData[0];
				BlackBox.curRankScoreData=curRankData[1];
				BlackBox.curRankNameData=curRankData[2];
				BlackBox.curMyWorldRank=curRankData[3];
				BlackBox.curLowScore=int.Parse(curRankData[4]);
				
				PlayerPrefs.DeleteKey("Lo_SSatError");
				}
			}
		}
		
		if(PlayerPrefs.HasKey("Lo_LostLevel"))
		{
			// The saved level replaces the current one in the request.
			s_level=PlayerPrefs.GetInt("Lo_LostLevel");

				long prevClearPoint=BlackBox.LvlClearPoint;
				string uplevelinfo=BlackBox.targetUrl
				+"?appid="+WWW.EscapeURL(s_appid)
				+"&nlevel="+s_level
				+"&command="+9;
				
				send_levelup_info=new WWW(uplevelinfo);
			
				yield return send_levelup_info;

				if(string.IsNullOrEmpty(send_levelup_info.error)) chklvlerror=send_levelup_info.text.Split(new char[]{",".ToCharArray()[0]});
				if(string.IsNullOrEmpty(send_levelup_info.error) && chklvlerror[0]!="Error")
				{

				string tempdata=send_levelup_info.text;
				string[] curLevelData=tempdata.Split(new char[]{",".ToCharArray()[0]});
				
				// The level-up reply holds clear points, score rate, total rubies, coins to add
				// and an optional new level. An empty level field adds one to the current level.
				BlackBox.LvlClearPoint=long.Parse(curLevelData[0]);
				BlackBox.AddScoreRate=float.Parse(curLevelData[1], System.Globalization.CultureInfo.InvariantCulture);
						
				int lvlrubyaddtotalpoint=int.Parse(curLevelData[2]);
				int lvlrubyaddpoint=lvlrubyaddtotalpoint-BlackBox.curRuby;
				// Rubies are set to the server's total, but coins are added to the current count.
				BlackBox.curRuby=lvlrubyaddtotalpoint;

						
			
				BlackBox.curCoin+=int.Parse(curLevelData[3]);
				if(curLevelData[4]!=string.Empty) BlackBox.curLevel=int.Parse(curLevelData[4]);
				else BlackBox.curLevel=BlackBox.curLevel+1;
				if(BlackBox.curLevel==2)
				{
					string actionID="YOUR_TAPJOY_ACTION_ID";
					TapjoyPlugin.ActionComplete(actionID);
				}
				
				// Per-level score counters restart, and the remaining points equal the new level's
				// clear target.
				BlackBox.exaddscore=0;
				BlackBox.dpgettingscore=0L;
				BlackBox.totalremainpoint=BlackBox.LvlClearPoint;
				PlayerPrefs.DeleteKey("Lo_LostLevel");
				}
		}
		lostcheck=true;
	}

	/// <summary>
	/// Releasing activation lets the main-menu load started in FixedUpdate finish and switch
	/// scenes.
	/// </summary>
	public virtual IEnumerator LoadNextScene()
	{
		loadingscene.allowSceneActivation=true;
		
		yield return loadingscene;
		
		
	}
	
	/// <summary>
	/// Uses the current bomb and timer ids as indexes into the tables parsed from the user data,
	/// and sets the active bomb count, cost and power plus the timer bonus and cost. It must run
	/// after InputUserData has filled those tables.
	/// </summary>
	public virtual void BnTSysValueReset()
	{
		int tempBombid=BlackBox.curBombid;
		int tempTimmerid=BlackBox.curTimeid;
		BlackBox.NumofBomb=int.Parse(BlackBox.bntt_bnum[tempBombid]);
		BlackBox.Bomb_Coin_Cost=int.Parse(BlackBox.bntt_bcoin[tempBombid]);
		BlackBox.bntsys_bpower=int.Parse(BlackBox.bntt_bpower[tempBombid]);
		BlackBox.TimmerAddTime=int.Parse(BlackBox.bntt_ttime[tempTimmerid]);
		BlackBox.Timmer_Coin_Cost=int.Parse(BlackBox.bntt_tcoin[tempTimmerid]);

	}
	
	public virtual string ISOPhoneCode(string Cname)
	{
		return null;
	}
}
