using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The battle side of the game: each pet's battle data (asked from the server the first time it is
/// needed), the gear and skills put on and taken off, skill books used, servants let go, and the
/// battles asked for. A battle's record comes back in the reply and is played out by PvpScene with
/// the fighters' BattleAI; while it plays the game is in PvP mode (or review mode for a record
/// replayed from "battlemsg_recode"). Handles the "battlemsg" and "battlemsg_recode" replies.
/// </summary>
public class ClientBattleManager : AbstractBaseAction
{
    private static ClientBattleManager _i;
    public static ClientBattleManager i
    {
        get
        {
            if (_i == null)
            {
                _i = new ClientBattleManager();
            }
            return _i;
        }
    }

    /// <summary>Ids of gear whose table entry was (re)made; worn gear is relinked to it.</summary>
    public Queue<string> needFreshEquipmentQueue = new Queue<string>();
    /// <summary>How fast battles play: 2 plays them in half the time.</summary>
    public float RecdDisplaySpeed = 1f;

    private bool isInPvpMode;
    private bool isInReviewMode;
    private Dictionary<string, BattleData> battleDatas = new Dictionary<string, BattleData>();

    public bool IsInPvpMode
    {
        get { return isInPvpMode; }
    }

    public bool IsInReviewMode
    {
        get { return isInReviewMode; }
    }

    //==============================================================
    // Battle data

    /// <summary>
    /// The pet's battle data. Made the first time it is asked for, when it is also asked from the
    /// server (the reply fills it).
    /// </summary>
    public BattleData GetDogBattleData(string userId, int dogId)
    {
        FreshEquipments();
        string key = userId + "_" + dogId;
        BattleData bd;
        if (!battleDatas.TryGetValue(key, out bd))
        {
            bd = new BattleData(userId, dogId);
            battleDatas[key] = bd;
            if (!CommonUtils.IsEmpty(userId))
            {
                JSONObject jo = NewMsg(ProtocolConstants.BattleMsg.CMD_GET_DATA);
                jo.Add(ProtocolConstants.BattleMsg.T_USER_ID, userId);
                jo.Add(ProtocolConstants.BattleMsg.DOG_ID, dogId);
                GameUtils.SendMsg(jo);
            }
        }
        return bd;
    }

    // Gear read again from the item table replaces the copies the pets wear.
    private void FreshEquipments()
    {
        while (needFreshEquipmentQueue.Count > 0)
        {
            string id = needFreshEquipmentQueue.Dequeue();
            Equipment fresh;
            if (!BattleDataCons.equipmentTable.TryGetValue(id, out fresh))
            {
                continue;
            }
            foreach (BattleData bd in battleDatas.Values)
            {
                foreach (EquimentIdx slot in new List<EquimentIdx>(bd.equipments.Keys))
                {
                    if (bd.equipments[slot].id == id)
                    {
                        bd.equipments[slot] = fresh;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Whether the pet may go stealing where a guard pet keeps watch (which means a fight): not
    /// while a battle plays, and not while it serves a master.
    /// </summary>
    public bool CanSteal(string userId, int dogId)
    {
        if (isInPvpMode || isInReviewMode)
        {
            return false;
        }
        return !GetDogBattleData(userId, dogId).servantData.IsServant;
    }

    //==============================================================
    // Gear and skills. The pet's data changes at once so the bag shows it; a refused request
    // puts it back.

    public void PutOnEquipment(string userId, int dogId, BagItem item)
    {
        if (item == null || item.equipment == null)
        {
            return;
        }
        BattleData bd = GetDogBattleData(userId, dogId);
        Equipment prev;
        bd.equipments.TryGetValue(BattleData.SlotOf(item.equipment), out prev);
        bd.PutOn(item.equipment);

        JSONObject jo = NewMsg(ProtocolConstants.BattleMsg.CMD_REQ_PUT_ON_EQUIPMENT);
        jo.Add(ProtocolConstants.BattleMsg.DOG_ID, dogId);
        jo.Add(ProtocolConstants.BattleMsg.USE_ITEM_ID, item.sId);
        jo.Add(ProtocolConstants.BattleMsg.ITEM_BAG_INDEX, item.idx);
        jo.JustAdd("BattleData", bd);
        jo.JustAdd("prev", prev);
        jo.JustAdd("equip", item.equipment);
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// Puts the skill into the slot; Begin (no free slot) does nothing.
    /// </summary>
    public void PutOnSkill(string userId, int dogId, SkillTable skillId, SkillField field)
    {
        if (field == SkillField.Begin)
        {
            return;
        }
        SendSkill(GetDogBattleData(userId, dogId), skillId, field);
    }

    /// <summary>Empties the slot holding the skill.</summary>
    public void TakeOffSkill(string userId, int dogId, SkillTable skillId, SkillField field)
    {
        BattleData bd = GetDogBattleData(userId, dogId);
        if (field == SkillField.Begin || bd.GetSkillField(skillId) != field)
        {
            return;
        }
        SendSkill(bd, SkillTable.None, field);
    }

    // A slot's skill goes to the server as skill id (0 empties it) and slot number.
    private void SendSkill(BattleData bd, SkillTable skillId, SkillField field)
    {
        Skill prev = bd.selectSkills[field].skill;
        bd.SetSkill(field, skillId);

        JSONObject jo = NewMsg(ProtocolConstants.BattleMsg.CMD_REQ_PUT_ON_SKILL);
        jo.Add(ProtocolConstants.BattleMsg.DOG_ID, bd.dogId);
        jo.Add(ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_ID, (int)skillId);
        jo.Add(ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_FIELD, (int)field);
        jo.JustAdd("BattleData", bd);
        jo.JustAdd("prev", prev);
        GameUtils.SendMsg(jo);
    }

    /// <summary>The pet reads a skill book of the battle bag; the reply names the skill learned.</summary>
    public void UseSkillBook(BagItem item, int dogId)
    {
        JSONObject jo = NewMsg(ProtocolConstants.BattleMsg.CMD_REQ_USE_SKILL_BOOK);
        jo.Add(ProtocolConstants.BattleMsg.DOG_ID, dogId);
        jo.Add(ProtocolConstants.BattleMsg.USE_ITEM_ID, item.sId);
        jo.Add(ProtocolConstants.BattleMsg.ITEM_BAG_INDEX, item.idx);
        jo.JustAdd("BattleData", GetDogBattleData(DataFactory.MyUserId, dogId));
        GameUtils.SendMsg(jo);
    }

    //==============================================================
    // Battles

    /// <summary>
    /// Asks for a battle of the pet (userId, dogId) against the pet (tUserId, tDogId); the reply
    /// carries its record, which is then played.
    /// </summary>
    public void RequestBattle(string userId, int dogId, string tUserId, int tDogId, BattleType type)
    {
        if (isInPvpMode || isInReviewMode)
        {
            return;
        }
        string cmd = ProtocolConstants.BattleMsg.CMD_REQ_FIGHT;
        switch (type)
        {
            case BattleType.BT_REVOLT:
                cmd = ProtocolConstants.BattleMsg.CMD_REQ_REVOLT;
                break;
        }
        JSONObject jo = NewMsg(cmd);
        jo.Add(ProtocolConstants.BattleMsg.DOG_ID, dogId);
        jo.Add(ProtocolConstants.BattleMsg.T_USER_ID, tUserId);
        jo.Add(ProtocolConstants.BattleMsg.T_DOG_ID, tDogId);
        jo.Add(ProtocolConstants.BattleMsg.BATTLE_TYPE, ((int)type).ToString());
        jo.JustAdd("BattleData", GetDogBattleData(userId, dogId));
        jo.JustAdd("type", type);
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// Sends a battle request of kind cmd. ReqFreeServant takes the pet's dog id, then the
    /// servant's user id and dog id (its slot index).
    /// </summary>
    public void ServerNotify(BattleCmd cmd, params object[] args)
    {
        JSONObject jo = NewMsg(((int)cmd).ToString());
        switch (cmd)
        {
            case BattleCmd.ReqFreeServant:
                int dogId = Convert.ToInt32(args[0]);
                jo.Add(ProtocolConstants.BattleMsg.DOG_ID, dogId);
                jo.Add(ProtocolConstants.BattleMsg.T_USER_ID, args[1]);
                jo.Add(ProtocolConstants.BattleMsg.T_DOG_ID, args[2]);
                jo.JustAdd("BattleData", GetDogBattleData(DataFactory.MyUserId, dogId));
                jo.JustAdd("servant", new CatID(Convert.ToString(args[1]), Convert.ToInt32(args[2])));
                break;
        }
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// Plays a battle record; the game stays in PvP (or review) mode until EndFight.
    /// </summary>
    public void StartFight(Hashtable recd, bool review)
    {
        if (recd == null || PvpScene.i != null)
        {
            return;
        }
        isInPvpMode = !review;
        isInReviewMode = review;
        PvpScene.Play(recd);
    }

    /// <summary>The record has played: back to the game.</summary>
    public void EndFight()
    {
        isInPvpMode = false;
        isInReviewMode = false;
    }

    //==============================================================
    // Replies

    private JSONObject NewMsg(string cmd)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.BattleMsg.MSG_VAL);
        jo.Add("cmd", cmd);
        return jo;
    }

    public override void DoSuccess(JSONObject jo)
    {
        base.DoSuccess(jo);
        string cmd = jo.GetSend<string>("cmd");
        if (jo.GetSend<string>("m") == ProtocolConstants.BattleRecdMsg.MSG_VAL)
        {
            // A stored record, replayed.
            StartFight(jo.GetRecd<Hashtable>(ProtocolConstants.BattleRecdMsg.DATA), true);
            return;
        }
        BattleData bd = jo.GetSend<BattleData>("BattleData");
        switch (cmd)
        {
            case ProtocolConstants.BattleMsg.CMD_GET_DATA:
                {
                    Hashtable data = jo.GetRecd<Hashtable>(ProtocolConstants.BattleMsg.DATA);
                    if (data != null)
                    {
                        GetDogBattleData(jo.GetSend<string>(ProtocolConstants.BattleMsg.T_USER_ID), jo.GetSend<int>(ProtocolConstants.BattleMsg.DOG_ID)).Parse(data);
                        // the shown pet again, drawn before its data came
                        if (BattleBagUI.i != null)
                        {
                            BattleBagUI.i.FreshCatUI();
                        }
                    }
                }
                break;
            case ProtocolConstants.BattleMsg.CMD_REQ_FIGHT:
            case ProtocolConstants.BattleMsg.CMD_REQ_REVOLT:
                {
                    Hashtable recd = jo.GetRecd<Hashtable>(ProtocolConstants.BattleMsg.DATA);
                    if (recd == null)
                    {
                        return;
                    }
                    // A revolt won frees the pet from its master.
                    CatID friend = CatID.Parse(CommonUtils.GetVal<string>(recd, ProtocolConstants.BattleMsg.RECD_FRIEND_GROUP));
                    CatID winner = CatID.Parse(CommonUtils.GetVal<string>(recd, ProtocolConstants.BattleMsg.RECD_VICTORY_GROUP));
                    if (bd != null && jo.GetSend<BattleType>("type") == BattleType.BT_REVOLT && winner.Equals(friend))
                    {
                        bd.servantData.SetMaster(null, DateTime.MinValue);
                        FreshBag();
                    }
                    StartFight(recd, false);
                }
                break;
            case ProtocolConstants.BattleMsg.CMD_REQ_UPGRADE:
                if (StrengthUI.i != null)
                {
                    StrengthUI.i.OnUpgraded(jo);
                }
                break;
            case ProtocolConstants.BattleMsg.CMD_REQ_XIAODI_INFO:
                // The servants' records: kept for the pet and read into its relations.
                int dogId = jo.GetSend<int>(ProtocolConstants.BattleMsg.DOG_ID);
                BattleUI.jsonDict[dogId] = jo;
                if (BattleUI.curCatData != null && BattleUI.curCatData.dogId == dogId)
                {
                    BattleUI.InitRalation(jo);
                    FreshBag();
                }
                break;
            case ProtocolConstants.BattleMsg.CMD_REQ_FREE_XIAODI:
                if (bd != null)
                {
                    bd.servantData.FreeServant(jo.GetSend<CatID>("servant"));
                    FreshBag();
                }
                break;
            case ProtocolConstants.BattleMsg.CMD_REQ_USE_SKILL_BOOK:
                if (bd != null)
                {
                    bd.LearnSkill((SkillTable)jo.GetRecd<int>(ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_ID));
                    FreshBag();
                }
                break;
        }
    }

    // An open battle bag shows what a reply changed.
    private void FreshBag()
    {
        if (BattleBagUI.i != null)
        {
            BattleBagUI.i.ShowTab(BattleBagUI.i.curCheckType);
        }
    }

    public override void DoFail(JSONObject jo)
    {
        base.DoFail(jo);
        BattleData bd = jo.GetSend<BattleData>("BattleData");
        if (bd == null)
        {
            return;
        }
        switch (jo.GetSend<string>("cmd"))
        {
            case ProtocolConstants.BattleMsg.CMD_REQ_PUT_ON_EQUIPMENT:
                {
                    // Refused: the slot gets back what it had.
                    Equipment equip = jo.GetSend<Equipment>("equip");
                    Equipment prev = jo.GetSend<Equipment>("prev");
                    if (prev != null)
                    {
                        bd.PutOn(prev);
                    }
                    else
                    {
                        bd.equipments.Remove(BattleData.SlotOf(equip));
                    }
                }
                break;
            case ProtocolConstants.BattleMsg.CMD_REQ_PUT_ON_SKILL:
                {
                    Skill prev = jo.GetSend<Skill>("prev");
                    bd.SetSkill((SkillField)jo.GetSend<int>(ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_FIELD), prev != null ? prev.id : SkillTable.None);
                }
                break;
        }
        FreshBag();
    }
}
