using UnityEngine;

/// <summary>
/// The guide's hint: a line of text shown at a point of the screen, next to the guiding hand.
/// Made on first use under Global.
/// </summary>
public class GuideUI : MonoBehaviour
{
    private static GuideUI _i;
    public static GuideUI i
    {
        get
        {
            if (_i == null)
            {
                GameObject go = new GameObject("GuideUI");
                if (Global.i != null)
                {
                    go.transform.parent = Global.i.transform;
                }
                go.AddComponent<GuideUI>();
            }
            return _i;
        }
    }

    public GUIText des;

    public void Awake()
    {
        _i = this;
        des = new GameObject("des").AddComponent<GUIText>();
        des.transform.parent = transform;
        des.anchor = TextAnchor.LowerLeft;
        des.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows text with its lower left corner at the screen point (pixels).
    /// </summary>
    public void ShowDes(string text, Vector3 screenPos)
    {
        des.text = text;
        des.transform.position = new Vector3(screenPos.x / Screen.width, screenPos.y / Screen.height, 20);
        des.gameObject.SetActive(true);
    }

    public void HideDes()
    {
        des.gameObject.SetActive(false);
    }

    public void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }
}
