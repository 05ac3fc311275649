using UnityEngine;

/// <summary>
/// The care machine's panel (scene "RobotUI", loaded additively): the machine's energy, the care
/// time left and the kind of care it gives the pets, read from the player's props. Hidden and
/// shown again rather than reloaded.
/// </summary>
public class CareRobotMgr : MonoBehaviour
{
	public static CareRobotMgr i;

	UILabel lblEnergy;
	UILabel lblLeftTime;
	UILabel lblCareType;

	public void Awake()
	{
		i = this;
		lblEnergy = Label("Energy");
		lblLeftTime = Label("LeftTime");
		lblCareType = Label("CareType");
		GameObject close = new GameObject("BtnClose");
		close.transform.parent = transform;
		close.AddComponent<BoxCollider>();
		UIEventListener.Get(close).onClick = OnClickClose;
		Refresh();
	}

	UILabel Label(string labelName)
	{
		GameObject go = new GameObject(labelName);
		go.transform.parent = transform;
		return go.AddComponent<UILabel>();
	}

	public void OnDestroy()
	{
		if (i == this) i = null;
	}

	/// <summary>Shows the machine's state as the props hold it now.</summary>
	public void Refresh()
	{
		lblEnergy.text = DataFactory.MyUserData.prop.m_nCareMachineEnergy.ToString();
		lblLeftTime.text = DataFactory.MyUserData.prop.m_fLeftTime.ToString("0.#");
		lblCareType.text = DataFactory.MyUserData.prop.m_strCareType;
	}

	public void SetAct(bool act)
	{
		NGUITools.SetActive(gameObject, act);
	}

	void OnClickClose(GameObject go)
	{
		SetAct(false);
	}
}
