using System.Collections;
using UnityEngine;

/// <summary>
/// The draw panel ("抽一抽"): while it is open the toolbar does not leave the screen. A draw runs the
/// highlight over the prize slots until the server's result (LotteryMsgReceive) names the slot to
/// stop on; the money the draw left is shown.
/// </summary>
public class LotteryPanelCtrl : MonoBehaviour {
	public static LotteryPanelCtrl i;

	public Transform[] m_slots;
	public Transform m_select;
	public TextMesh m_txtMoney;
	public TextMesh m_txtBone;

	/// <summary>The slot the last draw stops on; -1 while it is not known.</summary>
	private static int finalIndex = -1;
	private int curIndex;
	private float stepTime;
	private const float STEP = 0.1f;

	void Awake() {
		i = this;
		finalIndex = -1;
		if (m_txtMoney == null) m_txtMoney = transform.Find("lbl_money").GetComponent<TextMesh>();
		if (m_txtBone == null) m_txtBone = transform.Find("lbl_bone").GetComponent<TextMesh>();
		if (m_select == null) m_select = transform.Find("select");
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>The server's result: the highlight stops on this slot.</summary>
	public static void SetFinalIndex(int index) {
		finalIndex = index;
	}

	/// <summary>The money after the draw ("md": gm, rmb) into the user data and on the panel.</summary>
	public void SetMoney(Hashtable md) {
		if (md.ContainsKey("gm")) DataFactory.MyUserData.gameMoney = md.GetVal<int>("gm");
		if (md.ContainsKey("rmb")) DataFactory.MyUserData.rmbMoney = md.GetVal<int>("rmb");
		m_txtMoney.text = DataFactory.MyUserData.gameMoney.ToString();
		m_txtBone.text = DataFactory.MyUserData.rmbMoney.ToString();
	}

	void Update() {
		// rolls only between a result and the slot it names
		if (m_slots == null || m_slots.Length == 0 || finalIndex < 0) return;
		if (curIndex == finalIndex % m_slots.Length) return;
		stepTime += Time.deltaTime;
		if (stepTime < STEP) return;
		stepTime = 0;
		curIndex = (curIndex + 1) % m_slots.Length;
		if (m_slots[curIndex] != null) m_select.position = m_slots[curIndex].position;
	}
}
