using UnityEngine;

/// <summary>
/// The "get more" row at the end of the market list: pressed, it asks for the listings of its tab
/// that follow the last one received. Dragging it scrolls the list.
/// </summary>
public class GetMoreItemAttr : MonoBehaviour
{
    public UILabel txt;
    public UIDraggableCamera draggableCamera;

    public int type;
    public int uuid;

    /// <summary>
    /// Gives the row template the script and its label, and keeps the template itself hidden.
    /// </summary>
    public static void Prepare(GameObject template)
    {
        if (template == null || template.GetComponent<GetMoreItemAttr>() != null)
        {
            return;
        }
        template.AddComponent<GetMoreItemAttr>().BuildUI();
        template.SetActive(false);
    }

    public void BuildUI()
    {
        if (txt != null)
        {
            return;
        }
        if (GetComponent<BoxCollider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
        }
        GameObject t = new GameObject("text");
        t.transform.parent = transform;
        t.transform.localPosition = Vector3.zero;
        t.layer = gameObject.layer;
        txt = t.AddComponent<UILabel>();
    }

    public void SetData(int type, int uuid)
    {
        BuildUI();
        this.type = type;
        this.uuid = uuid;
        txt.text = LocalLang.GET_MORE;
        UIEventListener.Get(gameObject).onClick = OnClickMore;
        gameObject.SetActive(true);
    }

    void OnClickMore(GameObject go)
    {
        MarketMgr.i.RequestMore(type, uuid);
    }

    void OnPress(bool isPressed)
    {
        if (draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
    }
}
