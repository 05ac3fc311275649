using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The pet storage screen (NGUI): the pets of the first or second floor and the pets put in the
/// family shop, one StorageItem row each. The rows move pets between the lists (StorageMgr holds
/// them); OK sends the new layout to the server, Cancel puts every pet back where it was.
/// </summary>
public class StorageUI : MonoBehaviour {

	public const string SCENE = "StorageUI";
	private const float ROW_H = 100f;

	public static StorageUI i;

	/// <summary>Opens the screen, or shows it again with the lists as StorageMgr holds them now.</summary>
	public static void OpenUI() {
		if (i == null) {
			Native.i.LoadLv(SCENE);
			return;
		}
		i.isAct = true;
	}

	private bool _isAct;
	public bool isAct {
		get { return _isAct; }
		set {
			_isAct = value;
			NGUITools.SetActive(gameObject, value);
			if (value) Fresh();
		}
	}

	private Transform floorList;
	private Transform storeList;
	private UILabel txtTitle;
	private UILabel txtFloor;
	private UILabel txtStore;
	private Transform btnFloor1;
	private Transform btnFloor2;
	private readonly List<StorageItem> floorRows = new List<StorageItem>();
	private readonly List<StorageItem> storeRows = new List<StorageItem>();

	void Awake() {
		i = this;
		if (Global.i != null) transform.parent = Global.i.transform;

		txtTitle = Label(transform, "txtTitle", LocalLang.FAMILY_STORAGE);
		btnFloor1 = Button(transform, "btnFloor1", LocalLang.FixUi.tip_downstairs, OnClickFloor1);
		btnFloor2 = Button(transform, "btnFloor2", LocalLang.FixUi.tip_upstairs, OnClickFloor2);
		txtFloor = Label(transform, "txtFloor", string.Empty);
		txtStore = Label(transform, "txtStore", string.Empty);
		floorList = Child(transform, "floorList");
		storeList = Child(transform, "storeList");
		Button(transform, "btnOk", LocalLang.UITxtConst.BTNOK, OnClickOk);
		Button(transform, "btnCancel", LocalLang.UITxtConst.BTNCANCEL, OnClickCancel);

		floorList.localPosition = new Vector3(-200f, 150f, 0f);
		storeList.localPosition = new Vector3(200f, 150f, 0f);
		txtFloor.transform.localPosition = new Vector3(-200f, 220f, 0f);
		txtStore.transform.localPosition = new Vector3(200f, 220f, 0f);
	}

	void Start() {
		isAct = true;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>Redraws the floor shown and the shop list.</summary>
	private void Fresh() {
		if (StorageMgr.i.floor == 2) FreshSecondFloor();
		else FreshFirstFloor();
		FreshStorage();
	}

	/// <summary>Shows the first floor's pets.</summary>
	public void FreshFirstFloor() {
		StorageMgr.i.floor = 1;
		FreshFloor();
	}

	/// <summary>Shows the second floor's pets.</summary>
	public void FreshSecondFloor() {
		StorageMgr.i.floor = 2;
		FreshFloor();
	}

	private void FreshFloor() {
		int floor = StorageMgr.i.floor;
		txtFloor.text = floor == 1 ? LocalLang.FixUi.tip_downstairs : LocalLang.FixUi.tip_upstairs;
		NGUITools.SetActive(btnFloor2.gameObject, !DataFactory.MyUserData.OnlyOneFloor);
		FillRows(floorRows, floorList, Dogs(floor), 0);
	}

	/// <summary>Shows the pets in the family shop, with the shop's use and size.</summary>
	public void FreshStorage() {
		List<GameData> dogs = Dogs(100);
		txtStore.text = LocalLang.FAMILY_STORAGE + " " + StorageMgr.i.StorePetsCnt + "/" + DataFactory.MyUserData.storage_maxdogs;
		FillRows(storeRows, storeList, dogs, 100);
	}

	private static List<GameData> Dogs(int layer) {
		List<GameData> l;
		if (!StorageMgr.i.storageDic.TryGetValue(layer, out l)) {
			l = new List<GameData>();
			StorageMgr.i.storageDic[layer] = l;
		}
		return l;
	}

	// one row a pet; rows are kept and reused, extra ones hidden
	private void FillRows(List<StorageItem> rows, Transform list, List<GameData> dogs, int state) {
		for (int n = 0; n < dogs.Count; n++) {
			if (n >= rows.Count) rows.Add(BldRow(list, rows, n));
			StorageItem row = rows[n];
			NGUITools.SetActive(row.gameObject, true);
			row.state = state;
			row.gameData = dogs[n];
			row.isSelected = false;
			row.name = dogs[n].key;
			row.InitUI();
			row.Selected(false);
		}
		for (int n = dogs.Count; n < rows.Count; n++) {
			rows[n].gameData = null;
			rows[n].name = "row" + n;
			NGUITools.SetActive(rows[n].gameObject, false);
		}
	}

	// a row as the row prefab holds it: texts, sex, level bar, photo and the two buttons
	private StorageItem BldRow(Transform list, List<StorageItem> rows, int n) {
		GameObject go = new GameObject("row" + n);
		go.SetActive(false);
		go.transform.parent = list;
		go.transform.localPosition = new Vector3(0f, -ROW_H * n, 0f);
		go.AddComponent<BoxCollider>().size = new Vector3(300f, ROW_H - 4f, 1f);
		StorageItem row = go.AddComponent<StorageItem>();
		row.dogName = Child(go.transform, "dogName").gameObject.AddComponent<TextMesh>();
		row.dogLv = Child(go.transform, "dogLv").gameObject.AddComponent<TextMesh>();
		row.dogSex = Child(go.transform, "dogSex").gameObject.AddComponent<UISprite>();
		row.lvProgress = Child(go.transform, "lvProgress").gameObject.AddComponent<UISlider>();
		row.dogPhoto = Child(go.transform, "dogPhoto").gameObject.AddComponent<UITexture>();
		row.photoMat = new Material(Shader.Find("Unlit/Transparent Colored"));
		row.chooseBg = Child(go.transform, "chooseBg");
		row.upOrDown = RowButton(go, "upOrDown");
		row.txtUpDown = row.upOrDown.Find("text").GetComponent<TextMesh>();
		row.storeDog = RowButton(go, "storeDog");
		row.txtStoreDog = row.storeDog.Find("text").GetComponent<TextMesh>();
		go.SetActive(true);
		UIEventListener.Get(go).onClick = OnClickRow;
		return row;
	}

	// a row button: the row's OnClickButtons gets it, as the prefab's button message does
	private static Transform RowButton(GameObject row, string name) {
		Transform btn = Child(row.transform, name);
		btn.gameObject.AddComponent<BoxCollider>();
		UIButtonMessage msg = btn.gameObject.AddComponent<UIButtonMessage>();
		msg.target = row;
		msg.functionName = "OnClickButtons";
		Child(btn, "text").gameObject.AddComponent<TextMesh>();
		return btn;
	}

	// a click on a row selects it, showing its buttons
	private void OnClickRow(GameObject go) {
		StorageItem picked = go.GetComponent<StorageItem>();
		foreach (StorageItem row in floorRows) Select(row, row == picked);
		foreach (StorageItem row in storeRows) Select(row, row == picked);
	}

	private static void Select(StorageItem row, bool on) {
		if (row.gameData == null) return;
		row.isSelected = on;
		row.Selected(on);
	}

	private void OnClickFloor1(GameObject go) {
		FreshFirstFloor();
	}

	private void OnClickFloor2(GameObject go) {
		if (DataFactory.MyUserData.OnlyOneFloor) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NOT_OPEN_2_FLOOR, LocalLang.OK);
			return;
		}
		FreshSecondFloor();
	}

	// keeps the new layout: the server gets it and the pets in the house are built again
	private void OnClickOk(GameObject go) {
		StorageMgr.i.SendMsg(DataFactory.MyUserData.family_id > 0);
		StorageMgr.i.Init();
		DogMgr.i.GcAllMyDog();
		DogMgr.i.BldIAllDog();
		isAct = false;
	}

	// every pet goes back where it was when the screen opened
	private void OnClickCancel(GameObject go) {
		StorageMgr.i.SetOriginalLayer();
		isAct = false;
	}

	private static Transform Child(Transform parent, string name) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		go.transform.localScale = Vector3.one;
		return go.transform;
	}

	private static UILabel Label(Transform parent, string name, string text) {
		UILabel l = Child(parent, name).gameObject.AddComponent<UILabel>();
		l.text = text ?? string.Empty;
		return l;
	}

	private static Transform Button(Transform parent, string name, string text, UIEventListener.VoidDelegate onClick) {
		Transform btn = Child(parent, name);
		btn.gameObject.AddComponent<BoxCollider>();
		Label(btn, "label", text);
		UIEventListener.Get(btn.gameObject).onClick = onClick;
		return btn;
	}
}
