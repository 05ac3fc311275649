using UnityEngine;

/// <summary>
/// The control panel of the tree in the yard, on the tree's scene object: its water button waters
/// the tree on screen, and its dialog offers the fruit the tree bears; other menus hide it when
/// they open.
/// </summary>
public class TreeCtrlUI : MonoBehaviour {

	public static TreeCtrlUI i;
	/// <summary>The dialog that offers the tree's fruit to pick.</summary>
	public DlgUI m_fruitDlg;

	void Awake() {
		i = this;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>Hides the panel.</summary>
	public void HidePanel() {
		NGUITools.SetActive(gameObject, false);
	}

	/// <summary>
	/// Shows the panel with the tree on screen, and the dialog with the fruit the player may pick
	/// from it (none: the dialog hides).
	/// </summary>
	public void ShowPanel() {
		NGUITools.SetActive(gameObject, true);
		TreeData data = TreeMgr.i.m_screenTreeData;
		int fruit = data != null ? data.FruitToPick(DataFactory.MyUserId) : 0;
		m_fruitDlg.ShowPanel(fruit != 0);
		if (fruit == 0) return;
		m_fruitDlg.SetFruitType(fruit);
		m_fruitDlg.SetText(fruit == TreeData.GOLD_FRUIT ? LocalLang.TreeConst.GOLD_FRUIT_TEXT : LocalLang.TreeConst.FRUIT_TEXT);
	}

	/// <summary>The water button: waters the tree on screen.</summary>
	void OnClickWater() {
		SoundManager.Instance.PlaySound("click_btn", false);
		TreeMgr.i.SendWaterRQ();
	}
}
