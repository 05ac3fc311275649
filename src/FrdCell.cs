using UnityEngine;

/// <summary>
/// One cell of the friend (or blacklist) strip: its background, the user's picture, gender and
/// online marks, nick and level, the invite mark and the pressed highlight. The cell is named
/// after the user shown ("-1" when empty).
/// </summary>
public class FrdCell : MonoBehaviour
{
	public Transform bg;
	public Transform icon;
	public Transform sex;
	public Transform invite;
	public Transform m_onLine;
	public Transform on;                                //按下的高亮
	public TextMesh nick;
	public TextMesh lv;

	/// <summary>Drops the pending picture download and the cell's own material copies.</summary>
	public void Gc()
	{
		GameUtils.CancelDown(name);
		foreach (Transform t in new Transform[] { bg, icon, sex, m_onLine })
		{
			Renderer r = t != null ? t.GetComponent<Renderer>() : null;
			if (r != null && r.material != null) Object.Destroy(r.material);
		}
	}
}
