/*
 * Builds the farm creation panel. Each FarmCreationShowItem is a buyable creation taken from
 * FarmManager.farmCreatDataDic. Clicking one calls the FarmCreationUI singleton to show its flower
 * requirements in FarmCreationItem slots and its price. Creating checks the money, asks for
 * confirmation, deducts the flowers locally and sends the request. BuyCondition holds the price
 * and level data for one soil cell.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class FarmCreationItem : MonoBehaviour
{
    public TextMesh name;

    public UITexture icon;

    public TextMesh condition;

    public void SetData(string itemId)
    {
        // Returns without changing anything when the item has no data.
        if (ItemMgr.i.HasntData(itemId))
        {
            return;
        }

        StdItem item = ItemMgr.i[itemId];
        // A non-empty ext text replaces the item's name.
        if (CommonUtils.IsEmpty(item.ext))
        {
            name.text = ItemMgr.i[itemId].name;
        }
        else
        {
            name.text = ItemMgr.i[itemId].ext;
        }

        icon.mainTexture = Store.i.GetIconTt(itemId);
    }

    public void SetData(FarmCreationData data)
    {
        if (data == null)
        {
            return;
        }
        // Known items are drawn from item data; unknown ones get the SHENMIZHUFU name and the
        // creation's own iconId.
        if (!ItemMgr.i.HasntData(data.itemId))
        {
            SetData(data.itemId);
            return;
        }

        name.text = LocalLang.SHENMIZHUFU;
        icon.mainTexture = Store.i.GetIconTt(data.iconId);
    }

    public void SetCondition(int has, int need)
    {
        if (condition != null)
        {
            // For example, 3 owned against 5 needed shows "3/5".
            condition.text = has + "/" + need;
        }
    }
}

public class FarmCreationShowItem : MonoBehaviour
{
    public TextMesh itemName;

    public TextMesh price;

    public UISprite sprPriceFlag;

    public GameObject sprSel;

    public UITexture icon;

    FarmCreationData mData;

    public FarmCreationData GetData()
    {
        return this.mData;
    }

    public void SetData(FarmCreationData data)
    {
        if (data == null)
        {
            return;
        }
        mData = data;
        if (!ItemMgr.i.HasntData(this.mData.itemId))
        {
            this.itemName.text = ItemMgr.i[this.mData.itemId].name;

            // Gold is shown in preference to bone; if both are zero, the price label and flag keep
            // their earlier content.
            if (this.mData.gold > 0)
            {
                this.price.text = this.mData.gold.ToString();
                this.sprPriceFlag.spriteName = "gold";
            }
            else if (this.mData.bone > 0)
            {
                this.price.text = this.mData.bone.ToString();
                this.sprPriceFlag.spriteName = "bone";
            }

            this.icon.mainTexture = Store.i.GetIconTt(this.mData.itemId);
            return;
        }

        this.itemName.text = LocalLang.SHENMIZHUFU;
        if (this.mData.gold > 0)
        {
            this.price.text = this.mData.gold.ToString();
            this.sprPriceFlag.spriteName = "gold";
        }
        else if (this.mData.bone > 0)
        {
            this.price.text = this.mData.bone.ToString();
            this.sprPriceFlag.spriteName = "bone";
        }

        this.icon.mainTexture = Store.i.GetIconTt(this.mData.iconId);
    }
    
    public void OnClickItem()
    {
        if (FarmCreationUI.i != null)
        {
            FarmCreationUI.i.ShowCreatCondition(this);
        }
    }

    public void SetSelectedState(bool sel)
    {
        this.sprSel.SetActive(sel);
    }
}

public class FarmCreationUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and cleared only by OnClickClose, which also destroys the panel.
    /// </summary>
    private static FarmCreationUI _i;

    public FarmCreationShowItem[] showItemArray;

    public FarmCreationItem[] creatItemArray;

    public FarmCreationItem targetItem;

    public UISprite sprPriceFlag;

    public TextMesh txtPrice;

    public TextMesh txtCreat;

    public UISprite sprBtnCreat;

    public UIGrid grid;

    FarmCreationShowItem currentTargetItem;

    void Start()
    {
        txtCreat.text = LocalLang.FARM_CREAT;

        this.InitFarmCreatItemArray();
        // The first slot is selected when the panel opens, so showItemArray must have at least one
        // entry.
        this.ShowCreatCondition(this.showItemArray[0]);
    }

    void InitFarmCreatItemArray()
    {
        Dictionary<string, FarmCreationData> dic = FarmManager.farmCreatDataDic;
        // Slots are filled in the dictionary's enumeration order; slots beyond the number of
        // entries are hidden.
        List<FarmCreationData> dataList = new List<FarmCreationData>(dic.Values);
        for (int i = 0; i < this.showItemArray.Length; i++)
        {
            if (i >= dataList.Count)
            {

                this.showItemArray[i].gameObject.SetActive(false);
                continue;
            }            

            this.showItemArray[i].gameObject.SetActive(true);
            this.showItemArray[i].SetData(dataList[i]);
        }
    }

    public void OnClickClose()
    {
        // Goes through the static reference, so it destroys whichever panel is registered as the
        // singleton.
        Destroy(FarmCreationUI._i.gameObject);
        FarmCreationUI._i = null;
    }

    public void OnClickCreat()
    {
        if (this.currentTargetItem == null)
        {
            return;
        }
        FarmCreationData data = this.currentTargetItem.GetData();
        if (data == null)
        {
            return;
        }

        // Only money is checked here; flower requirements were already checked by
        // ShowCreatCondition, which enables or disables the button.
        int price = 0;
        if (data.gold > 0)
        {
            price = data.gold;
            // Gold is compared with gameMoney, and bone with allRMB.
            if (DataFactory.MyUserData.gameMoney < data.gold)
            {
                NoticeUi.iNote(LocalLang.Farm.lackof_money);
                return;
            }
        }
        else if (data.bone > 0)
        {
            price = data.bone;
            if (DataFactory.MyUserData.allRMB < data.bone)
            {
                
                NoticeUi.iNote(LocalLang.Farm.lackof_bone);
                return;
            }
        }

        string creatName = string.Empty;
        StdItem item = ItemMgr.i[data.itemId];
        // When the lookup gives no item, the dialog uses the SHENMIZHUFU name.
        if (item != null)
        {
            creatName = item.name;
        }
        else
        {
            creatName = LocalLang.SHENMIZHUFU;
        }

        // The creation data passes through the dialog and comes back as the argument to
        // SureToCreat.
        TipDlg.i.AlertMsgType(1, "10359", SureToCreat, data, null, null,
            price.ToString(), data.gold > 0 ? LocalLang.CommConst.STR_MONEY : LocalLang.CommConst.STR_BONE, creatName);
    }

    void SureToCreat(object o)
    {
        FarmCreationData param = o as FarmCreationData;
        if (param != null)
        {
            string condi = param.condition;
            // The condition is a comma-separated list of kind_count pairs; for example, "x_3,y_2"
            // removes 3 of x and 2 of y from the local flower counts.
            string[] params1 = condi.Split(',');
            for (int i = 0; i < params1.Length; i++)
            {
                string[] subParams = params1[i].Split('_');
                // Entries without an underscore are skipped.
                if (subParams.Length < 2)
                {
                    continue;
                }
                string kind = subParams[0];
                int num = CommonUtils.ParseInt(subParams[1]);
                FarmManager.i.AddFlowerNum(kind, -num);
            }

            // The button is disabled before sending to block a second request; RefreshPanel or a
            // new selection turns it back on.
            SetBtnCreatState(false);
            
            GameUtils.SendMsg("farmmsg_new", "11", "faru", DataFactory.MyUserId, "i", param.id);
            
        }
    }

    public void ShowCreatCondition(FarmCreationShowItem item)
    {
        if (item == null)
        {
            return;
        }
        FarmCreationData data = item.GetData();
        if (data == null)
        {
            return;
        }

        // Only one show item is highlighted at a time: the previous one is cleared first.
        if (this.currentTargetItem != null)
        {
            this.currentTargetItem.SetSelectedState(false);
        }
        this.currentTargetItem = item;
        this.currentTargetItem.SetSelectedState(true);

        if (this.targetItem != null)
        {
            this.targetItem.SetData(data);
        }

        bool isValid = true;

        string condi = data.condition;
        string[] params1 = condi.Split(',');
        // Each condition pair fills the slot with the same index. Unused or malformed slots are
        // hidden. Pairs beyond the number of slots are ignored.
        for (int i = 0; i < this.creatItemArray.Length; i++)
        {
            if (i >= params1.Length)
            {
                this.creatItemArray[i].gameObject.SetActive(false);
                continue;
            }

            string[] subParams = params1[i].Split('_');
            if (subParams.Length < 2)
            {
                this.creatItemArray[i].gameObject.SetActive(false);
                continue;
            }

            this.creatItemArray[i].gameObject.SetActive(true);
            this.creatItemArray[i].SetData(subParams[0]);
            
            int has = FarmManager.i.GetFlowerNum(subParams[0]);
            int need = CommonUtils.ParseInt(subParams[1]);
            // A single shortfall disables the button; for example, owning 4 of x and 1 of y
            // against "x_3,y_2" gives 4/3 and 1/2, so creation is not allowed.
            if (has < need)
            {
                isValid = false;
            }

            this.creatItemArray[i].SetCondition(has, need);
        }

        if (data.gold > 0)
        {
            this.txtPrice.text = data.gold.ToString();
            this.sprPriceFlag.spriteName = "gold";
        }
        else if (data.bone > 0)
        {
            this.txtPrice.text = data.bone.ToString();
            this.sprPriceFlag.spriteName = "bone";
        }

         this.SetBtnCreatState(isValid);
    }

    public void RefreshPanel()
    {
        // Runs the check again for the current selection, for example after flower counts change;
        // does nothing when nothing is selected.
        this.ShowCreatCondition(currentTargetItem);
    }

    public void SetBtnCreatState(bool valid)
    {
        // An invalid state tints the button grey and turns off its collider, so it cannot be
        // clicked.
        this.sprBtnCreat.color = valid ? Color.white : new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
        this.sprBtnCreat.gameObject.GetComponent<BoxCollider>().enabled = valid;
    }

    public static void OpenUI()
    {
        // Opens the panel by loading the "FarmCreation" level; the instance registers itself as
        // the singleton in Awake.
        Native.i.LoadLv("FarmCreation");
    }

    public static FarmCreationUI i
    {
        get { return FarmCreationUI._i; }
    }

    void Awake()
    {
        _i = this;
        if (Global.i != null)
        {
            // The panel is placed under the Global object when one exists.
            transform.parent = Global.i.transform;
        }
    }
}

/// <summary>
/// Price and level requirements for one soil cell; Earth reads gold first, then bone, when offering
/// to add power.
/// </summary>
public class BuyCondition
{
    public int cellID;
    public int level;
    public int gold;
    public int bone;
    public int vip;

    public bool isUsed;
}
