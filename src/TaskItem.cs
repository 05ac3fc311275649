using UnityEngine;

/// <summary>
/// One row of the task list: the task's name and progress; a click opens its details.
/// </summary>
public class TaskItem : MonoBehaviour {
	public int m_nIndex;		// position in the list
	public TextMesh m_txtName;
	public TextMesh m_txtProgress;

	private TaskProp m_taskProp;

	void Awake() {
		if (m_txtName == null) m_txtName = transform.Find("lbl_name").GetComponent<TextMesh>();
		if (m_txtProgress == null) m_txtProgress = transform.Find("lbl_progress").GetComponent<TextMesh>();
		if (gameObject.GetComponents<Collider>().Length == 0) gameObject.AddComponent<BoxCollider>();
		UIEventListener.Get(gameObject).onClick = OnClickItem;
	}

	public void SetTaskProp(TaskProp prop) {
		m_taskProp = prop;
		if (prop == null) return;
		m_txtName.text = prop.Name;
		m_txtProgress.text = prop.Progress;
	}

	public TaskProp GetTaskProp() {
		return m_taskProp;
	}

	void OnClickItem(GameObject go) {
		if (m_taskProp == null || TaskUI.i == null) return;
		TaskUI.i.SetSelectItem(m_taskProp);
	}
}
