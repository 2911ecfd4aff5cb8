/*
 * Shows the mission order list, with one row per required character and its count, plus the Jupsi
 * indicators and the Doma image, all read from BlackBox statics once NewMissionDBSet has selected
 * a mission. Start builds the current mission through MenuListBuild, which chains into JupsiBuild
 * and then DomaBuild. SetNextMission advances and saves the mission, destroys the rows kept in the
 * static GenOrderLists and rebuilds. MenuListBuildByJupsi swaps in the rows for a tapped mission
 * and writes no PlayerPrefs itself. Both rebuild paths need GenOrderLists to hold an earlier
 * build, and both undo the last z tilt before adding a new one.
 */
using UnityEngine;
using System;

[Serializable]
public class Mission_Logic : MonoBehaviour
{
    public GameObject[] Jupsi;
    public GameObject Doma;
    public GameObject OrderList_Block;
    public Transform OrderList_Folder;
    public Transform MenuListGroup;
    public TextMesh OrderList_MissionNumText;
    public TextMesh OrderList_MissionNameText;
    public Texture[] DomaEmptyTexture;
    public Texture[] DomaClearTexture;
    public Multi_Lang_Set importlang;
    public BlackBox importblackbox;
    public Collection_Logic importcollection;
    public GameObject imp_mission_obj;
    public NewMissionDBSet importMissionDB;
    /// <summary>
    /// Vertical gap between spawned rows: each row sits 6 units below the one before, so the third
    /// row lands 12 below the template.
    /// </summary>
    float orderlistspace;
    int numofgen;
    [NonSerialized]
    public static GameObject[] GenOrderLists;
    public Mission_Logic()
    {
        orderlistspace = 6.0f;
    }
    public virtual void Awake()
    {
        // Looked up by object name; if nothing is found, importMissionDB keeps whatever the
        // inspector assigned.
        imp_mission_obj = GameObject.Find("BlackBox Obj");
        if (imp_mission_obj != null)
        {
            importMissionDB = imp_mission_obj.GetComponent<NewMissionDBSet>();
        }
    }
    public virtual void Start()
    {
        MenuListBuild();
    }
    public virtual void SetNextMission()
    {
        // 19 is the highest mission index the code advances to; once it is both current and
        // cleared, only its indicator is marked cleared and nothing is saved or rebuilt.
        if (BlackBox.curtMissionNum == 19 && BlackBox.curtClearedMissionNum == 19)
        {
            Jupsi_Ctrl jc = this.Jupsi[BlackBox.curtClearedMissionNum].GetComponent<Jupsi_Ctrl>();
            jc.SetIndicator(2);
        }
        else
        {
            // The cap holds the number at 19, so a current mission 19 that is not yet cleared
            // still saves and rebuilds without moving.
            if (BlackBox.curtMissionNum < 19)
            {
                BlackBox.curtMissionNum++;
            }
            PlayerPrefs.SetInt("cur_NewMission_Num", BlackBox.curtMissionNum);
            PlayerPrefs.SetInt("cur_ClearedMissionNum", BlackBox.curtClearedMissionNum);
            int i;
            for (i = 0; i < Mission_Logic.GenOrderLists.Length; i++)
            {
                UnityEngine.Object.Destroy(Mission_Logic.GenOrderLists[i]);
            }
            // The last build's tilt is undone first, so the rebuild tilts the group only once.
            MenuListGroup.transform.Rotate(0, 0, -357.59f);
            MenuListBuild();
        }
    }
    public virtual void MenuListBuild()
    {
        // Selects the mission before its name, character list and quantity list are read from
        // BlackBox below.
        importMissionDB.SetCurMission(BlackBox.curtMissionNum);
        // Mission numbers are zero-based, so index 0 is shown as "Mission No. 1".
        OrderList_MissionNumText.text = "Mission No. " + (BlackBox.curtMissionNum + 1);
        OrderList_MissionNameText.text = BlackBox.CurMissionName;
        importlang.SettingFontMat(OrderList_MissionNameText, 2);
        Vector3 pos = OrderList_Block.transform.position;
        // One row per character name; MissionQantList is read with the same index, so it must be
        // at least as long.
        numofgen = BlackBox.MissionCNameList.Length;
        Mission_Logic.GenOrderLists = new GameObject[numofgen];
        MenuListGroup.transform.Rotate(0, 0, 0);
        int i;
        for (i = 0; i < numofgen; i++)
        {
            GameObject gen = (GameObject)UnityEngine.Object.Instantiate(OrderList_Block, pos, OrderList_Block.transform.rotation);
            Mission_Oder_Block block_ctrl = gen.GetComponent<Mission_Oder_Block>();
            string charnames = BlackBox.MissionCNameList[i];
            string kor_name = string.Empty;
            string jp_name = string.Empty;
            string return_name = string.Empty;
            int j;
            // Linear search for the first prefab whose Doll_Script name matches; with no match the
            // Korean and Japanese names stay empty.
            for (j = 0; j < importcollection.ChPrefabs.Length; j++)
            {
                if (charnames == importcollection.ChPrefabs[j].GetComponent<Doll_Script>().names)
                {
                    kor_name = importcollection.ChPrefabs[j].GetComponent<Doll_Script>().names_ko;
                    jp_name = importcollection.ChPrefabs[j].GetComponent<Doll_Script>().names_jp;
                    break;
                }
            }
            // KR picks the Korean name, JP the Japanese one, and any other country code keeps the
            // list name, so an unmatched character shows blank only under KR or JP.
            if (BlackBox.sysCountry == "KR")
            {
                return_name = kor_name;
            }
            else
            {
                if (BlackBox.sysCountry == "JP")
                {
                    return_name = jp_name;
                }
                else
                {
                    return_name = charnames;
                }
            }
            block_ctrl.ordernametext.text = importlang.AutoTrans(return_name, block_ctrl.ordernametext, true, 0);
            block_ctrl.orderqantext.text = string.Empty + BlackBox.MissionQantList[i];
            // Parented after placement, so the row keeps the world position computed from pos.
            gen.transform.parent = OrderList_Folder;
            Mission_Logic.GenOrderLists[i] = gen;
            pos.y -= orderlistspace;
        }
        // A +357.59° turn about z equals a −2.41° tilt; SetNextMission reverses it before calling
        // here again, so repeated advances do not add up.
        MenuListGroup.transform.Rotate(0, 0, 357.59f);
        JupsiBuild();
    }
    /// <summary>
    /// Missions up to the cleared number get state 2; the current one gets 1 unless it equals the
    /// cleared number; later ones get 0. With current 3 and cleared 2, indicators 0–2 show 2,
    /// indicator 3 shows 1 and the rest show 0.
    /// </summary>
    public virtual void JupsiBuild()
    {
        int i;
        for (i = 0; i < this.Jupsi.Length; i++)
        {
            if (i == BlackBox.curtMissionNum)
            {
                if (BlackBox.curtMissionNum == BlackBox.curtClearedMissionNum)
                {
                    Jupsi_Ctrl jc = this.Jupsi[i].GetComponent<Jupsi_Ctrl>();
                    jc.SetIndicator(2);
                }
                else
                {
                    Jupsi_Ctrl jc = this.Jupsi[i].GetComponent<Jupsi_Ctrl>();
                    jc.SetIndicator(1);
                }
            }
            else
            {
                if (i <= BlackBox.curtClearedMissionNum)
                {
                    Jupsi_Ctrl jc = this.Jupsi[i].GetComponent<Jupsi_Ctrl>();
                    jc.SetIndicator(2);
                }
                else
                {
                    Jupsi_Ctrl jc = this.Jupsi[i].GetComponent<Jupsi_Ctrl>();
                    jc.SetIndicator(0);
                }
            }
        }
        DomaBuild();
    }
    /// <summary>
    /// The cleared texture is used only when the current and cleared numbers match; both arrays
    /// need an entry at the current index.
    /// </summary>
    public virtual void DomaBuild()
    {
        if (BlackBox.curtMissionNum == BlackBox.curtClearedMissionNum)
        {
            Doma.renderer.material.mainTexture = DomaClearTexture[BlackBox.curtMissionNum];
        }
        else
        {
            Doma.renderer.material.mainTexture = DomaEmptyTexture[BlackBox.curtMissionNum];
        }
    }
    /// <summary>
    /// Unlike MenuListBuild, this reads the Jupsi name and quantity lists after SetJupsiMission,
    /// tilts OrderList_Folder instead of MenuListGroup, lights only the selection marker and picks
    /// the image from sel_num.
    /// </summary>
    public virtual void MenuListBuildByJupsi(int sel_num)
    {
        importMissionDB.SetCurMission(sel_num);
        OrderList_MissionNumText.text = "Mission No. " + (sel_num + 1);
        OrderList_MissionNameText.text = BlackBox.CurMissionName;
        importlang.SettingFontMat(OrderList_MissionNameText, 2);
        int i = 0;
        for (i = 0; i < Mission_Logic.GenOrderLists.Length; i++)
        {
            UnityEngine.Object.Destroy(Mission_Logic.GenOrderLists[i]);
        }
        importMissionDB.SetJupsiMission(sel_num);
        Vector3 pos = OrderList_Block.transform.position;
        numofgen = BlackBox.JupsiMissionNameList.Length;
        Mission_Logic.GenOrderLists = new GameObject[numofgen];
        // The folder is turned back first, so the tilt below leaves it as it was and tilts only the
        // new rows, once.
        OrderList_Folder.transform.Rotate(0, 0, -357.59f);
        i = 0;
        while (i < numofgen)
        {
            GameObject gen = (GameObject)UnityEngine.Object.Instantiate(OrderList_Block, pos, OrderList_Block.transform.rotation);
            Mission_Oder_Block block_ctrl = gen.GetComponent<Mission_Oder_Block>();
            string charnames = BlackBox.JupsiMissionNameList[i];
            string kor_name = string.Empty;
            string jp_name = string.Empty;
            string return_name = string.Empty;
            int j;
            for (j = 0; j < importcollection.ChPrefabs.Length; j++)
            {
                if (charnames == importcollection.ChPrefabs[j].GetComponent<Doll_Script>().names)
                {
                    kor_name = importcollection.ChPrefabs[j].GetComponent<Doll_Script>().names_ko;
                    jp_name = importcollection.ChPrefabs[j].GetComponent<Doll_Script>().names_jp;
                    break;
                }
            }
            if (BlackBox.sysCountry == "KR")
            {
                return_name = kor_name;
            }
            else
            {
                if (BlackBox.sysCountry == "JP")
                {
                    return_name = jp_name;
                }
                else
                {
                    return_name = charnames;
                }
            }
            block_ctrl.ordernametext.text = importlang.AutoTrans(return_name, block_ctrl.ordernametext, true, 0);
            block_ctrl.orderqantext.text = string.Empty + BlackBox.JupsiMissionQantList[i];
            gen.transform.parent = OrderList_Folder;
            Mission_Logic.GenOrderLists[i] = gen;
            pos.y -= orderlistspace;
            i++;
        }
        OrderList_Folder.transform.Rotate(0, 0, 357.59f);
        // Only the tapped indicator's selection marker stays visible; this loop does not call
        // SetIndicator, so the states from JupsiBuild remain.
        for (i = 0; i < this.Jupsi.Length; i++)
        {
            if (i == sel_num)
            {
                Jupsi_Ctrl jc = this.Jupsi[i].GetComponent<Jupsi_Ctrl>();
                jc.selectIndicator.renderer.enabled = true;
            }
            else
            {
                Jupsi_Ctrl jc = this.Jupsi[i].GetComponent<Jupsi_Ctrl>();
                jc.selectIndicator.renderer.enabled = false;
            }
        }
        // Every mission up to the cleared number shows the cleared image, as its indicator does.
        if (sel_num <= BlackBox.curtClearedMissionNum)
        {
            Doma.renderer.material.mainTexture = DomaClearTexture[sel_num];
        }
        else
        {
            Doma.renderer.material.mainTexture = DomaEmptyTexture[sel_num];
        }
    }
    public virtual void Main()
    {
    }
}
