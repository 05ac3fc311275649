using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the family panels that build what they show in code: named label and button children
/// (a button is a child with a collider whose click goes through UIEventListener), shown and hidden
/// as a whole like the other family panels.
/// </summary>
public abstract class FamilyPanel : MonoBehaviour {

	[HideInInspector]
	public bool isAct { get { return gameObject.active; } }

	/// <summary>Shows or hides the panel; a shown panel is refreshed from the managers.</summary>
	public void SetAwake(bool isShow) {
		NGUITools.SetActive(gameObject, isShow);
		if (isShow) FreshUI();
	}

	public abstract void FreshUI();

	/// <summary>Hides the panel and goes back to the family main page.</summary>
	protected void Close() {
		SetAwake(false);
		FMainPageUI.OpenUI();
	}

	/// <summary>The label child of that name under parent, made on first use.</summary>
	protected static UILabel Label(Transform parent, string name, string text) {
		Transform t = Child(parent, name);
		UILabel lb = t.GetComponent<UILabel>();
		if (lb == null) lb = t.gameObject.AddComponent<UILabel>();
		lb.text = text ?? string.Empty;
		return lb;
	}

	/// <summary>A clickable child of that name under parent with its caption in a "label" child.</summary>
	protected static GameObject Button(Transform parent, string name, string text, UIEventListener.VoidDelegate onClick) {
		Transform t = Child(parent, name);
		if (t.GetComponent<BoxCollider>() == null) t.gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(t.gameObject).onClick = onClick;
		Label(t, "label", text);
		return t.gameObject;
	}

	protected static Transform Child(Transform parent, string name) {
		for (int n = 0; n < parent.childCount; n++) {
			if (parent.GetChild(n).name == name) return parent.GetChild(n);
		}
		return Tool.BldChild(name, parent);
	}

	/// <summary>Shows the panel's prompt with one OK button.</summary>
	public void ShowTipDlg(string text) {
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
	}

	/// <summary>
	/// A paged list of rows under one parent ("row0".."row3", "txt_page", "btn_prev", "btn_next"):
	/// clicking a filled row selects its entry.
	/// </summary>
	protected class RowList<T> where T : class {
		public const int PAGE_ROWS = 4;
		public List<T> items = new List<T>();
		public T selected;
		private int page;
		private readonly UILabel[] rows = new UILabel[PAGE_ROWS];
		private readonly UILabel txtPage;
		private readonly System.Func<T, string> text;

		public RowList(Transform parent, System.Func<T, string> text) {
			this.text = text;
			for (int n = 0; n < PAGE_ROWS; n++) {
				int idx = n;
				Button(parent, "row" + n, string.Empty, delegate(GameObject go) { Select(idx); });
				rows[n] = Label(Child(parent, "row" + n), "label", string.Empty);
			}
			txtPage = Label(parent, "txt_page", string.Empty);
			Button(parent, "btn_prev", "<", delegate(GameObject go) { Turn(-1); });
			Button(parent, "btn_next", ">", delegate(GameObject go) { Turn(1); });
		}

		private int PageCnt { get { return (items.Count + PAGE_ROWS - 1) / PAGE_ROWS; } }

		/// <summary>Shows the entries again from the first page; a selection no longer listed is dropped.</summary>
		public void Show(List<T> list) {
			items = new List<T>(list);
			if (!items.Contains(selected)) selected = null;
			page = 0;
			Fresh();
		}

		public void Fresh() {
			if (page >= PageCnt) page = System.Math.Max(0, PageCnt - 1);
			for (int n = 0; n < PAGE_ROWS; n++) {
				int idx = page * PAGE_ROWS + n;
				T item = idx < items.Count ? items[idx] : null;
				rows[n].text = item == null ? string.Empty : (item == selected ? "> " : string.Empty) + text(item);
			}
			txtPage.text = (PageCnt == 0 ? 0 : page + 1) + "/" + PageCnt;
		}

		private void Select(int n) {
			int idx = page * PAGE_ROWS + n;
			if (idx >= items.Count) return;
			selected = items[idx];
			Fresh();
		}

		private void Turn(int delta) {
			int to = page + delta;
			if (to < 0 || to >= PageCnt) return;
			page = to;
			Fresh();
		}
	}
}
