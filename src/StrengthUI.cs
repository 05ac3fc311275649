using UnityEngine;
using System.Collections;

/// <summary>
/// The gear upgrade screen: the piece chosen in the battle bag (curEquip, at bag place index), an
/// upgrade button that asks the server (battlemsg CMD_REQ_UPGRADE), the level reached once it
/// answers, and a close button.
/// </summary>
public class StrengthUI : MonoBehaviour
{
    public static StrengthUI i;

    public Equipment curEquip;
    public int index;

    public UILabel txtName;
    public UILabel txtLevel;
    public GameObject btnUpgrade;
    public GameObject btnClose;

    public void Awake()
    {
        i = this;
        txtName = Tool.BldLabel("name", transform, string.Empty);
        txtLevel = Tool.BldLabel("level", transform, string.Empty);
        btnUpgrade = Tool.BldBtn("btnUpgrade", transform, LocalLang.Battle.Battle_Upgrade);
        UIEventListener.Get(btnUpgrade).onClick = OnClickUpgrade;
        btnClose = Tool.BldBtn("btnClose", transform, LocalLang.UITxtConst.BTNCLOSE);
        UIEventListener.Get(btnClose).onClick = OnClickClose;
    }

    public void OnDestroy()
    {
        if (i == this)
        {
            i = null;
        }
    }

    /// <summary>Shows the chosen piece.</summary>
    public void Show()
    {
        i = this;
        StdItem std = curEquip == null ? null : ItemMgr.i[curEquip.id];
        txtName.text = curEquip == null ? string.Empty : (std != null && !CommonUtils.IsEmpty(std.name) ? std.name : curEquip.id);
        txtLevel.text = string.Empty;
    }

    void OnClickUpgrade(GameObject go)
    {
        if (curEquip == null)
        {
            return;
        }
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.BattleMsg.MSG_VAL);
        jo.Add("cmd", ProtocolConstants.BattleMsg.CMD_REQ_UPGRADE);
        jo.Add(ProtocolConstants.BattleMsg.UPGRADE_ITEM_ID, curEquip.id);
        jo.Add(ProtocolConstants.BattleMsg.ITEM_BAG_INDEX, index);
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// The upgrade went through: shows the level before and after ("upgdbl", "upgdel").
    /// </summary>
    public void OnUpgraded(JSONObject jo)
    {
        int before = jo.GetRecd<int>(ProtocolConstants.BattleMsg.UPGRADE_BEFORE_LEVEL);
        int after = jo.GetRecd<int>(ProtocolConstants.BattleMsg.UPGRADE_END_LEVEL);
        txtLevel.text = before + " > " + after;
    }

    void OnClickClose(GameObject go)
    {
        NGUITools.SetActive(gameObject, false);
    }
}
