/*
 * Drives the buttons for a skill or relation entry in the battle bag, with behaviour chosen by
 * BattleBagUI.i.curCheckType. Check shows the parent's skill or the clicked relation in CheckUI.
 * For skills, Equip is a toggle: an equipped skill is taken off its field, otherwise it goes into
 * the first unlocked empty field found by GetFirstField. For relations, Equip requests a BT_REVOLT
 * battle against the clicked cat when it is the current cat's master, and otherwise sends a
 * free-servant request.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillItem : MonoBehaviour
{
				public TextMesh txt_Check;
				public TextMesh txt_Equip;

				/// <summary>
				/// InitSkillList fills this with the six fields, left column top to bottom and then
				/// the right column.
				/// </summary>
				private List<SkillField> skillFieldList;

				void Awake ()
				{
								InitFont ();
								InitSkillList ();
				}  

				public void InitFont ()
				{
								txt_Check.font = Global.i.nFont;
								txt_Check.GetComponent<Renderer> ().material = Global.i.nFontMat;
								txt_Check.text = LocalLang.Battle.Battle_Check;

								txt_Equip.font = Global.i.nFont; 
								txt_Equip.GetComponent<Renderer> ().material = Global.i.nFontMat;
								txt_Equip.text = LocalLang.Battle.Battle_Equip;
				}

				public void InitSkillList ()
				{
								skillFieldList = new List<SkillField> ();

                                skillFieldList.Add(SkillField.LeftTop);
                                skillFieldList.Add(SkillField.LeftMid);
                                skillFieldList.Add(SkillField.LeftBtm);
                                skillFieldList.Add(SkillField.RightTop);
                                skillFieldList.Add(SkillField.RightMid);
                                skillFieldList.Add(SkillField.RightBtm); 

                              

				}

				// Update is called once per frame
				void Update ()
				{
		
				}

				public void OnClickCheck ()
				{
								// The item branch is empty, so Check does nothing in that view or
								// in any other check type.
								if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL) {
												Skill skill = base.gameObject.transform.parent.GetComponent<BagItemEvent> ().skill;
                                                CheckUI.i.CheckSkill(skill); 
								} else if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION) {
                                    // The relation view shows curClickGameData rather than
                                    // anything from the parent BagItemEvent.
                                    CheckUI.i.CheckRelation(BattleBagUI.i.curClickGameData);
								} else if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM) {

								}
		
				}

				/// <summary>
				/// Scans selectSkills in its enumeration order and returns the first field that is
				/// unlocked and holds no skill. For example, if LeftTop comes first and holds a
				/// skill, and LeftMid comes next and is unlocked and empty, LeftMid is returned.
				/// </summary>
				public SkillField GetFirstField ()
				{
								string userId = DataFactory. MyUserId ;
								GameData gd = BattleBagUI.i. curCatData; 
								BattleData battleData = ClientBattleManager.i.GetDogBattleData (userId, gd.dogId);
								foreach (KeyValuePair<SkillField,SkillFieldInfo> item in battleData.selectSkills) {
												if (item.Value.skill == null && item.Value.isUnLock) 
								return item.Key;
								}

								// OnClickEquip passes this value on to PutOnSkill without checking
								// it.
								return SkillField.Begin; //没有空出来的技能栏
				}

				public void OnClickEquip ()
				{
								
								if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL) {
												string userId = DataFactory. MyUserId ;
												GameData gd = BattleBagUI.i. curCatData; 
												SkillTable skillId = base.gameObject.transform.parent.GetComponent<BagItemEvent> ().skill.id;
												// An already equipped skill is taken off the field
												// it occupies, and the method returns after
												// refreshing, so a second click undoes the first.
												if (gd.battleData.HasEquipmentSkill (skillId)) {
																SkillField skillField = gd.battleData.GetSkillField (skillId);
																ClientBattleManager.i.TakeOffSkill (userId, gd.dogId, skillId, skillField);
																BattleBagUI.i.FreshSkillUI ();
																return;
												}
												// Otherwise the skill goes into the first free
												// unlocked field.
												SkillField curField = GetFirstField ();
                                                ClientBattleManager.i.PutOnSkill(userId, gd.dogId, skillId, curField); 
                                                BattleBagUI.i.FreshSkillUI();
								}else if(BattleBagUI.i.curCheckType==BattleUiCheckType.CUR_CHECK_TYPE_RELATION)
                                {
                                    // Builds the clicked cat's identity from its user id and dog
                                    // id so it can be compared with this cat's master.
                                    CatID curMaster = new CatID(BattleBagUI.i.curClickGameData.UserId, BattleBagUI.i.curClickGameData.dogId);
                                    // servantData must be set here. CatID.Equals decides whether
                                    // the clicked cat is the master.
                                    if (BattleBagUI.i.curCatData.battleData.servantData.MasterInfo.Equals(curMaster))
                                    {
                                        // Against the master, the current cat requests a BT_REVOLT
                                        // battle using the master's user id and index.
                                        ClientBattleManager.i.RequestBattle(BattleBagUI.i.curCatData.UserId, BattleBagUI.i.curCatData.dogId, curMaster.userId, curMaster.index, BattleType.BT_REVOLT);
                                    }
                                    else
                                    {
                                        Debug.Log("shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang shi fang");
                                        // For a clicked cat that is not the master, ReqFreeServant
                                        // is sent with the current dog id, then that cat's user
                                        // id, then its index.
                                        object dogId = BattleBagUI.i.curCatData.dogId;
                                        object masterId = curMaster.userId;
                                        object slotIndex = curMaster.index;
                                        ClientBattleManager.i.ServerNotify(BattleCmd.ReqFreeServant, dogId, masterId, slotIndex);

                                    }


								}else if(BattleBagUI.i.curCheckType==BattleUiCheckType.CUR_CHECK_TYPE_ITEM)
                                {
                                    // The item view has no equip action.
                                    return;
								}
			
				}
}
