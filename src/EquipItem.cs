/*
 * Drives the buttons for an equipped slot in the battle bag. Start styles the check and take-off
 * labels. Both clicks branch on BattleBagUI.i.curCheckType: Check opens CheckUI for that type, and
 * take-off either redraws the equipment view or removes a skill from the selected field.
 */
using UnityEngine;

public class EquipItem : MonoBehaviour
{
				public TextMesh txt_Check;
				public TextMesh txt_Down;

				// Use this for initialization
				void Start ()
				{
								InitFont ();
				}

				public void InitFont()
				{
								txt_Check.font = Global.i.nFont;
								txt_Check.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Check.text = LocalLang.Battle.Battle_Check;

								txt_Down.font = Global.i.nFont;
								txt_Down.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Down.text = LocalLang.Battle.Battle_Down;
				}
	
				// Update is called once per frame
				void Update ()
				{
	
				}
	
				public void OnClickCheck()
				{
								CheckUI.i.InitUI (BattleBagUI.i.curCheckType);
				}
	
				public void OnClickDown()
				{
                    string userId = DataFactory.MyUserId;
                    GameData gd = BattleBagUI.i.curCatData;

                    // The equipment, relation and item views only redraw the equipment UI here,
                    // and no take-off request is sent for them. Any other check type besides skill
                    // does nothing.
                    if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_EQUIPMENT||
                        BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_RELATION ||
                        BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_ITEM)
                    {
                        BattleBagUI.i.FreshEquipUI();
                    }
                    else if (BattleBagUI.i.curCheckType == BattleUiCheckType.CUR_CHECK_TYPE_SKILL)
                    {
                        // Fetches the dog's battle data to find which skill sits in the chosen
                        // field, because TakeOffSkill needs that skill's id.
                        BattleData battleData = ClientBattleManager.i.GetDogBattleData(userId, gd.dogId);
                        SkillField skillField = BattleBagUI.i.skillFieId;
                        // selectSkills must hold skillField with a skill in it, since its id is
                        // read directly.
                        ClientBattleManager.i.TakeOffSkill(userId, gd.dogId, battleData.selectSkills[skillField].skill.id, skillField);
                        BattleBagUI.i.FreshSkillUI();
                    }
				}
}
