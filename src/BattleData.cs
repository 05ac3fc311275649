using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// One pet's battle side as ClientBattleManager keeps it: its attributes, the skills it has
/// learned, its six skill slots (in the order left top to bottom, then right top to bottom), the
/// gear it wears by slot, and its master-and-servant ties (xdlt is the servants text the server
/// sent, which goes back with relation requests).
/// </summary>
public class BattleData
{
    public string userId;
    public int dogId;

    public int strength;
    public int agile;
    public int stamina;

    public string xdlt = string.Empty;
    public ServantData servantData = new ServantData();
    public List<Skill> skills = new List<Skill>();
    public Dictionary<SkillField, SkillFieldInfo> selectSkills = new Dictionary<SkillField, SkillFieldInfo>();
    public Dictionary<EquimentIdx, Equipment> equipments = new Dictionary<EquimentIdx, Equipment>();

    public BattleData(string userId, int dogId)
    {
        this.userId = userId;
        this.dogId = dogId;
        // All slots closed until the server's data opens them.
        selectSkills[SkillField.LeftTop] = new SkillFieldInfo(false);
        selectSkills[SkillField.LeftMid] = new SkillFieldInfo(false);
        selectSkills[SkillField.LeftBtm] = new SkillFieldInfo(false);
        selectSkills[SkillField.RightTop] = new SkillFieldInfo(false);
        selectSkills[SkillField.RightMid] = new SkillFieldInfo(false);
        selectSkills[SkillField.RightBtm] = new SkillFieldInfo(false);
    }

    /// <summary>The skill sits in one of the slots.</summary>
    public bool HasEquipmentSkill(SkillTable id)
    {
        return GetSkillField(id) != SkillField.Begin;
    }

    /// <summary>The slot holding the skill; Begin when none does.</summary>
    public SkillField GetSkillField(SkillTable id)
    {
        foreach (KeyValuePair<SkillField, SkillFieldInfo> pair in selectSkills)
        {
            if (pair.Value.skill != null && pair.Value.skill.id == id)
            {
                return pair.Key;
            }
        }
        return SkillField.Begin;
    }

    /// <summary>Puts the skill into the slot (None empties it); Begin is no slot.</summary>
    public void SetSkill(SkillField field, SkillTable id)
    {
        SkillFieldInfo info;
        if (!selectSkills.TryGetValue(field, out info))
        {
            return;
        }
        info.skill = id == SkillTable.None ? null : new Skill(id);
    }

    /// <summary>Learns a skill (once).</summary>
    public void LearnSkill(SkillTable id)
    {
        if (id == SkillTable.None)
        {
            return;
        }
        foreach (Skill s in skills)
        {
            if (s.id == id)
            {
                return;
            }
        }
        skills.Add(new Skill(id));
    }

    /// <summary>Wears the gear in its slot, in place of what was there.</summary>
    public void PutOn(Equipment equip)
    {
        equipments[SlotOf(equip)] = equip;
    }

    /// <summary>
    /// Reads the pet's battle data from the server (keys as ProtocolConstants.DogData names them):
    /// "battle_prop" {strength, agile, stamina}; "skills" the learned skill ids split by ',';
    /// "skills_field" a "slot_skill_open" entry for each slot split by ','; "xiaodi_list" the
    /// servants; "servant_mater" the master served and "servant_end" until when; "equip" the gear
    /// ids worn split by ','. Keys the data lacks leave their part as it was.
    /// </summary>
    public void Parse(Hashtable ht)
    {
        Hashtable prop = CommonUtils.GetVal<Hashtable>(ht, ProtocolConstants.DogData.BATTLE_PROP);
        if (prop != null)
        {
            strength = CommonUtils.GetVal<int>(prop, ProtocolConstants.DogData.BATTLE_STRENGTH);
            agile = CommonUtils.GetVal<int>(prop, ProtocolConstants.DogData.BATTLE_AGILE);
            stamina = CommonUtils.GetVal<int>(prop, ProtocolConstants.DogData.BATTLE_STAMINA);
        }
        if (ht.ContainsKey(ProtocolConstants.DogData.SKILLS))
        {
            skills.Clear();
            foreach (string s in Split(CommonUtils.GetVal<string>(ht, ProtocolConstants.DogData.SKILLS)))
            {
                LearnSkill((SkillTable)CommonUtils.ParseInt(s));
            }
        }
        if (ht.ContainsKey(ProtocolConstants.DogData.SKILLS_FIELD))
        {
            foreach (string s in Split(CommonUtils.GetVal<string>(ht, ProtocolConstants.DogData.SKILLS_FIELD)))
            {
                string[] p = s.Split('_');
                SkillField field = (SkillField)CommonUtils.ParseInt(p[0]);
                SkillFieldInfo info;
                if (!selectSkills.TryGetValue(field, out info))
                {
                    continue;
                }
                info.isUnLock = p.Length > 2 && p[2] == "1";
                SetSkill(field, p.Length > 1 ? (SkillTable)CommonUtils.ParseInt(p[1]) : SkillTable.None);
            }
        }
        if (ht.ContainsKey(ProtocolConstants.DogData.XIAODI_LIST))
        {
            xdlt = CommonUtils.GetVal<string>(ht, ProtocolConstants.DogData.XIAODI_LIST) ?? string.Empty;
            servantData.ParseServants(xdlt);
        }
        if (ht.ContainsKey(ProtocolConstants.BattleMsg.SERVANT_MASTER))
        {
            servantData.SetMaster(CatID.Parse(CommonUtils.GetVal<string>(ht, ProtocolConstants.BattleMsg.SERVANT_MASTER)),
                CommonUtils.GetVal<DateTime>(ht, "servant_end"));
        }
        if (ht.ContainsKey("equip"))
        {
            equipments.Clear();
            foreach (string id in Split(CommonUtils.GetVal<string>(ht, "equip")))
            {
                Equipment equip;
                if (BattleDataCons.equipmentTable.TryGetValue(id, out equip))
                {
                    PutOn(equip);
                }
            }
        }
    }

    /// <summary>The slot a piece of gear is worn in.</summary>
    public static EquimentIdx SlotOf(Equipment equip)
    {
        return Equipment.GetEquimentType(CommonUtils.ParseInt16(equip.id));
    }

    private static string[] Split(string s)
    {
        if (CommonUtils.IsEmpty(s))
        {
            return new string[0];
        }
        return s.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
    }
}
