/*
 * Shows an information panel for one park resident, either pinned to a house through Toggle and
 * ActRoom or floating beside a walking dog through ActDog, and the last instance to wake is
 * reachable through the static i. The User it shows comes from the attached dog when there is one,
 * otherwise from nb. ActInfo fills the textures and labels from that user, and Unact clears both
 * sources, hands any dog back to its walk and hides the panel. Pressing a button swaps in its
 * pressed texture, and releasing it restores the texture and asks BeautyParkMgr to befriend, vote
 * or visit. Start records the home position and scale that ActRoom reuses, and sets the render
 * queues and fonts.
 */
using System;
using UnityEngine;

public class BeautyParkNbInfo : MouseGo
{
    /// <summary>
    /// Static so the render queue is computed only once, however many times Start runs; a second
    /// computation would read bgT's already raised queue and push every layer two places higher.
    /// </summary>
    private static int baseQ = -1;
    public static BeautyParkNbInfo i;

    /// <summary>
    /// Nothing in this class reads or writes it.
    /// </summary>
    [HideInInspector] public bool isCanVote = true;

    public Transform beFrd,
        vote,
        visit,
        tfPaint,
        sex,
        vipBg,
        uPic,
        dPic,
        bgT,
        bgB;

    public TextMesh textAddFriend,
        textVote,
        textVisit,
        nick,
        lv,
        popu,
        inter,
        des,
        txtFamily,
        txtPopularity;

    public Texture2D beFrdTt,
        beFrdOnTt,
        voteTt,
        voteOnTt,
        visitTt,
        visitOnTt,
        liveTt,
        liveOnTt,
        iBgTt,
        xBgTt,
        oBgTt,
        homeTt,
        homeOnTt,
        paintTt,
        paintOnTt;

    public Transform tfYKIcon;

    public Vector3 initPosi,
        initScale;

    /// <summary>
    /// House record of the resident being shown; the visit and vote handlers use it, and HasInfoAct
    /// uses it to tell the player's own house from others.
    /// </summary>
    public BeautyHouseData btyData = null;

    public User nb = null;
    public ParkDog dog = null;

    /// <summary>
    /// A dog's user takes priority over nb; both are null while the panel is hidden.
    /// </summary>
    private User user
    {
        get { return dog != null ? dog.u : nb; }
    }

    public void Awake() 
    {
        i = this; 
    }

    public void Start()
    {
        // If the background queue was originally 3000, baseQ becomes 3002: bgT draws at 3001, uPic
        // at 3000 and the other parts at 3002, so the portrait is drawn first, then the frame,
        // then everything on top of it.
        if (baseQ < 0)
            baseQ = bgT.GetComponent<Renderer>().sharedMaterial.renderQueue + 2;

        bgT.GetComponent<Renderer>().sharedMaterial.renderQueue = baseQ - 1;

        // The vote, visit and friend labels use the shared button material and font from Global.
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

        // These labels set the queue on material rather than sharedMaterial.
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

        // ActRoom restores this position and scale each time the panel moves to a house, so this
        // must be captured before the panel is moved anywhere.
        initPosi = transform.position;
        initScale = transform.localScale;
        Tool.SetObjActive(tfYKIcon.gameObject, false);

        // The panel starts hidden.
        _Unact();
    }

    /// <summary>
    /// Returns the background's current render queue, or 0 when bgT is not assigned.
    /// </summary>
    public int GetBaseRenderQ
    {
        get
        {
            if (bgT != null)
                return bgT.GetComponent<Renderer>().sharedMaterial.renderQueue;

            return 0;
        }
    }

    private void _Unact()
    {
        // Hides the panel's components while leaving the GameObject itself active.
        Tool.ActComp(false, this);
        // Need enabled <object> to response mouse event
        gameObject.active = true;
    }

    public void Unact()
    {
        // Returns at once when nothing is shown, so an empty panel is not reset again and no dog
        // is released twice.
        if (user == null)
            return;

        nb = null;
        if (dog != null)
        {
            // Undoes ActDog: the dog walks on and its head is turned back on before the link is
            // dropped.
            dog.Go();
            dog.isHeadAct = true;
            dog = null;
        }
        _Unact();
    }

    /// <summary>
    /// Shows the pressed look only; the action runs on release in MouseUp, except the VIP badge,
    /// which opens its description on press.
    /// </summary>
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

            // The visit button shows one of three faces, and the pressed face is chosen from the
            // current one: home becomes homeOn, visit becomes visitOn, and anything else, such as
            // the move-in face set by NoInfoAct, becomes liveOn.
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
            MoneyAction.ShowVIPDes(user.vipLv);
        }
    }

    public override void MouseUp(Transform tf, Vector3 posi)
    {
        if (tf == beFrd)
        {
            beFrd.GetComponent<Renderer>().sharedMaterial.mainTexture = beFrdTt;
            BeautyParkMgr.i.BeFrd(user.sId);
        }
        else if (tf == vote)
        {
            vote.GetComponent<Renderer>().sharedMaterial.mainTexture = voteTt;

            // When GameUtils.IsByRcd is set, voting is refused and the player is told how many
            // hours remain. With d as DayOfWeek (Sunday = 0), rt = (3 - d) * 24 + 24 - hour; on
            // Monday at 10:00 that gives 2 * 24 + 24 - 10 = 62, the hours until Thursday 00:00
            // server time.
            if (GameUtils.IsByRcd)
            {
                DateTime n = BaseData.nowServerDateTime;
                int d = (int)n.DayOfWeek;
                int rt = ((4 - (d + 1)) * 24) + 24 - n.Hour;

                MsgProp mp = MsgManager.GetMsgProp("10235");
                string content = string.Format(LocalLang.HOURS_CAN_TICKET_BEAUTY, rt);
                if (mp != null)
                    content = mp.Content + content;

                TipDlg.i.AlertMsg(content);
            }
            else
            {
                MsgProp mp = MsgManager.GetMsgProp("10213");
                // Builds a format string from message 10213 by replacing the first bracketed part
                // with {0}: "A【x】B" becomes "A{0}B". The gap is then filled with "1" and the name
                // of item 20c01002, and ConfirmVote runs only if the player presses OK.
                string[] t1 = mp.Content.Split('【');
                string[] t2 = mp.Content.Split('】');
                string s = t1[0] + "{0}" + (t2.Length > 1 ? t2[1] : string.Empty);
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(s, 1.ToString() + ItemMgr.i["20c01002"].name), LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, ConfirmVote, null, null, null);
            }
        }
        else if (tf == visit)
        {
            // Records which house the visit started from before leaving the park.
            if (btyData != null)
            {
                BeautyPark.fixHouseIdx = BeautyParkMgr.i.GetHouseIdx(btyData);
                BeautyPark.isVisitFromBeautyPark = true;
            }

            // The action follows the label that HasInfoAct set: the player's own house goes home,
            // any other house visits its owner. The move-in label matches neither, so releasing it
            // does nothing beyond this point.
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
                BeautyParkMgr.i.VisitUser(user.sId);
            }
        }
        else if (tf == tfPaint)
        {

        }
        else if (tf == bgT)
        {
            Unact();
        }
    }

    /// <summary>
    /// Passes the panel's parent, the house it is pinned to, along with the house record.
    /// </summary>
    private void ConfirmVote(object o)
    {
        BeautyParkMgr.i.VoteButy(btyData, transform.parent);
    }
    
    /// <summary>
    /// Shows the panel for room unless it already shows that room's resident, matched by bNum when
    /// positive and otherwise by sNum. For example, with nb.bNum 12 a room named "12" counts as the
    /// same, so the panel is hidden when isUnact is true and left alone otherwise.
    /// </summary>
    public void Toggle(Transform room, bool isUnact)
    {
        if (nb == null ||
            (nb.bNum > 0 && nb.bNum.ToString() != room.name) ||
            (nb.bNum <= 0 && nb.sNum != room.name))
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
        // A room named "0" never gets a panel.
        if (room.name == "0")
            return;

        transform.localScale = initScale;
        transform.position = initPosi;
        // Resets to the stored home transform before parenting, so repeated moves do not build up
        // offsets; the x offset then depends on which park scene is loaded.
        transform.parent = room;
        switch (BeautyPark.loc)
        {
            case Locale.BeautyPark: Tool.CompLocalX(this, -20f); break;
            case Locale.Buty: Tool.CompLocalX(this, 25f); break;
        }
        // Clears the previous resident, releasing any dog, before the new data is looked up.
        ReAct();

        // Room names are house indexes. If no record exists, nb stays null after the reset, and
        // only the backgrounds show.
        BeautyHouseData bhd = BeautyParkMgr.i.GetBeautyHouseDataByHouseIdx(CommonUtils.ParseInt(room.name));
        if (bhd != null)
        {
            btyData = bhd;
            nb = bhd.data;
        }

        ActInfo();
    }

    public void ActDog(ParkDog _dog)
    {
        Vector3 posi = _dog.posi;
        // Puts the panel 15 units right of and 20 units above the dog.
        posi += new Vector3(15f, 20f, 0f);
        transform.position = posi;
        _dog.isHeadAct = false;

        // Must run before dog is reassigned, because the Unact inside ReAct releases the dog that
        // was shown before.
        ReAct();
        dog = _dog;
        // May return null, in which case the panel treats the dog's owner as someone else's house.
        btyData = BeautyParkMgr.i.GetBeautyHouseDataByUserId(_dog.uId);
        ActInfo();
    }

    private void ReAct()
    {
        Unact();
        // Only the two background pieces are turned on here; ActInfo enables the rest.
        Tool.ActComp(true, bgT, bgB);
    }

    private void ActInfo()
    {
        User u = user;
        if (u == null) 
            return;

        HasInfoAct();
    }

    #region NO Info
    /// <summary>
    /// Fills the panel for a house without resident details: a closed house hides the visit button,
    /// and a house for sale shows a move-in face without a label.
    /// </summary>
    private void NoInfoAct()
    {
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
    #endregion

    #region HAS Info
    /// <summary>
    /// Fills every visible field from the current user. The own-house test compares the house
    /// record's owner, not the shown user, with the player's id.
    /// </summary>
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

        // An NPC always gets the NPC portrait, which replaces the gender-based one.
        if (u.nId == Constants.NPC_NID)
            uPic.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.npcIcon;

        if (btyData != null && btyData.data.sId == DataFactory.MyUserId)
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

        // Dog types 17 and above fall back to picture 1; for example, type 20 shows picture 1.
        int d = u.dType >= 17 ? 1 : u.dType;
        dPic.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.dogPics(d);
        vipBg.GetComponent<Renderer>().sharedMaterial.mainTexture = ResRef.i.vipLvs(u.vipLv);

        nick.text = u.uNick;
        lv.text = u.lv.ToString();
        popu.text = u.popu.ToString();
        inter.text = u.inter.ToString();

        // The month-VIP icon is only turned on here; Start turns it off.
        if (u.IsMonthVIP)
            Tool.SetObjActive(tfYKIcon.gameObject, true);

        txtFamily.text = u.familyName;
        txtPopularity.text = LocalLang.PhbConst.PHB_RENQI;

        Tool.ActComp(true, uPic, dPic, sex, lv, popu, inter, nick, visit, txtFamily, txtPopularity);
        Tool.ActComp(false, textVisit);
        // The avatar loads asynchronously; GetImgBack swaps it in later, and the gender or NPC
        // icon set above stays until then.
        GameUtils.GetImg(u.sId, GetImgBack, null);

        // The friend button stays hidden and the vote button is always shown.
        Tool.ActComp(false, beFrd);
        Tool.ActComp(false, textAddFriend);
        Tool.ActComp(true, vote);

        // The VIP badge appears only for VIP level 1 and up.
        if (u.vipLv > 0)
            Tool.ActComp(true, vipBg);
    }


    private void GetImgBack(string id, Texture tt, object param)
    {
        if (tt == null)
        {
            Debug.LogWarning("[NbInfo.GetImgBack] Callback texture is null. id: " + id);
            return;
        }

        User u = user;
        // Drops a reply that arrives after the panel has been hidden or switched to another user,
        // so a late download cannot overwrite the current portrait.
        if (uPic == null || u == null || u.sId != id)
            return;

        uPic.GetComponent<Renderer>().sharedMaterial.mainTexture = tt;
    }
    #endregion

    #region public acts like friends
    private void UpdFrd()
    {
        // The paint button shows only for the player's own, occupied house; for any other occupied
        // house the friend button and its label are hidden.
        User u = user;

        Tool.ActComp(
            u != null && u.state == UserState.Live && u == BeautyParkMgr.i.me, 
            tfPaint);

        if (u == null || u.state != UserState.Live || u == BeautyParkMgr.i.me)
            return;

        Tool.ActComp(false, beFrd);
        Tool.ActComp(false, textAddFriend);
    }

    public static void iUpdFrd()
    {
        // Does nothing while the panel is following no dog outside the BeautyPark scene.
        if (i == null || (i.dog == null && BeautyPark.loc != Locale.BeautyPark))
            return;
        i.UpdFrd();
    }

    public static void iUpdInfo()
    {
        if (i == null)
            return;
        i.ActInfo();
    }

    public static void iUnact()
    {
        if (i == null)
            return;
        i.Unact();
    }
    #endregion


}
