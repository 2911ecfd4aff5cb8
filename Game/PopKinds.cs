using UnityEngine;

//결과물 결과 메세지팝업 (콘텐츠로 들어오기 전에, 경고창 등)
[System.Serializable]
public class ResultMessagePop{		//콘텐츠 초대코드 넣는 팝업관련 값 가공
	public GameObject group;
	public Transform xbutton;
	public TextMesh messagetxt;
}


[System.Serializable]
public class TJOnlyRubyPop{		//콘텐츠 초대코드 넣는 팝업관련 값 가공
	public GameObject group;
	public Transform xbutton;
}


//결과물 결과 원인 팝업
[System.Serializable]
public class MainRubyPop{		//콘텐츠 초대코드 넣는 팝업관련 값 가공
	public GameObject group;
	public Transform xbutton;
}



//팝업 종류
[System.Serializable]
public class PopKinds{
	//글로벌 dim 배경
	public GameObject		dimbg;					//global dem bg

	//결과 메세지 창
	public ResultMessagePop	resultmessage;			//말풍선 메세지
	public MainRubyPop		mainwin;				//루비 부족 결과 정보
	public TJOnlyRubyPop	tjwin;					//TJ 콘텐츠에화 같이 쓰이는 과학물


	//생성자
	public PopKinds(){
		resultmessage	= new ResultMessagePop();
		mainwin	= new MainRubyPop();
		tjwin	= new TJOnlyRubyPop();
	}

}
