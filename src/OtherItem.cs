/*
 * Drives the buttons for a non-equipment item in the battle bag. Start styles the check and use
 * labels. HideUserButton sets the layout and the use button's visibility from the item id. Check
 * opens CheckUI for the current check type. OnClickDown uses the parent's BagItem as a skill book
 * on the current cat, removes it from the user's bag list and refreshes the other-items UI.
 */
using UnityEngine;

public class OtherItem : MonoBehaviour
{
    public TextMesh txt_Check;
    public TextMesh txt_Use;
    public  UISprite bg;
    public  GameObject bg_Use;
    public GameObject bg_Check;


    // Use this for initialization
				void Start ()
				{
								InitFont ();
				}

				void InitFont()
				{
								txt_Check.font = Global.i.nFont;
								txt_Check.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Check.text = LocalLang.Battle.Battle_Check;

								txt_Use.font = Global.i.nFont;
								txt_Use.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Use.text = LocalLang.Battle.Battle_Use;
				}

                /// <summary>
                /// 如果该物品 不能在战斗背包出现  隐藏使用按钮
                /// </summary>
                public void HideUserButton(string id)
                {
                    // For any id other than the battle stone, the background is shown with the
                    // left sprite and set to height 96. This object and the check button then move
                    // to y 0.
                    if (CommonUtils.ParseInt16(id) != (int)ItemKey.Item_BattleStone)
                    {
                        // The layout change needs the optional bg; without it the positions stay
                        // as they were.
                        if (bg)
                        {
                            NGUITools.SetActive(bg.gameObject,true);
                            bg.spriteName = "fightimageleft";
                            bg.transform.localScale = new Vector3(bg.transform.localScale.x, 96, bg.transform.localScale.z);
                            gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, 0, gameObject.transform.localPosition.z);
                            bg_Check.transform.localPosition = new Vector3(bg_Check.transform.localPosition.x, 0, bg_Check.transform.localPosition.z);
       
                        }   
                        
                    }
                    // The use button shows for the battle stone or for ids that
                    // Equipment.IsAddToBattleBag accepts. Any other item keeps only the check
                    // button.
                    NGUITools.SetActive(bg_Use.gameObject, CommonUtils.ParseInt16(id) == (int)ItemKey.Item_BattleStone || Equipment.IsAddToBattleBag(id));
                    
                }
	
				public void OnClickCheck()
				{
					CheckUI.i.InitUI (BattleBagUI.i.curCheckType);
				}
	
            

				public void OnClickDown()
				{
                    GameData gd = BattleBagUI.i.curCatData;
                    // The cast throws if the parent's data is not a BagItem.
                    BagItem item = (BagItem)base.gameObject.transform.parent.GetComponent<BagItemEvent>().data;
                    ClientBattleManager.i.UseSkillBook(item, gd.dogId);
                    // The item is removed from the local bag list before the other-items UI is
                    // refreshed.
                    DataFactory.MyUserData.userBattleData.bagList.Remove(item);
                    BattleBagUI.i.FreshOtherUI();
				}
	
				// Update is called once per frame
				void Update ()
				{
	
				}
}
