/*
 * Shows a floating info panel for a room's occupant or a park dog's owner: avatar, sex, dog
 * picture, VIP level, nickname, stats, family and popularity, plus friend, vote, visit/enter and
 * paint buttons. Static helpers forward to the instance stored in Awake. Toggle and ActRoom attach
 * the panel to a room transform and look the user up by the room's name, while ActDog places it
 * beside a dog. Both paths run ReAct, which closes the panel and shows its backgrounds, and then
 * ActInfo, which fills the panel according to the user's state. MouseDown swaps buttons to their
 * pressed textures, and MouseUp restores them and runs the action.
 */
using System;
using UnityEngine;

public class NbInfo : MouseGo
{
    /// <summary>
    /// Set by Awake, so the last instance to wake is the one the static helpers reach. They return
    /// early while it is null.
    /// </summary>
    public static NbInfo i = null;
    /// <summary>
    /// A value of -1 means not yet computed. Because it is static, only the first Start computes
    /// it. A later Start would otherwise read bgT's queue after it was set to baseQ - 1, and the
    /// base would creep up by 1 each time.
    /// </summary>
    private static int baseQ = -1;

    //顶部
    public Transform beFrd;
    public TextMesh textAddFriend;
    public Transform vote;
    public TextMesh textVote;
    public Transform visit;
    public Transform tfPaint;
    public TextMesh textVisit;

    //中部
    public Transform sex;
    public Transform vipBg;
    public Transform uPic;
    public Transform dPic;
    public Transform bgT;

    //底部
    public Transform bgB;
    public TextMesh nick;
    public TextMesh lv;
    public TextMesh popu;
    public TextMesh inter;
    public TextMesh des;
    public TextMesh txtFamily;
    public TextMesh txtPopularity;

    public Texture2D beFrdTt;
    public Texture2D beFrdOnTt;
    public Texture2D voteTt;
    public Texture2D voteOnTt;
    public Texture2D visitTt;
    public Texture2D visitOnTt;
    public Texture2D liveTt;
    public Texture2D liveOnTt;
    public Texture2D iBgTt;
    public Texture2D xBgTt;
    public Texture2D oBgTt;
    public Texture2D homeTt;
    public Texture2D homeOnTt;
    public Texture2D paintTt;
    public Texture2D paintOnTt;

    // 月卡的图标
    public Transform tfYKIcon;

    /// <summary>
    /// Captured in Start and restored by ActRoom before reparenting, so repeated opens do not
    /// accumulate offsets.
    /// </summary>
    public Vector3 initPosi;
    public Vector3 initScale;
    public User nb;
    public ParkDog dog;

    public static void iUpdFrd()
    {
        // Without a dog, friend state is only refreshed in the Park locale. In Buty a room panel
        // shows the vote button instead.
        if (i == null || (i.dog == null && Park.loc != Locale.Park))
        {
            return;
        }
        i.UpdFrd();
    }

    public static void iUpdInfo()
    {
        if (i == null)
        {
            return;
        }
        i.ActInfo();
    }

    public static void iUnact()
    {
        if (i == null)
        {
            return;
        }
        i.Unact();
    }

    private User user
    {
        // A dog's owner takes priority over the room occupant in nb.
        get { return dog != null ? dog.u : nb; }
    }

    public void Awake()
    {
        i = this;
    }

    public void Start()
    {
        if (baseQ < 0)
        {
            // Example: a background queue of 3000 gives baseQ 3002, so uPic gets 3000, bgT gets
            // 3001 and the other parts get 3002. The avatar is drawn first, then the frame, then
            // the labels and buttons on top.
            baseQ = bgT.GetComponent<Renderer>().sharedMaterial.renderQueue + 2;
        }
        bgT.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ - 1;
        textVote.GetComponent<Renderer>().material = Global.i.btnMat;
        textVote.text = LocalLang.UITxtConst.BTNTOUPIAO;
        textVisit.GetComponent<Renderer>().material = Global.i.btnMat;
        textVisit.text = LocalLang.UITxtConst.BTNVISIT;
        textAddFriend.GetComponent<Renderer>().material = Global.i.btnMat;
        textAddFriend.text = LocalLang.UITxtConst.BTNHAOYOU;
        uPic.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ - 2;
        dPic.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        sex.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        vipBg.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        beFrd.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        vote.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        visit.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        tfPaint.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        // These text renderers use material, which in Unity gives each renderer its own instance.
        // The other lines change shared materials, which affects every object that uses them.
        des.GetComponent<Renderer>().material.renderQueue = baseQ;
        nick.GetComponent<Renderer>().material.renderQueue = baseQ;
        lv.GetComponent<Renderer>().material.renderQueue = baseQ;
        popu.GetComponent<Renderer>().material.renderQueue = baseQ;
        inter.GetComponent<Renderer>().material.renderQueue = baseQ;
        textVote.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        textAddFriend.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        textVisit.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        txtFamily.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        txtPopularity.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        tfYKIcon.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ;
        nick.font = Global.i.font;
        lv.font = Global.i.font;
        popu.font = Global.i.font;
        inter.font = Global.i.font;
        des.font = Global.i.font;
        textVote.font = Global.i.btnFont;
        textVisit.font = Global.i.btnFont;
        textAddFriend.font = Global.i.btnFont;
        initPosi = transform.position;
        initScale = transform.localScale;
        Tool.SetObjActive(tfYKIcon.gameObject, false);          // 默认先隐藏月卡图标
        // The panel starts closed until Toggle or ActDog opens it.
        _Unact();
    }

    //装饰部分排到ui manager
    public int GetBaseRenderQ
    {
        get {
            // After Start this is baseQ - 1. It returns 0 when bgT is not assigned.
            if (bgT != null)
            {
                return bgT.GetComponent<Renderer>().sharedMaterial.renderQueue;
            }
            return 0;
        }
    }

    private void _Unact()
    {
        // Passes this to Tool.ActComp with false, then sets the GameObject active again.
        Tool.ActComp(false, this);
        gameObject.active = true;
    }

    public void Unact()
    {
        // With no user shown there is nothing to close, so repeated calls do nothing.
        if (user == null)
        {
            return;
        }
        nb = null;
        if (dog != null)
        {
            // Returns the dog to its normal behaviour and restores the head flag that ActDog
            // cleared.
            dog.Go();
            dog.isHeadAct = true;
            dog = null;
        }

        _Unact();
    }

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        if (tf == beFrd)
        {
            beFrd.GetComponent<Renderer>().sharedMaterial.mainTexture = beFrdOnTt;
            SoundManager.ClickBtn();
        }
        else if (tf == vote)
        {
            vote.GetComponent<Renderer>().sharedMaterial.mainTexture = voteOnTt;
            SoundManager.ClickBtn();
        }
        else if (tf == visit)
        {
            SoundManager.ClickBtn();
            // The pressed texture is chosen from the current one: homeTt becomes homeOnTt, visitTt
            // becomes visitOnTt, and anything else, such as liveTt, becomes liveOnTt.
            if (visit.GetComponent<Renderer>().sharedMaterial.mainTexture == homeTt)
            {
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = homeOnTt;
            }
            else if (visit.GetComponent<Renderer>().sharedMaterial.mainTexture == visitTt)
            {
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = visitOnTt;
            }
            else
            {
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = liveOnTt;
            }
        }
        else if (tf == tfPaint)
        {
            tfPaint.GetComponent<Renderer>().sharedMaterial.mainTexture = paintOnTt;
        }
        else if (tf == vipBg)
        {
            // The VIP description opens on press, not on release.
            MoneyAction.ShowVIPDes(user.vipLv);
        }
    }

    public override void MouseUp(Transform tf, Vector3 posi)
    {
        if (tf == beFrd)
        {
            beFrd.GetComponent<Renderer>().sharedMaterial.mainTexture = beFrdTt;
            ParkMgr.i.BeFrd(user.sId);
        }
        else if (tf == vote)
        {
            vote.GetComponent<Renderer>().sharedMaterial.mainTexture = voteTt;

            // While GameUtils.IsByRcd is true, voting is refused and the hours until it reopens
            // are shown. The text of message 10235 is put in front of the hint when that message
            // exists.
            if (GameUtils.IsByRcd)
            {
                DateTime serverTime = BaseData.nowServerDateTime;
                int curWeek = (int)(serverTime.DayOfWeek);
                // Hours until the vote window reopens, with DayOfWeek counted from Sunday=0.
                // Example: Monday (1) at 10:00 gives (4-2)*24+24-10 = 62.
                int restHours = (4 - (curWeek + 1)) * 24 + 24 - serverTime.Hour;

                MsgProp msg = MsgManager.GetMsgProp("10235");
                string hourTip = string.Format(LocalLang.HOURS_CAN_TICKET_BEAUTY, restHours);
                if (msg != null)
                {
                    hourTip = msg.Content + hourTip;
                }
                TipDlg.i.AlertMsg(hourTip);
            }
            else
            {
                ParkMgr.i.VoteButy(user, transform.parent);
                TaskManager.TaskExecute(40, 1);
            }
        }
        else if (tf == visit)
        {
            // The action is chosen by the label text set in HasInfoAct or NoInfoAct. BTNGOHOME is
            // set for the player's own user and BTNVISIT for other users. In the Salable state the
            // label is BTNRUZHU, which falls to the last branch.
            if (textVisit.text == LocalLang.UITxtConst.BTNGOHOME)
            {
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = homeTt;
                House.optType = 2;
                DogMgr.outOptType = 2;
                House.i.Enter();
            }
            else if (textVisit.text == LocalLang.UITxtConst.BTNVISIT)
            {
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = visitTt;
                ParkMgr.i.VisitUser(user.sId);
				// Task 47 only counts visits made from the Buty locale.
				if (Global.i.loc == Locale.Buty) {
					TaskManager.TaskExecute (47, 1);
				}
            }
            else//住宅
            {
                User u = user;
                // The confirm dialog for message 10168 receives the price, a currency word chosen
                // by isCash, and the room number sNum.
                string ss = u.isCash ? LocalLang.CommConst.STR_BONE : LocalLang.CommConst.STR_MONEY;
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = liveTt;
                MsgConfirmUI.i.Alert(true, ParkMgr.i.ReqLive, u, null, null, "10168", new string[] { u.price, ss, u.sNum });
            }
        }
        else if (tf == tfPaint)
        {
            tfPaint.GetComponent<Renderer>().sharedMaterial.mainTexture = paintTt;
            CatShopUI.OpenUI(4);
            Friend.Unact();
        }
        else if (tf == bgT)
        {
            // Tapping the top background closes the panel.
            Unact();
        }
    }

    public void Toggle(Transform room, bool isUnact)
    {
        // The panel opens when nothing is shown or the shown user is in a different room. The room
        // is identified by bNum when it is positive, otherwise by sNum. Example: with bNum 12, a
        // room named "12" counts as the same room, so the call closes the panel only when isUnact
        // is true.
        if (nb == null
            || (nb.bNum > 0 && nb.bNum.ToString() != room.name)
            || (nb.bNum <= 0 && nb.sNum != room.name))
        {
            ActRoom(room);
        }
        else if (isUnact)
        {
            Unact();
        }
    }

    private void ActRoom(Transform room)
    {
        // A room named "0" is ignored.
        if (room.name == "0")
        {
            return;
        }
        // The transform is reset before reparenting, and the local X is then shifted by -20 in the
        // Park locale or by 25 in Buty.
        transform.localScale = initScale;
        transform.position = initPosi;
        transform.parent = room;
        switch (Park.loc)
        {
            case Locale.Park:
                Tool.CompLocalX(this, -20);
                break;
            case Locale.Buty:
                Tool.CompLocalX(this, 25);
                break;
        }
        // ReAct runs Unact, which clears nb. The lookup must therefore come after it.
        ReAct();
        switch (Park.loc)
        {
            case Locale.Park:
                nb = ParkMgr.i.GetNbByNum(room.name);
                break;
            case Locale.Buty:
                nb = ParkMgr.i.GetPyByNum(room.name);
                break;
        }
        ActInfo();
    }


    public void ActDog(ParkDog _dog)
    {
        Vector3 posi = _dog.posi;
        // The panel is placed at an offset of (15, 20, 0) from the dog.
        posi += new Vector3(15, 20, 0);
        transform.position = posi;
        _dog.isHeadAct = false;
        ReAct();
        // The dog is assigned after ReAct, because Unact would otherwise release it straight away.
        dog = _dog;
        ActInfo();
    }

    private void ReAct()
    {
        Unact();
        // Only the two backgrounds are shown here. ActInfo enables the rest depending on the
        // user's state.
        Tool.ActComp(true, bgT, bgB);
    }

    private void ActInfo()
    {
        User u = user;
        if (u == null)
        {
            return;
        }

        if (u.state == UserState.Live)   //已经迁入
        {
            HasInfoAct();
        }
        else
        {
            NoInfoAct();
        }
    }

    private void NoInfoAct()
    {
        // In the Close state the visit button and its label are hidden. In the Salable state a
        // move-in button is shown with its label text set but the label hidden. MouseUp still
        // routes on that text. Other states only get the background and description.
        switch (user.state)
        {
            case UserState.Close:
                des.text = LocalLang.NbInfo.close;
                Tool.ActComp(false, visit, textVisit);
                break;
            case UserState.Salable:
                des.text = LocalLang.NbInfo.salable;
                visit.GetComponent<Renderer>().sharedMaterial.mainTexture = liveTt;
                textVisit.text = LocalLang.UITxtConst.BTNRUZHU;
                Tool.ActComp(true, visit);
                Tool.ActComp(false, textVisit);
                break;
        }
        bgT.GetComponent<Renderer>().sharedMaterial.mainTexture = xBgTt;
        Tool.ActComp(true, des);
    }

    private void HasInfoAct()
    {
        User u = user;
        if (u.uIsBoy)
        {
            uPic.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.boyIcon;
            sex.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.boySex;
        }
        else
        {
            uPic.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.girlIcon;
            sex.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.girlSex;
        }
        if (u.nId == Constants.NPC_NID)
        {
            // An NPC's icon replaces the sex-based avatar chosen just above.
            uPic.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.npcIcon;
        }
        // The player's own user is recognised as either me or bMe. For them the visit button
        // becomes a go-home button.
        if (u == ParkMgr.i.me || u == ParkMgr.i.bMe)
        {
            bgT.GetComponent<Renderer>().sharedMaterial.mainTexture = iBgTt;
            visit.GetComponent<Renderer>().sharedMaterial.mainTexture = homeTt;
            textVisit.text = LocalLang.UITxtConst.BTNGOHOME;
        }
        else
        {
            bgT.GetComponent<Renderer>().sharedMaterial.mainTexture = oBgTt;
            visit.GetComponent<Renderer>().sharedMaterial.mainTexture = visitTt;
            textVisit.text = LocalLang.UITxtConst.BTNVISIT;
        }
        //load user head and dType info
        int dogType = u.dType >= 17 ? 1 : u.dType;
        dPic.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.dogPics(dogType);
        vipBg.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.vipLvs(u.vipLv);
        nick.text = u.uNick;
        lv.text = u.lv.ToString();
        popu.text = u.popu.ToString();
        inter.text = u.inter.ToString();

        // 是否月卡用户
        if (u.IsMonthVIP)
        {
            Tool.SetObjActive(tfYKIcon.gameObject, true);
        }

        //家族
        txtFamily.text = u.familyName;
        //人气
        txtPopularity.text = LocalLang.PhbConst.PHB_RENQI;        
        Tool.ActComp(true, uPic, dPic, sex, lv, popu, inter, nick, visit, txtFamily, txtPopularity);
        Tool.ActComp(false, textVisit);
        // The avatar loads through a callback. GetImgBack checks the id because the panel may show
        // someone else by the time it arrives.
        GameUtils.GetImg(u.sId, GetImgBack, null);

        switch (Park.loc)
        {
            case Locale.Park:
                UpdFrd();
                break;
            case Locale.Buty:
                if (dog != null)
                {
                    // A dog's panel in Buty takes the Park path, so it updates friend state
                    // instead of showing the vote button.
                    goto case Locale.Park;
                }
                Tool.ActComp(true, vote);
                Tool.ActComp(false, textVote);
                break;
        }
        //VIP
        if (u.vipLv > 0)
        {
            // The VIP background is enabled only for a VIP level above 0.
            Tool.ActComp(true, vipBg);
        }
    }


    private void GetImgBack(string id, Texture tt, object param)
    {
        if (tt == null)
        {
            Debug.LogWarning("[NbInfo.GetImgBack] Callback texture is null. id: " + id);
            return;
        }

        User u = user;
        // The result is dropped if the panel has closed or now shows a different user.
        if (uPic == null || u == null || u.sId != id) return;

        uPic.GetComponent<Renderer>().sharedMaterial.mainTexture = tt;
    }

    private void UpdFrd()
    {
        User u = user;
        // The paint button shows only for the player's own user in the Live state.
        Tool.ActComp(u != null && u.state == UserState.Live && u == ParkMgr.i.me, tfPaint);
        if (u == null || u.state != UserState.Live || u == ParkMgr.i.me)
        {
            return;
        }
        bool bFrd = ParkMgr.i.HasFrdByYxId(u.sId);
        // For other users in the Live state, the add-friend button shows only when they are not
        // already a friend.
        Tool.ActComp(!bFrd, beFrd);
        Tool.ActComp(false, textAddFriend);
    }

}
