/*
 * Drives the buttons for an equipment slot in the bag. Awake styles the three labels. Each click
 * reads the BagItemEvent on the parent object: Check shows its equipment in CheckUI. Equip puts it
 * on BattleBagUI.i's current cat and refreshes the equipment UI. Strength passes the equipment and
 * bag index to StrengthUI and then opens that screen.
 */
using UnityEngine;

public class DetailsItem : MonoBehaviour {
				public TextMesh txt_Stregth;
				public TextMesh txt_Check;
				public TextMesh txt_Equip;
		
				/// <summary>
				/// Runs in Awake, so the labels are set before Start or the first frame.
				/// </summary>
				void Awake ()
				{
								InitFont ();
				}

				// Update is called once per frame
				void Update () {
	
				}

				public void InitFont()
				{
								txt_Check.font = Global.i.nFont;
								txt_Check.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Check.text = LocalLang.Battle.Battle_Check;
	
								txt_Equip.font = Global.i.nFont; 
								txt_Equip.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Equip.text = LocalLang.Battle.Battle_Equip;
	
								txt_Stregth.font = Global.i.nFont;
								txt_Stregth.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Stregth.text = LocalLang.Battle.Battle_Upgrade; 
				}

				public void OnClickCheck()
				{
								Equipment equip = base.gameObject.transform.parent.GetComponent<BagItemEvent>().equipment.equipment;
								CheckUI.i.CheckEquip (equip);
				}

				public void OnClickEquip()
				{
								string userId = DataFactory.MyUserId ;
								// Passes the parent's wrapper object, not the inner Equipment that
								// Check uses.
								ClientBattleManager.i.PutOnEquipment (userId, BattleBagUI.i.curCatData.dogId, base.gameObject.transform.parent.GetComponent<BagItemEvent> ().equipment);

								BattleBagUI.i.FreshEquipUI ();
				}

				public void OnClickStregth()
				{
								int index = base.gameObject.transform.parent.GetComponent<BagItemEvent>().bagIndex;
								Equipment equip = base.transform.parent.GetComponent<BagItemEvent>().equipment.equipment;
								// Both fields are set before OpenUI, so the strengthen screen
								// opens with this slot's equipment and index.
								BattleBeforeUI.i.BattleStregthUI.GetComponent<StrengthUI>().curEquip = equip;
								BattleBeforeUI.i.BattleStregthUI.GetComponent<StrengthUI>().index = index;
								BattleBeforeUI.i.OpenUI(BattleBeforeUI.BattleUIType.BattleStregth);
				}
}
