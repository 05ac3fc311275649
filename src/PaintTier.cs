/*
 * Handles pointer input on items placed in the room. MouseDown looks up the item for the touched
 * transform and chooses one of three paths: a special item UI, a drag-to-shop packing gesture, or
 * handing the drag to House. MouseMove and MouseUp then follow the same path. The item and isClick
 * fields carry state from MouseDown to the later calls, so MouseMove and MouseUp expect a
 * MouseDown to have come first. MouseUp clears item at the end.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 涂料桶
/// </summary>
public class PaintTier : MouseGo
{

    public static PaintTier i;

    public BagItem item;
    public GUITexture icon;
    /// <summary>
    /// Set when a press starts while shop type 2 is active. It switches MouseMove and HandleClick
    /// to the packing drag instead of House movement.
    /// </summary>
    public bool isClick;


    static Dictionary<string, int> oz;


    public void Awake()
    {
        transform.parent = Global.i.transform;
        i = this;
    }


    public override void MouseDown(Transform tf, Vector3 posi)
    {
        item = PaintMgr.i.GetData(tf.name);

        // 圣诞装饰UI
        if (item.sId == "40430002" || item.sId == "40430003" || item.sId == "40430004")
        {
            this.CreatChristmasUI(tf);
        }
        // 创建礼拜的按钮
        if ((item.nId & 0x7FF00000) == 0x41400000)
        {
            this.CreatWorshipBtn(tf);
        }

        // In the Room location, items whose inSpace low 16 bits equal 2 take no further input
        // after the button handling above.
        if ((Global.i.loc == Locale.Room) && ((item.std.inSpace & 0xFFFF) == 2))
        {
            return;
        }
        // 过期处理
        if (item.isMy && item.isExpire)
        {
            GameUtils.AlertExpire( item );
            return;
        }
        if (CatShopUI.IsTypeAct(2))
        {
            isClick = true;
            PaintMgr.i.SwitchTarCamUi(tf, item);
            return;
        }
        // Items with sub 0x40D00000 stop here, so they shake but are never dragged through House.
        ItemManager.ShakeItem(tf, item.std.shakeType);
        switch (item.sub)
        {
            case 0x40D00000:
                return;
            case 0x40A00000:
                if (PaintMgr.i.IsType(item.sId, typeof(Fuwa)))
                {
                    Fuwa fuwa = tf.gameObject.GetComponent<Fuwa>();
                    if (fuwa != null)
                    {
                        fuwa.run();
                    }
                }
                break;
        }
        // House.Mouse* 处理拖动框的移动
        House.i.MouseDown(tf, posi);
    }


    public override void MouseMove(Transform tf, Vector3 posi)
    {
        if (item.isExpire)
        {
            return;
        }
        if (isClick)
        {
            // The icon is built on the first move of each drag. Building it also puts the item
            // into pack mode through PaintMgr and closes NPaintUI.
            if (icon == null)
            {
                icon = Store.i.GetIcon(item.std.iconId, 0, 0, Global.i.tempTier);
                Tool.DepthComp(17000f, icon);
                PaintMgr.i.PackMove();
                NPaintUI.Unact();
            }
            Tool.MouseGuiTt(icon, posi);
            Global.i.ScaleIcon(icon, item.std.iconScale);
            Tool.ActComp(false, icon);

            Texture2D tt = Store.i.GetIconTt(item.std.iconId);
            if (tt != null)
            {
                CatShopUI.i.DragSltItem(tt, posi);
            }
            return;
        }

        switch (item.sub)
        {
            case 0x40D00000:
                return;
        }

        House.i.MouseMove(tf, posi);
    }


    public override void MouseUp(Transform tf, Vector3 posi)
    {
        HandleClick(tf, posi);
        // This runs after HandleClick because HandleClick still needs item. Item is cleared only
        // after this worship check.
        if ((item.nId & 0x7FF00000) != 0x41400000)
        {
            Transform worshipTf = tf.FindChild("worship");
            if (worshipTf != null)
            {
                worshipTf.gameObject.SetActive(false);
            }
        }

        item = null;
    }


    private void HandleClick(Transform tf, Vector3 posi)
    {
        if (item.isExpire)
        {
            return;
        }

        if (isClick)
        {
            isClick = false;
            // A press released without any move never built an icon, so there is nothing to drop
            // and only isClick is reset.
            if (icon == null)
            {
                return;
            }
            if (CatShopUI.i.IsInside(posi))
            {
                // Money types 3 and 2 show a confirmation message before packing, and any other
                // type packs at once. Confirming calls PackItem and refusing calls DontPack.
                int moneyType = MoneyManager.Instance.GetMoneyNowType(item.key);
                string msgId = null;
                switch(moneyType)
                {
                    case 3:
                        msgId = "10049";
                        break;
                    case 2:
                        msgId = "10050";
                        break;
                }
                if (msgId == null)
                {
                    PaintMgr.i.PackItem(null);
                }
                else
                {
                    MsgConfirmUI.i.Alert(true, PaintMgr.i.PackItem, PaintMgr.i.DontPack, msgId, item.std.name);
                }
            }
            else
            {
                PaintMgr.i.DontPack(null);
            }
            Tool.NGUIActive(false, CatShopUI.i.uiSltItem.transform);
            Tool.Destroy(icon);
            icon = null;
            return;
        }

        MoneyManager.Instance.ClickPaint( tf );
        // Only the default branch passes the release to House. Pictures, and 0x41200000 items with
        // a listed sId, open their own UI instead; for the latter, PaintMgr and DogMgr are cleaned
        // up first.
        switch (item.sub)
        {
            case 0x40D00000:
                this.MouseUpPic(tf);
                break;
            case 0x41200000:
                switch(item.std.sId)
                {
                    case "0x41210001": //飞盘动作
                        PaintMgr.i.Gc();
                        DogMgr.i.Gc();
                        FresbeeMgr.OpenUI(item);
                        break;
                    case "0x41210002": //大肚子站立小狗的动作
                        PaintMgr.i.Gc();
                        DogMgr.i.Gc();
                        BigStomachDog.OpenUI(item);
                        break;
                    default:
                        break;
                }
                break;
            default:
          
                    House.i.MouseUp(tf, posi);
                break;
        }
    }


    void MouseUpPic(Transform tf)
    {
        // With no path set, only the owner may choose an image; for anyone else nothing happens.
        if (item.path == null)
        {
            if (item.isMy)
            {
                Native.i.ChooseImg(tf, item);
            }
        }
        else
        {
            // The picture is read from the second material. A null texture means it has not loaded
            // yet, so a notice is shown instead of the viewer.
            Texture tt = tf.GetComponent<Renderer>().materials[1].mainTexture;
            if (tt == null)
            {
                NoticeUi.iNote(LocalLang.BagUi.loadPic);
            }
            else
            {
                PicViewUi.i.ViewPic(tt, tf, item);
            }
        }
    }

    /// <summary>
    /// 显示物品上的礼拜按钮
    /// </summary>
    void CreatWorshipBtn(Transform tf)
    {
        Transform worshipTf = tf.FindChild("worship");
        if (worshipTf != null)
        {
            Worship w = worshipTf.GetComponent<Worship>();
            if (w != null)
            {
                w.SetItem(this.item);
                w.ShowBtnWorship();
            }
        }
    }

    void CreatChristmasUI(Transform tf)
    {
        Transform ChristmasTf = tf.FindChild("ChristmasUI");
        if (ChristmasTf != null)
        {
            ChristmasTree c = ChristmasTf.GetComponent<ChristmasTree>();
            if (c != null)
            {
                c.SetItem(this.item);
                // Works as a toggle. If the shake button is showing, both buttons hide and the
                // timer restarts. Otherwise the shake button shows, and the gain button shows only
                // in the player's own room.
                if (c.btnShake.activeInHierarchy)
                {
                    c.HideBtnGain();
                    c.HideBtnShake();
                    c.ResetTimer();
                }
                else
                {
                    c.ShowBtnShake();
                    if (Global.i.IsMyRoom)
                    {
                        c.ShowBtnGain();
                    }
                }
            }
        }
    }
}
