using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The family storage: the player's dogs at home and those left with the family (layer 200),
/// moved between the two and kept once saved; closing unsaved puts every dog back.
/// </summary>
public class FStorageUI : FamilyPanel {
	public const int FAMILY_LAYER = 200;

	private static FStorageUI _i;
	public static FStorageUI i { get { return _i; } }

	// 0 the dogs at home, 1 the dogs in the family storage (StorageMgr.fDogListDic)
	private int tab;
	private bool changed;
	private RowList<GameData> dogs;
	private UILabel txtCnt;

	public static void OpenUI() {
		if (!i.isAct) {
			i.SetAwake(true);
		}
	}

	void Awake() {
		_i = this;
		Label(transform, "txt_title", LocalLang.FAMILY_STORAGE);
		txtCnt = Label(transform, "txt_cnt", string.Empty);
		Button(transform, "tab_home", LocalLang.UITxtConst.BTNGOHOME, delegate(GameObject go) { tab = 0; FreshUI(); });
		Button(transform, "tab_family", LocalLang.FAMILY_STORAGE, delegate(GameObject go) { tab = 1; FreshUI(); });
		dogs = new RowList<GameData>(Child(transform, "list"), delegate(GameData d) { return d.Name + "  Lv" + d.Level; });
		Button(transform, "btn_put", LocalLang.PUT_IN, delegate(GameObject go) { Move(0, FAMILY_LAYER); });
		Button(transform, "btn_out", LocalLang.GET_OUT, delegate(GameObject go) { Move(1, 1); });
		Button(transform, "btn_save", LocalLang.OK, ClickSave);
		Button(transform, "btn_close", LocalLang.UITxtConst.BTNCLOSE, ClickClose);
	}

	void Start() {
		FreshUI();
	}

	public override void FreshUI() {
		StorageMgr.i.SetFamilyDic();
		dogs.Show(StorageMgr.i.fDogListDic[tab]);
		txtCnt.text = StorageMgr.i.fDogListDic[1].Count + "/" + StorageMgr.i.storageMaxDogs[FAMILY_LAYER];
	}

	/// <summary>Moves the chosen dog of list `from` into layer `to` (200 the family, 1 the first floor).</summary>
	private void Move(int from, int to) {
		GameData dog = dogs.selected;
		if (tab != from || dog == null) {
			ShowTipDlg(LocalLang.FAMILY_CHOOSE_ONE);
			return;
		}
		if (to == FAMILY_LAYER && StorageMgr.i.fDogListDic[1].Count >= StorageMgr.i.storageMaxDogs[FAMILY_LAYER]) {
			TipDlg.i.AlertMsg(LocalLang.NO_STORAGE_CAPACITY);
			return;
		}
		StorageMgr.i.storageDic[dog.store].Remove(dog);
		dog.store = to;
		StorageMgr.i.storageDic[to].Add(dog);
		changed = true;
		FreshUI();
	}

	/// <summary>Sends the layers with the family one; the saved layout becomes the one to go back to.</summary>
	private void ClickSave(GameObject go) {
		StorageMgr.i.SendMsg(true);
		StorageMgr.i.Init();
		changed = false;
		FreshUI();
	}

	private void ClickClose(GameObject go) {
		if (changed) {
			StorageMgr.i.SetOriginalLayer();
			changed = false;
		}
		Close();
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}
}
