// Stand-in for the scene file of level 5_Collection: adds the game's components and wires them; the engine fills the rest with blank placeholders.
using UnityEngine;

public static partial class Scenes
{
	static void CollectionScene()
	{
		Multi_Lang_Set lang = Common();
		// The row templates come first, so their blank parts (and the rows copied from them, which go down from there) sit below the buttons.
		GameObject chrow = Engine.Template(new GameObject("chListBox"));
		ChList_Logic row = chrow.AddComponent<ChList_Logic>();
		// A row's not-found mark and special background are pictures; here they are words after the name, so that `texts` shows them.
		row.nameText = Text("nameText", chrow, Vector3.zero);
		TextMesh notfound = Text("notfoundicon", chrow, Vector3.zero), special = Text("sp_bg", chrow, Vector3.zero);
		notfound.text = "not found";
		special.text = "special";
		row.notfoundicon = notfound.renderer;
		row.sp_bg = special.renderer;
		GameObject order = Engine.Template(new GameObject("OrderList_Block"));
		order.AddComponent<Mission_Oder_Block>();

		Collection_Logic cl = new GameObject("Collection_Logic").AddComponent<Collection_Logic>();
		Mission_Logic ml = new GameObject("Mission_Logic").AddComponent<Mission_Logic>();
		cl.importlang = ml.importlang = lang;
		cl.importblackbox = ml.importblackbox = Box();
		cl.importmission = ml;
		ml.importcollection = cl;
		cl.maincamera = Camera.main;
		// The book's rows sit in the character tab, the order rows and plates in the mission tab, so each tab hides its own.
		cl.ch_tab_group = new GameObject("ch_tab_group");
		cl.targetfolder = Part("targetfolder", cl.ch_tab_group, Vector3.zero).transform;
		cl.mi_tab_group = new GameObject("mi_tab_group");
		ml.OrderList_Folder = Part("OrderList_Folder", cl.mi_tab_group, Vector3.zero).transform;
		cl.chListBox = chrow;
		ml.OrderList_Block = order;
		cl.ChPrefabs = new GameObject[DollNames.Length];
		cl.chTextureArray = new Texture[DollNames.Length];
		for (int i = 0; i < DollNames.Length; i++)
		{
			cl.ChPrefabs[i] = DollTemplate(i);
			cl.chTextureArray[i] = Photo(DollNames[i]);
		}
		// The 20 mission plates, with their pictures of the board, empty and cleared.
		cl.Jupsis = ml.Jupsi = new GameObject[20];
		ml.DomaEmptyTexture = new Texture[20];
		ml.DomaClearTexture = new Texture[20];
		for (int i = 0; i < 20; i++)
		{
			cl.Jupsis[i] = Part("Jupsi" + i, cl.mi_tab_group, Vector3.zero);
			cl.Jupsis[i].transform.position = new Vector3(12 + 12 * i, 840, 0);
			cl.Jupsis[i].AddComponent<BoxCollider>();
			cl.Jupsis[i].AddComponent<Jupsi_Ctrl>();
			ml.DomaEmptyTexture[i] = Photo("DomaEmpty" + i);
			ml.DomaClearTexture[i] = Photo("DomaClear" + i);
		}
	}
}
