using UnityEngine;

/// <summary>
/// The detail panel of the battle bag (NGUI): what the checked piece of gear, skill, pet or item
/// is. The Check* calls fill it with their subject; InitUI fills it for a row's check button
/// from the row pressed. The panel builds itself on first use.
/// </summary>
public class CheckUI : MonoBehaviour {

	private static CheckUI _i;
	public static CheckUI i {
		get {
			if (_i == null) {
				GameObject go = new GameObject("CheckUI");
				if (Global.i != null) go.transform.parent = Global.i.transform;
				go.AddComponent<CheckUI>();
			}
			return _i;
		}
	}

	private BattleUiCheckType curType;
	private UILabel txtTitle;
	private UILabel txtName;
	private UILabel txtContent;

	void Awake() {
		_i = this;
		txtTitle = Label("txtTitle", new Vector3(0f, 120f, 0f));
		txtName = Label("txtName", new Vector3(0f, 70f, 0f));
		txtContent = Label("txtContent", Vector3.zero);
		txtContent.lineWidth = 300;
		Transform btnClose = Child("btnClose", new Vector3(150f, 120f, 0f));
		btnClose.gameObject.AddComponent<BoxCollider>();
		Label(btnClose, "label", Vector3.zero).text = LocalLang.UITxtConst.BTNCLOSE;
		UIEventListener.Get(btnClose.gameObject).onClick = OnClickClose;
		NGUITools.SetActive(gameObject, false);
	}

	void OnDestroy() {
		if (_i == this) _i = null;
	}

	/// <summary>
	/// Shows the panel for the check button pressed (NGUI's current touch) with what its row
	/// (BagItemEvent) holds: a worn piece, the skill in a slot, or a bag item.
	/// </summary>
	public void InitUI(BattleUiCheckType type) {
		BagItemEvent row = UICamera.currentTouch.pressed.transform.parent.parent.GetComponent<BagItemEvent>();
		if (row.data is Equipment) {
			CheckEquip((Equipment)row.data);
		} else if (row.skill != null) {
			CheckSkill(row.skill);
		} else {
			ShowItem(((BagItem)row.data).sId);
			Show(type);
		}
	}

	private void Show(BattleUiCheckType type) {
		curType = type;
		switch (curType) {
		case BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT: txtTitle.text = LocalLang.Battle.Battle_Equip; break;
		case BattleUiCheckType.CUR_CHECK_TYPE_ITEM: txtTitle.text = LocalLang.Battle.Battle_Use; break;
		default: txtTitle.text = LocalLang.Battle.Battle_Check; break;
		}
		NGUITools.SetActive(gameObject, true);
	}

	/// <summary>A piece of gear: its item's name, description and attributes.</summary>
	public void CheckEquip(Equipment equip) {
		if (equip == null) return;
		StdItem std = ShowItem(equip.id);
		if (std != null && std.equipmentAttrs != null) {
			foreach (string attr in std.equipmentAttrs) txtContent.text += "\n" + attr;
		}
		Show(BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT);
	}

	// An item's name and description.
	private StdItem ShowItem(string id) {
		StdItem std = ItemMgr.i[id];
		txtName.text = std != null ? std.name : id;
		txtContent.text = std != null ? Tool.BreakLine(std.des ?? string.Empty, 20) : string.Empty;
		return std;
	}

	/// <summary>A skill: its name in the skill table.</summary>
	public void CheckSkill(Skill skill) {
		if (skill == null) return;
		txtName.text = skill.id.ToString();
		txtContent.text = "No. " + (int)skill.id;
		Show(BattleUiCheckType.CUR_CHECK_TYPE_SKILL);
	}

	/// <summary>A pet of the battle team: its name, level and sex.</summary>
	public void CheckRelation(GameData gd) {
		if (gd == null) return;
		txtName.text = gd.Name;
		txtContent.text = LocalLang.PhbConst.PHB_LEVEL + " " + gd.Level + "\n" + (gd.IsBoy ? "♂" : "♀");
		Show(BattleUiCheckType.CUR_CHECK_TYPE_RELATION);
	}

	private void OnClickClose(GameObject go) {
		NGUITools.SetActive(gameObject, false);
	}

	private Transform Child(string name, Vector3 posi) {
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.localPosition = posi;
		go.transform.localScale = Vector3.one;
		return go.transform;
	}

	private UILabel Label(string name, Vector3 posi) {
		return Child(name, posi).gameObject.AddComponent<UILabel>();
	}

	private UILabel Label(Transform parent, string name, Vector3 posi) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = posi;
		return go.AddComponent<UILabel>();
	}
}
