using UnityEngine;

/// <summary>
/// The worship button over a God of Wealth item: shown when the item is touched, hidden again
/// after five seconds; pressing it worships the item (bag cmd CMD_MAMMON) in the room being
/// viewed.
/// </summary>
public class Worship : MouseGo
{
    public GameObject btnWorship;

    private BagItem mItem;
    /// <summary>Seconds left before the button hides; -1 when no countdown runs.</summary>
    private float timer = -1f;

    void Awake()
    {
        if (btnWorship == null)
        {
            // The button the item's model would carry: a pressable child.
            btnWorship = new GameObject("btnWorship");
            btnWorship.transform.parent = transform;
            btnWorship.transform.localPosition = Vector3.zero;
            btnWorship.AddComponent<BoxCollider>();
            btnWorship.layer = gameObject.layer;
        }
        btnWorship.SetActive(false);
    }

    void Update()
    {
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                HideBtnWorship();
            }
        }
    }

    public void SetItem(BagItem item)
    {
        mItem = item;
    }

    public void ShowBtnWorship()
    {
        gameObject.SetActive(true);
        btnWorship.SetActive(true);
        timer = 5f;
    }

    public void HideBtnWorship()
    {
        btnWorship.SetActive(false);
        timer = -1f;
    }

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        if (tf.gameObject != btnWorship || mItem == null)
        {
            return;
        }
        HideBtnWorship();
        JSONObject json = new JSONObject();
        json.Add("m", ProtocolConstants.BagData.MSG_VAL);
        json.Add("cmd", ProtocolConstants.BagData.CMD_MAMMON);
        json.Add("i", mItem.sId);
        json.Add("idx", mItem.idx);
        // The owner of the room being viewed: the player or the visited user.
        json.Add("t_user_id", Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId);
        json.JustAdd("p", transform.parent != null ? transform.parent.position : transform.position);
        GameUtils.SendMsg(json);
    }
}
