using UnityEngine;

/// <summary>
/// The detail panel of the task screen: a task's name, description, progress and reward, with the
/// way back to the list and, for a finished task, the button that hands it in ("at" cmd 3).
/// </summary>
public class TaskInfo : MonoBehaviour {
	public static TaskInfo i;

	public UISprite m_spriteBg1;		// the detail background, shown while a task is open
	public GameObject m_panel;
	public TextMesh m_txtName;
	public TextMesh m_txtDes;
	public TextMesh m_txtProgress;
	public TextMesh m_txtAward;
	public GameObject m_btnBack;
	public GameObject m_btnCommit;

	private TaskProp m_taskProp;

	void Awake() {
		i = this;
		if (m_spriteBg1 == null) m_spriteBg1 = transform.Find("bg1").GetComponent<UISprite>();
		if (m_panel == null) m_panel = transform.Find("panel").gameObject;
		if (m_txtName == null) m_txtName = m_panel.transform.Find("lbl_name").GetComponent<TextMesh>();
		if (m_txtDes == null) m_txtDes = m_panel.transform.Find("lbl_des").GetComponent<TextMesh>();
		if (m_txtProgress == null) m_txtProgress = m_panel.transform.Find("lbl_progress").GetComponent<TextMesh>();
		if (m_txtAward == null) m_txtAward = m_panel.transform.Find("lbl_award").GetComponent<TextMesh>();
		if (m_btnBack == null) m_btnBack = m_panel.transform.Find("btn_back").gameObject;
		if (m_btnCommit == null) m_btnCommit = m_panel.transform.Find("btn_commit").gameObject;
		foreach (GameObject btn in new GameObject[] { m_btnBack, m_btnCommit }) {
			if (btn.GetComponents<Collider>().Length == 0) btn.AddComponent<BoxCollider>();
		}
		UIEventListener.Get(m_btnBack).onClick = OnClickBack;
		UIEventListener.Get(m_btnCommit).onClick = OnClickCommit;
	}

	void OnDestroy() {
		if (i == this) i = null;
	}

	/// <summary>Closes the detail panel (back, or the task handed in): the task list shows again.</summary>
	public void HideTask() {
		m_taskProp = null;
		NGUITools.SetActive(m_panel, false);
		TaskUI.m_bIsShowTaskDetail = false;
		if (TaskUI.i != null) NGUITools.SetActive(TaskUI.i.m_listView, true);
	}

	public void SetTaskPropData(TaskProp prop) {
		if (prop == null) return;
		m_taskProp = prop;
		NGUITools.SetActive(m_panel, true);
		m_txtName.text = prop.Name;
		m_txtDes.text = prop.Des;
		m_txtProgress.text = prop.Progress;
		m_txtAward.text = prop.AwardGold + LocalLang.CommConst.STR_MONEY + " " + prop.AwardExp + LocalLang.CommConst.STR_EXP;
		NGUITools.SetActive(m_btnCommit, prop.IsComplete);
		m_btnCommit.GetComponent<BoxCollider>().enabled = true;
	}

	void OnClickBack(GameObject go) {
		HideTask();
	}

	void OnClickCommit(GameObject go) {
		if (m_taskProp == null || !m_taskProp.IsComplete) return;
		m_btnCommit.GetComponent<BoxCollider>().enabled = false;
		GameUtils.SendMsg(ProtocolConstants.TaskConst.MSG_VAL, ProtocolConstants.TaskConst.CMD_COMMIT,
			ProtocolConstants.TaskConst.TASK_ID, m_taskProp.Id);
	}
}
