using UnityEngine;

/// <summary>
/// Turns message codes into English, Korean or Japanese text and swaps the TextMesh font to match.
/// The language is chosen from the device country stored in BlackBox.
/// </summary>
[System.Serializable]
public class Multi_Lang_Set : MonoBehaviour{
	public string inv_titletext		=string.Empty;		//초대코드 입력 타이틀 값.
	public string inv_confirmbuttontext	=string.Empty;		//초대코드 입력 확인 버튼 값.
	public string inv_skipbuttontext	=string.Empty;		//초대코드 입력 스킵 버튼 값.
	public GUIText testtext;
	public GameObject [] ChObj;								//게임안에 있는 등장인물 오브젝트 정보
	private int engMaxChars		=13; 		//영어:text줄의 최대 글자 수
	private int korMaxChars		=8; 		//한글:text줄의 최대 글자 수
	private int jpnMaxChars		=12; 		//일어:text줄의 최대 글자 수
	private int maxLineChars; 		//현재 언어:text줄의 최대 글자 수
	private bool useAutoLine 	= true;
	public BlackBox importblackbox;							//블랙박스의 멤버변수들을 가져와서 사용함.
	[System.NonSerialized]
	public static int langset;								//언어값 : 영어:0, 한글:1, 일어:2
	public string transedMsg;
	
	//Font,Material 정보
	public Font engfont;						//영어류일 경우 변환될 폰트.
	public Material engfontmat;
	public Font korfont;						//한글일 경우 변환될 폰트.
	public Material korfontmat;
	public Font jpnfont;						//일어일 경우 변환될 폰트.
	public Material jpnfontmat;
	public Font engfont2;						//영어류일 경우 변환될 폰트.
	public Material engfontmat2;
	public Font korfont2;						//한글일 경우 변환될 폰트.
	public Material korfontmat2;
	public Font jpnfont2;						//일어일 경우 변환될 폰트.
	public Material jpnfontmat2;

	//보드 메뉴에서 특정의 상황이 발생했을 경우의 다국어 코드를 스트링에 담아서 리턴함
	public virtual void InvitationMenuTrans(int CodeNum ,int rubynum){
		// Each array holds one UI element (title, confirm button or skip button) in all three
		// languages, indexed by langset: 0 English, 1 Korean, 2 Japanese.
		string[] inv_titlemsg	= new string[3];
		string[] inv_confirmmsg 	= new string[3];
		string[] inv_skipmsg 	= new string[3];
		switch(CodeNum){
		//다국어 코드 : CheckInvitationMenu0
		case 0:
			//초대코드 입력 타이틀 부분.
			inv_titlemsg[0]	= "Input the invitation code";
			inv_titlemsg[1]	= "초대코드입력";
			inv_titlemsg[2]	= "招待コード入力";
			//초대코드 입력 확인 버튼 값.
			inv_confirmmsg[0]	= "Confirm";
			inv_confirmmsg[1]	= "확인";
			inv_confirmmsg[2]	= "確認";
			//초대코드 입력 취소 버튼 값.
			inv_skipmsg[0]	= "Skip";
			inv_skipmsg[1]	= "취소";
			inv_skipmsg[2]	= "スキップ";
			break;
			
		//다국어 코드 : CheckInvitationMenu1
		case 1:
			//초대코드 입력 타이틀 부분.
			inv_titlemsg[0]	= "The Code is invalid";
			inv_titlemsg[1]	= "무효한 초대코드입니다.";
			inv_titlemsg[2]	= "無効なコードです";
			//초대코드 입력 확인 버튼 값.
			inv_confirmmsg[0]	= "Reconfirm";
			inv_confirmmsg[1]	= "재입력";
			inv_confirmmsg[2]	= "再確認";
			//초대코드 입력 취소 버튼 값.
			inv_skipmsg[0]	= "Skip";
			inv_skipmsg[1]	= "취소";
			inv_skipmsg[2]	= "スキップ";
			break;

		//다국어 코드 : CheckInvitationMenu2
		case 2:
			//초대코드 입력
			inv_titlemsg[0]	= "Benefits of invitation Get " + rubynum + "rubies!";
			// The Korean title keeps its literal backslashes in the string.
			inv_titlemsg[1]	= "초대특전으로 \\\\루비 " + rubynum + "개를 획득!";
			inv_titlemsg[2]	= "招待特典でルビー" + rubynum + "個をゲット！";
			//초대코드 입력 확인 버튼 값.
			inv_confirmmsg[0]	= "Confirm";
			inv_confirmmsg[1]	= "확인";
			inv_confirmmsg[2]	= "確認";
			//초대코드 입력 취소 버튼 값.
			inv_skipmsg[0]	= "";
			inv_skipmsg[1]	= "";
			inv_skipmsg[2]	= "";
			break;
		}
				
		// langset is read here but not set, so a font change through SettingFontMat must have
		// happened first for the current country. For a CodeNum other than 0 to 2 the entries stay
		// null.
		// The title wraps at 8 characters regardless of language.
		inv_titletext				= FormatString2(inv_titlemsg[langset], 8);
		inv_confirmbuttontext		= inv_confirmmsg[langset];
		inv_skipbuttontext			= inv_skipmsg[langset];		
	}

	
	//시스템 메세지를 다국 전환하는 함수
	public virtual string AutoTrans(string Msgcode ,TextMesh txtobj ,bool simpletrans ,int fontstyle){
		//폰트와 Material을 전환시킨다음에 다국 전환 시작.
		//폰트 전환..
		string[] langmsg	= new string[3];
		// This runs first because it sets langset and maxLineChars, which the lookup and
		// FormatString below depend on.
		SettingFontMat(txtobj, fontstyle);	//영어나 한글,일어 폰트를 선택함.
		
		//일반문장의 간단 변환
		if(!simpletrans){
			//'다국어 정보 조사
			switch (Msgcode){
			//서버에 접속 실패했음을 알리는 경고 메세지
			case "GuidMsg0_0":
				langmsg[0] = "Sorry, communication with the server has failed. Please try later.";
				langmsg[1] = "죄송합니다. 서버와의 통신이 실패했습니다. 잠시후 다시 시도해 주세요.";
				langmsg[2] = "申し訳ありませんが、サーバーとの通信に失敗しました。後でやり直してください。";
				// useAutoLine is a field, so each case must set it. A code that matches no case
				// keeps the value from the previous call.
				useAutoLine = true;
				break;
			//서버 연결시도시 연결이 완료되기 전까지 보여지는 메세지
			case "GuidMsg0":
				langmsg[0] = "Connecting to server";
				langmsg[1] = "서버와 통신중 입니다.";
				langmsg[2] = "サーバーとの通信中です。";
				useAutoLine = true;
				break;
			//서버 연결시도시 세이브를 시도한다는 메세지
			case "GuidMsg0_1":
				langmsg[0] = "Saving ...";
				langmsg[1] = "저장중입니다....";
				langmsg[2] = "保存しています。";
				useAutoLine = true;
				break;
			//메세지 타이틀 1에 대한 설명 
			case "GuidMsg1":
				langmsg[0] = "Loading ...";
				langmsg[1] = "로딩중입니다 ...";
				langmsg[2] = "ローディング中です。";
				useAutoLine = true;
				break;
			case "GuidMsg2":
				langmsg[0] = "Check Your Network";
				langmsg[1] = "네트워크를 확인해주세요.";
				langmsg[2] = "ネットワークを    ご確認下さい";
				useAutoLine = true;
				break;
			case "GuidMsg3":
				langmsg[0] = "Connection Fail. Please Check Your Network.";
				langmsg[1] = "네트워크 접속이 안됩니다. 네트워크 연결을 확인해주세요.";
				langmsg[2] = "ネットが繋がっておりません。ネット接続をご確認下さい。";
				useAutoLine = true;
				break;
			case "GuidMsg4":
				langmsg[0] = "Sorry. You Dont Have Enough Ruby.";
				langmsg[1] = "루비가 부족합니다. 루비를 구입해주세요.";
				langmsg[2] = "ルビーが不足しております。ルビーを購入して下さい。";
				useAutoLine = true;
				break;
			case "GuidMsg5":
				// This message already contains its own line breaks, so automatic wrapping is
				// turned off.
				langmsg[0] = "Not Enough Coin. \nWant to exchange \nruby to coin?";
				langmsg[1] = "코인이 부족합니다.\n루비를 코인으로\n교환하시겠습니까?";
				langmsg[2] = "コインが不足しています。\nルビーをコインに\n交換しますか？";
				useAutoLine = false;
				break;
			case "GuidMsg6":
				langmsg[0] = "Sorry. You Don't Have Enough Ruby For the Item";
				langmsg[1] = "아이템 구입을 위한 루비가 부족합니다. 루비를 구입해주세요.";
				langmsg[2] = "アイテム購入に必要なルビーが不足しております。ルビーを購入して下さい。";
				useAutoLine = true;
				break;
			case "GuidMsg7":
				langmsg[0] = "Purchase process has been canceled.";
				langmsg[1] = "구입이 취소되었습니다.";
				langmsg[2] = "購入が取消されました。";
				useAutoLine = true;
				break;
			case "GuidMsg8":
				langmsg[0] = "Check Your Net Connection. The process will continue.";
				langmsg[1] = "네트워크를 확인하세요. 연결후 구입과정이 진행됩니다.";
				langmsg[2] = "ネットワークの接続を 確認して下さい。接続後に購入が可能です。";
				useAutoLine = true;
				break;
			case "GuidMsg9":
				langmsg[0] = "Purchase process has been canceled due to illigal operation.";
				langmsg[1] = "입력 정보에 문제가 발생하여 구입에 실패하였습니다.";
				langmsg[2] = "入力情報に問題が有り購入が出来ませんでした。";
				useAutoLine = true;
				break;
			case "GuidMsg10":
				langmsg[0] = "Ruby has been recovered from poor net connection.";
				langmsg[1] = "불안정한 네트워크로부터 루비가 복구되었습니다.";
				langmsg[2] = "ネットが不安定でルビーの数が修復されました。";
				useAutoLine = true;
				break;
			case "GuidMsg11":
				langmsg[0] = "TANK YOU \n Purchase process has been completed.";
				langmsg[1] = "감사합니다. 구입이 완료되었습니다.";
				langmsg[2] = "購入が完了しました。有り難うございます。";
				useAutoLine = true;
				break;
			case "GuidMsg12":
				langmsg[0] = "TANK YOU \n Processing...";
				langmsg[1] = "감사합니다. 잠시만 기다려주세요.";
				langmsg[2] = "処理中です。少々お待ち下さい。";
				useAutoLine = true;
				break;
			case "GuidMsg13":
				langmsg[0] = "You Don't Have Enough Ruby. Would you buy the ruby \u200B\u200Bnow?";
				langmsg[1] = "루비가 부족합니다. 지금 루비를 구입하시겠습니까?";
				langmsg[2] = "ルビーが不足しています。今ルビーを購入しますか？";
				useAutoLine = true;
				break;
			case "GuidMsg14":
				langmsg[0] = "Item exchange has been completed.";
				langmsg[1] = "아이템 교환이 완료되었습니다.";
				langmsg[2] = "アイテムの交換が完了しました。";
				useAutoLine = true;
				break;
			case "GuidMsg15":
				langmsg[0] = "Do you want to exchange the item?";
				langmsg[1] = "아이템을 교환하시겠습니까?";
				langmsg[2] = "アイテムを交換しますか？";
				useAutoLine = true;
				break;
			case "GuidMsg16":
				langmsg[0] = "Item Unlocked";
				langmsg[1] = "잠금이 해제된 아이템이 있습니다.";
				langmsg[2] = "ロックが解除されたアイテムがあります。";
				useAutoLine = true;
				break;	
			case "GuidMsg17":
				langmsg[0] = "Please Wait. Point to the Ruby is in transition.";
				langmsg[1] = "포인트를 루비로 전환중 입니다.";
				langmsg[2] = "ポイントをルビーに移行中です。";
				useAutoLine = true;
				break;	
			case "GuidMsg18":
				langmsg[0] = "Transition has been canceled. Please try again.";
				langmsg[1] = "포인트를 루비로 전환중 취소되었습니다. 다시 시도해 주세요.";
				langmsg[2] = "ポイントをルビーに変換中にキャンセルされました。もう一度やり直してください。";
				useAutoLine = true;
				break;	
			case "GuidMsg19":
				langmsg[0] = "Updating point score. Please Wait.";
				langmsg[1] = "포인트 정보를 불러오는 중입니다. 잠시만 기다리세요.";
				langmsg[2] = "ポイント情報を読み込み中。しばらくお待ちください。";
				useAutoLine = true;
				break;	
			case "GuidMsg20":
				// The number is read at the moment the message is built.
				int earnedtappoint = BlackBox.earnedtappoint;
				langmsg[0] = "You earned " +  earnedtappoint + " Free Ruby.";
				langmsg[1] = "무료 루비 " +  earnedtappoint + " 개를 획득하였습니다.";
				langmsg[2] = "無料ルビー" +  earnedtappoint + "個を獲得しました";
				useAutoLine = true;
				break;	
			case "GuidMsg21":
				langmsg[0] = "Transition process has been canceled due to illigal operation.";
				langmsg[1] = "입력 정보에 문제가 발생하여 전환이 실패하였습니다.";
				langmsg[2] = "入力情報に問題が発生して変換が失敗しました。";
				useAutoLine = true;
				break;
			case "GuidMsg22":
				langmsg[0] = "No points added.";
				langmsg[1] = "추가된 포인트가 없습니다.";
				langmsg[2] = "追加されたポイントはありません。";
				useAutoLine = true;
				break;
			case "GuidMsg23":
				langmsg[0] = "Too Much Ruby. Please Try later";
				langmsg[1] = "루비가 너무 많습니다. 다음에 다시해 주세요.";
				langmsg[2] = "ルビーが多すぎます。その後、再びしてください。";
				useAutoLine = true;
				break;
			case "GuidMsg24":
				langmsg[0] = "Mission completed.";
				langmsg[1] = "미션이 완료되었습니다.";
				langmsg[2] = "ミッション完了しました。";
				useAutoLine = true;
				break;
			case "GuidMsg25":
				langmsg[0] = "FREE RUBY";
				langmsg[1] = "무료 루비";
				langmsg[2] = "無料ルビー";
				useAutoLine = true;
				break;
			case "GuidMsg26":
				int todaybonuscoin = BlackBox.TodayBonusCoin;
				// This message has manual line breaks and is not wrapped automatically.
				langmsg[0] = "* Daily Bonus * \n You got " +  todaybonuscoin + " bonus \n coins today.";
				langmsg[1] = "* 매일 매일 보너스 * \n 오늘 " +  todaybonuscoin + "개의 \n 보너스 코인을 받으셨습니다.";
				langmsg[2] = "* デイリーボーナス * \n 今日 " +  todaybonuscoin + "個のボーナスコイン \n を貰えました。";
				useAutoLine = false;
				break;		
			case "GuidMsg27":
				langmsg[0] = "Check Your Mission.";
				langmsg[1] = "미션을 확인해 주세요.";
				langmsg[2] = "ミッションを確認してください。";
				useAutoLine = true;
				break;
			}

			//개행 설정이 필요한 메세지인지 파악
			if(useAutoLine){
			// Wraps the text according to the current language's line width.
			transedMsg	= FormatString(langmsg[langset]);
			}
			else{
			transedMsg	= langmsg[langset];
			}
		}
		//단어나 짧은 문장의 다국 처리
		else{
		// In simple mode the code is returned as it is, after only the font change.
		transedMsg = Msgcode;
		}
		return transedMsg;
	}
	
	
	//문장이 길 경우에 자동으로 행구분을 해서 New스트링을 추가함
	public virtual string FormatString(string text){
		int index = 1;
		int linechars = 0;
		string result = string.Empty;
		string jpntext;
		string[] words = null;
		//일본어일 경우엔 스페이스 아닌 특수 케릭터를 기준으로 개행해야 보기가 좋음.
		if(langset==2){
			jpntext = JPSplitword(text, jpnMaxChars);
			return jpntext;
		}
		else{
			// The text is split on single spaces only, so tabs and existing newlines stay inside
			// words.
			words = text.Split(" "[0]);		
			for(int i=0; i< words.Length; i++){
				var word = words[i].Trim();
				// The first word counts toward the line width.
				if(i==0)	{ result = words[0]; linechars = word.Length; }
				if(i!=0){
					// Each later word adds its length plus one for its space. With a width of 13,
					// "Check Your Network" gives 5, then 10, then 18, so "Network" opens a new line.
					linechars += word.Length+1;
					if(linechars <= maxLineChars)	result = result + " " + word;
					else{
						// After a wrap the counter restarts at the length of the word that opens
						// the new line.
						linechars = word.Length;
						result = result + "\n" + word;
					}
				}
			}
			// Also mirrors the result to a debug GUIText when one is assigned.
			if(testtext != null)	testtext.text = result;
			return result;
		}
	}

	/// <summary>
	/// This works the same way as FormatString, but the caller chooses the line width instead of
	/// using the language's maxLineChars.
	/// </summary>
	public virtual string FormatString2(string text ,int maxchr){
		int index = 1;
		int linechars = 0;
		string result = string.Empty;
		string jpntext;
		string[] words = null;
		//일본어일 경우엔 스페이스 아닌 특수 케릭터를 기준으로 개행해야 보기가 좋음.
		if(langset==2){
			jpntext = JPSplitword(text, maxchr);
			return jpntext;
		}
		else{
			words = text.Split(" "[0]);		
			for(int i=0; i< words.Length; i++){
				var word = words[i].Trim();
				if(i==0)	{ result = words[0]; linechars = word.Length; }
				if(i!=0){
					linechars += word.Length+1;
					if(linechars <= maxchr)	result = result + " " + word;
					else{
						linechars = word.Length;
						result = result + "\n" + word;
					}
				}
			}
			if(testtext != null)	testtext.text = result;
			return result;
		}
	}

	//일본어는 개행시 스페이스를 사용하지 않으므로, 한글자 단위로 개행하는 함수
	public virtual string JPSplitword(string text, int charCount){
		// Empty input returns an empty string.
		string result = string.Empty;
		if(text.Length == 0)	return result;
		// This computes the number of lines, rounded up. With 25 characters and a width of 12 it
		// gives 24 / 12 + 1 = 3 lines of 12, 12 and 1 characters.
		int lineCount = (text.Length - 1) / charCount + 1;
		for (int i = 0; i < lineCount; i++){
			string line = string.Empty;
			for (var j = 0; j < charCount; j++){
				var charPos = i * charCount + j;
				if(charPos >= text.Length){
					break;
				}
				line = line+text[charPos];
			}
			// Every line, including the first, is preceded by a newline, so the result starts with
			// "\n".
			result = result + "\n" + line;
		}
		return result;
	}
	
	//등장인물들의 이름을 자동으로 변환한다.
	public virtual string AutotransChname(TextMesh txtobj ,string chname){
		//폰트와 Material을 전환시킨다음에 다국 전환 시작.
		//폰트 전환..
		string result = null;
		// Character names always use the second font style.
		SettingFontMat(txtobj ,1);
		// The first object whose English name matches wins. If nothing matches, the method returns
		// null. Every ChObj entry must have a Doll_Script component.
		for (int i=0; i< ChObj.Length; i++){
			if(chname==ChObj[i].GetComponent<Doll_Script>().names){
				if(langset==1){
					result = ChObj[i].GetComponent<Doll_Script>().names_ko;
				}
				else if(langset==2){
					result = ChObj[i].GetComponent<Doll_Script>().names_jp;
				}
				else{
					result = ChObj[i].GetComponent<Doll_Script>().names;
				}
				break;
			}
		}
		return result;
	}

	//폰트와 Material 전환
	public virtual void SettingFontMat(TextMesh txtobj ,int fontstyle){
	// The colour and render queue are saved before the material is swapped and written back
	// afterwards, because the replacement material would otherwise bring its own values.
	Color txtcolor = txtobj.renderer.material.color;
	int rendqueue = txtobj.renderer.material.renderQueue;
		// Any country other than KR or JP falls through to English.
		if(BlackBox.sysCountry == "KR"){
		langset	= 1;
			// A fontstyle of 0 picks the first font set, and any other value picks the second.
			if(fontstyle==0){
				txtobj.font						= korfont;				//폰트 전환
				txtobj.renderer.material		= korfontmat;			//material 전환
			}
			else{
				txtobj.font						= korfont2;				//폰트 전환
				txtobj.renderer.material		= korfontmat2;			//material 전환
			}
		maxLineChars = korMaxChars;
		}	//한글
		else if(BlackBox.sysCountry == "JP"){
		langset	= 2;
			if(fontstyle==0){
				txtobj.font						= jpnfont;				//폰트 전환
				txtobj.renderer.material		= jpnfontmat;			//material 전환
			}
			else{
				txtobj.font						= jpnfont2;				//폰트 전환
				txtobj.renderer.material		= jpnfontmat2;			//material 전환
			}
		maxLineChars = jpnMaxChars;
		}	//일본어
		else{
		langset	= 0;
			if(fontstyle==0){
				txtobj.font							= engfont;				//폰트 전환
				txtobj.renderer.material			= engfontmat;			//material 전환
			}
			else{
				txtobj.font							= engfont2;				//폰트 전환
				txtobj.renderer.material			= engfontmat2;			//material 전환
			}
		maxLineChars = engMaxChars;
		}	//영어(?)
	txtobj.renderer.material.color = txtcolor;					//컬러 정보 변환
	txtobj.renderer.material.renderQueue = rendqueue;			//렌더큐 정보 변환
	}

	//폰트와 Material 전환
	public virtual void SettingFontMat2(TextMesh txtobj ,int fontstyle){
	Color txtcolor = txtobj.renderer.material.color;
	int rendqueue = txtobj.renderer.material.renderQueue;
		if(BlackBox.sysCountry == "KR"){
		langset	= 1;
			if(fontstyle==0){
				txtobj.font						= korfont;				//폰트 전환
				txtobj.renderer.material		= korfontmat;			//material 전환
			}
			else{
				txtobj.font						= korfont2;				//폰트 전환
				txtobj.renderer.material		= korfontmat2;			//material 전환
			}
		maxLineChars = korMaxChars;
		}	//한글
		else if(BlackBox.sysCountry == "JP"){
		langset	= 2;
			if(fontstyle==0){
				txtobj.font						= jpnfont;				//폰트 전환
				txtobj.renderer.material		= jpnfontmat;			//material 전환
			}
			else{
				txtobj.font						= jpnfont2;				//폰트 전환
				txtobj.renderer.material		= jpnfontmat2;			//material 전환
			}
		maxLineChars = jpnMaxChars;
		}	//일본어
		else{
		langset	= 0;
		}	//영어(?)
	txtobj.renderer.material.color = txtcolor;					//컬러 정보 변환
	txtobj.renderer.material.renderQueue = rendqueue;			//렌더큐 정보 변환
	}
}
