/*
 * Start copies twenty mission tables and twenty mission-name strings into static arrays.
 * SetCurMission and SetJupsiMission each take a zero-based index into those arrays and split the
 * chosen table into parallel arrays of names and counts. They store the results in static BlackBox
 * fields. SetCurMission also picks the name variant for BlackBox.sysCountry. The static arrays
 * stay null until Start has run, so either Set call made before then throws.
 */
using UnityEngine;

[System.Serializable]
public class NewMissionDBSet : MonoBehaviour{
	public BlackBox importblackbox;							//블랙박스의 멤버변수들을 가져와서 사용함.
	/// <summary>
	/// The array is static, so all instances share it, and each instance's Start replaces it.
	/// </summary>
	[System.NonSerialized]
	public static string[] missiontables;					//미션에 대한 설명 정보 배열

	//미션 테이블에 대한 변수 설명
	private string missiontable_1	="Tuna Boy:1,Fatty Toro Boy:1,Gay Toro:1";
	private string missiontable_2	="Cucumber Roll:1,Tuna Roll:1,Mountain Boy:1,Kanpyon:1";
	private string missiontable_3	="Ikura Baby:3,Sea Urchinist:3";
	private string missiontable_4	="Hali:2,Yellow Tailer:2,AmberJack:2";
	private string missiontable_5	="Ginger:3,WasabinRadin:3";
	private string missiontable_6	="Sard:3,Ginger:1,G.S.:3,WasabinRadin:1,SM:3";
	private string missiontable_7	="Ginger:2,WasabinRadin:2,CAL:2,Dragon:2,Mr.Spicy:2,Mr.Ten:2";
	private string missiontable_8	="Abalonitch:5,Ginger:2,WasabinRadin:2,Arky:5";
	private string missiontable_9	="Eggy:4,Ginger:2,Inarian:4,Cucumber Roll:4,WasabinRadin:2";
	private string missiontable_10	="Octopusher:5,Ginger:3,Squid:5,WasabinRadin:3";
	private string missiontable_11	="Shrimppy:5,Ginger:3,M.S.:5,WasabinRadin:3";
	private string missiontable_12	="Ikura Baby:5,Mr.Salom:5,Ginger:3,WasabinRadin:3";
	private string missiontable_13	="Eggy:8,Ginger:4,WasabinRadin:4";
	private string missiontable_14	="Tuna Boy:3,Shrimppy:3,Ikura Baby:3,Mr.Salom:3,Gay Toro:3,Ginger:3,WasabinRadin:3";
	private string missiontable_15	="Tuna Boy:3,Ikura Baby:3,Octopusher:3,Ginger:3,AmberJack:3,Tuna Roll:3,WasabinRadin:3";
	private string missiontable_16	="Tuna Boy:3,Octopusher:3,Ginger:3,Squid:3,Cucumber Roll:3,Tuna Roll:3,WasabinRadin:3,Kanpyon:3,SM:3";
	private string missiontable_17	="Tuna Boy:3,Uncle S.E.:3,Shrimppy:3,Ikura Baby:3,Sard:3,Mr.Salom:3,Gay Toro:3,Ginger:3,Yellow Tailer:3,WasabinRadin:3";
	private string missiontable_18	="Uncle S.E.:3,Abalonitch:3,Hali:3,Ikura Baby:3,Fatty Toro Boy:3,Gay Toro:3,Sea Urchinist:3,Ginger:3,WasabinRadin:3,Arky:3";
	private string missiontable_19	="Ikura Baby:3,Sea Urchinist:3,Ginger:3,Cucumber Roll:3,Tuna Roll:3,WasabinRadin:3,Mountain Boy:3,Kanpyon:3,CAL:3,Dragon:3,Mr.Spicy:3,Mr.Ten:3";
	private string missiontable_20	="Tuna Boy:10,Fatty Toro Boy:10,Gay Toro:10,Ginger:5,WasabinRadin:5";

	[System.NonSerialized]
	public static string[] missionNames;					//미션에 대한 이름 정보 배열
	
	/// <summary>
	/// Each name string holds three comma-separated variants in index order 0, 1, 2, and
	/// SetCurMission selects one of them by country. A variant containing a comma would shift every
	/// later index.
	/// </summary>
	private string missionname_1	="Tuna Trio,참치3종,まぐろ３種";
	private string missionname_2	="Rolls King,말이4인조,巻物4天王";
	private string missionname_3	="Ship Combo,고급군함콤비,高級軍艦コンビ";
	private string missionname_4	="3 Whities,흰살3강,白身3強";
	private string missionname_5	="Side Duo,조연2인조,脇役2人組み";
	private string missionname_6	="Glitters,빤작이3종,光物３種";
	private string missionname_7	="Rolls Quartet,롤4종,ロールカルテット";
	private string missionname_8	="Shellfish Duo,조개2종,貝2種";
	private string missionname_9	="Kids Set,어린이세트,おこちゃまセット";
	private string missionname_10	="Devils Combo,악마콤비,悪魔コンビ";
	private string missionname_11	="Crustaoceasisters,갑각류자매,甲殻姉妹";
	private string missionname_12	="Father & Son,부자,親子";
	private string missionname_13	="Egg Heaven,계란천국,たまご天国";
	private string missionname_14	="Ladies Set,레이디세트,レディースセット";
	private string missionname_15	="Weekday Lunch,평일 런치,平日ランチ";
	private string missionname_16	="Regular,보통,並";
	private string missionname_17	="Deluxe,상,上";
	private string missionname_18	="Super Deluxe,특상,特上";
	private string missionname_19	="All about rolls,모듬말이,巻物づくし";
	private string missionname_20	="All about tuna,모듬참치,まぐろづくし";

	//1. 검색에 필요한 미션 테이블값을 불러옴
	public virtual void Start (){
		//1-1. 미션 테이블 값을 배열로 임시 저장
		missiontables = new string[20];
		// Slot i holds table i+1, so index 0 passed to a Set method selects missiontable_1.
		missiontables[0]	= missiontable_1;
		missiontables[1]	= missiontable_2;
		missiontables[2]	= missiontable_3;
		missiontables[3]	= missiontable_4;
		missiontables[4]	= missiontable_5;
		missiontables[5]	= missiontable_6;
		missiontables[6]	= missiontable_7;
		missiontables[7]	= missiontable_8;
		missiontables[8]	= missiontable_9;
		missiontables[9]	= missiontable_10;
		missiontables[10]	= missiontable_11;
		missiontables[11]	= missiontable_12;
		missiontables[12]	= missiontable_13;
		missiontables[13]	= missiontable_14;
		missiontables[14]	= missiontable_15;
		missiontables[15]	= missiontable_16;
		missiontables[16]	= missiontable_17;
		missiontables[17]	= missiontable_18;
		missiontables[18]	= missiontable_19;
		missiontables[19]	= missiontable_20;

		missionNames = new string[20];
		missionNames[0]	= missionname_1;
		missionNames[1]	= missionname_2;
		missionNames[2]	= missionname_3;
		missionNames[3]	= missionname_4;
		missionNames[4]	= missionname_5;
		missionNames[5]	= missionname_6;
		missionNames[6]	= missionname_7;
		missionNames[7]	= missionname_8;
		missionNames[8]	= missionname_9;
		missionNames[9]	= missionname_10;
		missionNames[10]	= missionname_11;
		missionNames[11]	= missionname_12;
		missionNames[12]	= missionname_13;
		missionNames[13]	= missionname_14;
		missionNames[14]	= missionname_15;
		missionNames[15]	= missionname_16;
		missionNames[16]	= missionname_17;
		missionNames[17]	= missionname_18;
		missionNames[18]	= missionname_19;
		missionNames[19]	= missionname_20;

	}
	
	//플레이어가 선택한 현재 미션 정보를 확보함.
	public virtual void SetCurMission(int cur_MissionNum){

		//선택한 게임에 대한 이름을 각 언어에 맞게 선택함.
		string[] missionNameArray	= missionNames[cur_MissionNum].Split(","[0]);
		string missionname	= string.Empty;
		// "KR" selects variant 1 and "JP" selects variant 2; any other country code falls back to
		// variant 0. An index outside 0 to 19 has already thrown on the missionNames lookup above.
		if(BlackBox.sysCountry == "KR")		missionname	= missionNameArray[1];
		else if(BlackBox.sysCountry == "JP")	missionname	= missionNameArray[2];
		else	missionname	= missionNameArray[0];

		//1-2.플레이어가 임시로 지정한 게임 DB 정보로부터, 배열을 분리해서, 배열화된 정보를 취득함
		string[] missionlist = missiontables[cur_MissionNum].Split(","[0]);
		
		// Each Split result replaces this initial array, so its own contents are never read.
		string[] missionlist_in = new string[missionlist.Length] ;
		string[] Missions = new string[missionlist.Length] ;
		// Counts stay strings. Entry i of Missions always pairs with entry i of Qants, and both
		// arrays are sized to the number of entries in the table.
		string[] Qants = new string[missionlist.Length] ;		//쿼참값(수량)과 배열은, 최대 갯수를 찾아서 만들어 놓는 방식.
		for(int i=0; i < missionlist.Length; i++){ 
			missionlist_in = missionlist[i].Split(":"[0]);
			for(int j=0; j < 2; j++){
				Missions[i] =  missionlist_in[0];
				Qants[i] =  missionlist_in[1];
			}
		}
		
		//유저 정보 블랙박스에 저장
		BlackBox.MissionCNameList	= Missions;								//게임에서 선택한 명칭 정보, 분리 배열화
		// These are static BlackBox fields. Each call assigns freshly built arrays, replacing
		// whatever the previous mission set.
		BlackBox.CurMissionName	= missionname;							//게임에서 선택한 명칭 정보, 최적화된 최종 데이터
		BlackBox.MissionQantList	= Qants;								//게임에서 선택한 수량 정보	
	}

	//기존 토핑 미션을 가져옴
	public virtual void SetJupsiMission(int sel_MissionNum){
		//1-2.플레이어가 임시로 지정한 게임 DB 정보로부터, 배열을 분리해서, 배열화된 정보를 취득함
		string[] missionlist = missiontables[sel_MissionNum].Split(","[0]);
		
		// The parse matches SetCurMission, but no localized name is chosen here.
		string[] missionlist_in = new string[missionlist.Length] ;
		string[] Missions = new string[missionlist.Length] ;
		string[] Qants = new string[missionlist.Length] ;		//쿼참값(수량)과 배열은, 최대 갯수를 찾아서 만들어 놓는 방식.
		for(int i=0; i < missionlist.Length; i++){ 
			missionlist_in = missionlist[i].Split(":"[0]);
			for(int j=0; j < 2; j++){
				Missions[i] =  missionlist_in[0];
				Qants[i] =  missionlist_in[1];
			}
		}

		//유저 정보 블랙박스에 저장
		BlackBox.JupsiMissionNameList	= Missions;								//게임에서 선택한 명칭 정보, 분리 배열화
		BlackBox.JupsiMissionQantList	= Qants;								//게임에서 선택한 수량 정보	
	}
}
