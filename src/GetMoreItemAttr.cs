using UnityEngine;

/// <summary>
/// The "get more" row at the end of the market list: pressed, it asks for the listings of its tab
/// that follow the last one received. Dragging it scrolls the list.
/// </summary>
public class GetMoreItemAttr : MarketRowAttr
{
    public UILabel txt;

    public int type;
    public int uuid;

    protected override bool IsBuilt
    {
        get { return txt != null; }
    }

    protected override void BuildParts()
    {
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
}
