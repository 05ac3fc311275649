/*
 * Runs a scrolling leaderboard window in three modes, held in the static m_nCurType: the tabbed
 * ranking boards, a beauty board, and a beauty board inside the player park. The static Open
 * methods either call LoadLevel(PHB_UI), after which Awake registers the new instance as i and
 * Start builds the frame and sets IsAct, or reactivate the existing instance. Setting IsAct to
 * true runs SetVisible, which calls ShowNews to read the list from CPhbDataMgr or BeautyParkMgr,
 * size the scroll range and fill the rows. A fixed set of showCnt row objects is recycled while
 * scrolling: mouse and page-button input add to dragVal and currDragVal, and Update animates
 * dragVal away with Mathf.SmoothDamp, moving rows that leave the screen to the other end and
 * refilling them from showMsgIdx. The row after the last entry can become a tap area that asks the
 * data manager for the next page of ten.
 */
using UnityEngine;
using System;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;

/// <summary>
/// 排行榜界面（用户等级、财富、魅力、爱心等）
/// </summary>
public class CPhbUI : BaseUI
{
    /// <summary>
    /// Column centres of the four list columns (order, number or apply ID, name, value) as x
    /// offsets added to initX; with initX = 120 the order column is centred at 255 and the value
    /// column at 750.
    /// </summary>
    public static float[] titleCenterX = new float[] { 135, 320, 485, 630 };

    // 当前排行榜类型
    private const int curTypePHB = 100;
    private const int curTypeBTY = 101;
    private const int curTypeBTYPark = 102;
    /// <summary>
    /// Mode of the window: curTypePHB (100) for the tabbed ranking boards, curTypeBTY (101) for the
    /// beauty board and curTypeBTYPark (102) for the park beauty board. The Open methods set it
    /// before loading or reactivating, and Start, drawing, scrolling and input all branch on it;
    /// being static, it applies to whichever instance exists.
    /// </summary>
    public static int m_nCurType = 0;

    /// <summary>
    /// Width forced onto the top and bottom frame pieces in Start; the frame is centred in a
    /// 960-wide layout, so initX = (960 - 720) / 2 = 120.
    /// </summary>
    private static float manualWidth = 720f;

    /// <summary>
    /// Distance one Prev or Next press scrolls, set in Start to six rows (6 * 78 = 468).
    /// </summary>
    private float pageV;

	/// <summary>
	/// The single live instance; Awake sets it, Close clears it, and every static entry point
	/// checks it to choose between loading and reactivating.
	/// </summary>
	public static CPhbUI i = null;

    private new void Init()
    {
    }

    /// <summary>
    /// Setting it shows or hides the window through SetVisible with the current board type; showing
    /// reloads the list and refills the rows each time, even when already visible.
    /// </summary>
    public bool IsAct
    {
        get { return isAct; }
        set
        {
            isAct = value;
            SetVisible(isAct, nCurDataType);
        }
    }

    /// <summary>
    /// Hides the window without destroying it; does nothing when no instance exists.
    /// </summary>
    public static void Unact()
    {
        if (i == null) { return; }

        i.IsAct = false;
    }

    /// <summary>
    /// True only when an instance exists and is shown.
    /// </summary>
    public static bool IsOpen
    {
        get
        {
            return i != null && i.IsAct;
        }
    }

    /// <summary>
    /// Opens the tabbed ranking board for board type nType (0 to 6). Without an instance, the
    /// params are stored in BaseUI.pVals under PHB_UI and LoadLevel is called; an entry already
    /// present there is taken as a load in progress, so a second call before the instance appears
    /// sets only the mode and its board type is not stored. With an instance, type and page are set
    /// before IsAct because showing reads nCurDataType, and the stored params are removed.
    /// </summary>
    public static void Open(int nType,int nPage,params object[] param)
    {
        Debug.Log ("open enter");
        m_nCurType = curTypePHB;

        if (i == null)
        {
            if (!BaseUI.pVals.ContainsKey(PHB_UI))
            {
                BaseUI.pVals[PHB_UI] = param;
                LoadLevel(PHB_UI);
            	// Set after LoadLevel; Start reads nCurDataType when it builds the tabs and
            	// headings.
            	nCurDataType = nType;
            	nCurDataPage = nPage;
            }
        }
        else
        {
            nCurDataType = nType;
            nCurDataPage = nPage;

            i.IsAct = true;
            i.Init();

            if (BaseUI.pVals.ContainsKey(PHB_UI))
            {
                BaseUI.pVals.Remove(PHB_UI);
            }
        }
		
    }

    //  美女排行入口
   public static void OpenBeautyPHB(int nPage, params object[] param)
    {
        // Opens the beauty board. Unlike Open, it stores the params and calls LoadLevel without
        // checking for a pending load, and it first closes an instance built for the tabbed
        // boards, because such an instance lacks the own-entry texts and the beauty rows this mode
        // draws into.
        m_nCurType = curTypeBTY;

        CloseIfNotBeautyBoard();

       if (i == null)
        {
            BaseUI.pVals[PHB_UI] = param;
           LoadLevel(PHB_UI);
           nCurDataPage = nPage;
        }
        else
        {
            nCurDataPage = nPage;

            i.IsAct = true;
            i.Init();
        }
    }

    // 玩家广场中的美女排行
    public static void OpenBeautyParkPHB(int nPage, params object[] param)
    {
        // Same flow as OpenBeautyPHB for the park beauty board; an existing beauty-board instance
        // is reused with only the mode changed, so its rows are refilled from the park list.
        m_nCurType = curTypeBTYPark;

        CloseIfNotBeautyBoard();

        if (i == null)
        {
            BaseUI.pVals[PHB_UI] = param;
            LoadLevel(PHB_UI);
            nCurDataPage = nPage;
        }
        else
        {
            nCurDataPage = nPage;

            i.IsAct = true;
            i.Init();
        }
    }

    /// <summary>
    /// An instance not built for a beauty board (it has no own-rank texts) is closed, so the
    /// beauty board loads anew.
    /// </summary>
    private static void CloseIfNotBeautyBoard()
    {
        // m_pMyOrderText is created in Start only in the two beauty modes, so a null value marks
        // an instance built for the tabbed boards.
        if (i != null && i.m_pMyOrderText == null)
        {
            Close();
        }
    }

    /// <summary>
    /// Destroys the instance through Tool.Destroy, removes its PHB_UI data and clears i, so the
    /// next Open goes through LoadLevel again.
    /// </summary>
    public static void Close()
    {
		if (i != null) {
			// 关闭ui
			Tool.Destroy (i);//删除UI资源
			i.RemoveData (PHB_UI);
			i = null;
		}
    }

    /// <summary>
    /// Parents the window under Global.i and registers it as the static instance i.
    /// </summary>
    public new void Awake()
    {
        transform.parent = Global.i.transform;

        i = this;
    }
    
    /// <summary>
    /// Backing value of IsAct.
    /// </summary>
    private bool isAct;
    /// <summary>
    /// True until the first InitItemDatas call creates the rows; later calls only reposition and
    /// refill them.
    /// </summary>
    private bool isFirst;

    public Texture2D ImgbgTop;
    public Texture2D ImgbgMid;
    public Texture2D ImgbgBottom;
    public Texture2D ImgbgCover;

    public Texture2D ImgTextbgMid;
    public Texture2D ImgTextbgMid2;
    public Texture2D ImgTextbgMid3;
    public Texture2D ImgCloseBg;

    private GUITexture GuiCloseBg;
    private GUITexture GuibgTop;
    private GUITexture GuibgMid;
    private GUITexture GuibgBtm;
    private GUITexture GuibgCover;

    private GUITexture m_pGUIMyPHB;

    public Texture2D ImgtbNormal;
    public Texture2D ImgtbSelect;
    public Texture2D ImgtbLevel;
    public Texture2D ImgtbCoins;
    public Texture2D ImgtbRenqi;
    public Texture2D ImgtbLove;
    public Texture2D imgtbFamily;
    public Texture2D ImgtbBeautyCup;
    public Texture2D ImgtbVIP;
    private GUITexture GuitbNormal;
    private GUITexture GuitbSelect;
    private GUITexture[] GuitbBtnNormalArr;
    private GUITexture[] GuitbBtnSelectArr;
    private GUITexture[] GuitbBtnIconArr;
    private List<GUITexture> GuitbBtnIconList;
    private GUITexture GuitbLevelIcon;
    private GUITexture GuitbCoinsIcon;
    private GUITexture GuitbRenqiIcon;
    private GUITexture GuitbLoveIcon;
    private GUITexture guitbFamilyIcon;
    private GUITexture GuitbBeautyCupIcon;
    private GUITexture GuitbVIPIcon;

    private GUIText ListHeadText1;
    private GUIText ListHeadText2;
    private GUIText ListHeadText3;
    private GUIText ListHeadText4;

    /// <summary>
    /// Own-entry texts exist only in the beauty modes; CloseIfNotBeautyBoard tests this one for
    /// null to detect a tabbed-board instance.
    /// </summary>
    private GUIText m_pMyOrderText;
    private GUIText m_pMyTicketText;
    private GUIText m_pMyNickText;
    private GUIText m_pMyApplyText;
    private GUIText ListHeadTitle;

    private GUIText txtMyPHB;
    private GUIText m_pMyTicket;

    public Texture2D ImgbtnCloseNormal;
    public Texture2D ImgbtnCloseDown;
    private GUITexture GuibtnClose;

    public Texture2D ImgbtnLastNormal;
    public Texture2D ImgbtnLastDown;
    private GUITexture GuibtnLast;

    public Texture2D ImgbtnNextNormal;
    public Texture2D ImgbtnNextDown;
    private GUITexture GuibtnNext;

    public Texture2D ImgbtnPrevNormal;
    public Texture2D ImgbtnPrevDown;
    private GUITexture GuibtnPrev;

    public Texture2D ImgbtnFirstNormal;
    public Texture2D ImgbtnFirstDown;
    private GUITexture GuibtnFirst;

    public Texture2D picSend;
    public Texture2D picSendDown;

    public Texture2D bgVisit;
    public Texture2D bgVisitDown;

    public Texture2D picSearch;
    public Texture2D picSearchDown;

    /// <summary>
    /// Parent of every scrolling element (row backgrounds, texts, buttons and the "get more" area);
    /// the mouse handlers treat any element under it as part of the draggable list.
    /// </summary>
    public Transform dragParent;
    private float preFreshTime;
    private float initX;

    #region 排行榜的条目

    /// <summary>
    /// Row pitch in layout units: rows sit itemHeight apart, and a recycled row is placed one
    /// itemHeight beyond the current end.
    /// </summary>
    protected float itemHeight = 78;
    protected float ITEM_BG_WIDTH = 629;
    /// <summary>
    /// Number of row objects kept and recycled, whatever the list length; an even count keeps the
    /// alternating backgrounds from getTextBg in step after rows are recycled.
    /// </summary>
    protected int showCnt = 20;

    protected float itemWidth;
    protected float menuInitX;
    protected float topBtmY;

    #endregion

    /// <summary>
    /// Last known pointer position per pressed list element, added on MouseDown, updated on every
    /// MouseMove and removed on MouseUp; drag deltas and the tap distance are measured against it.
    /// </summary>
    private KvList<GUIElement, Vector3> dragPosis;
    /// <summary>
    /// Scroll distance still to be animated; input adds to it and StartDrag removes the part moved
    /// each frame.
    /// </summary>
    private float dragVal;
    /// <summary>
    /// Total scroll offset the list is heading for, 0 at the top and maxDragVal at the bottom;
    /// ValidDragVal keeps it within range.
    /// </summary>
    private float currDragVal;
    /// <summary>
    /// SmoothDamp time: 0.1 s while following the pointer, 0.2 s for page turns and snap-backs.
    /// </summary>
    private float dragTime;
    private bool isDrag;
    /// <summary>
    /// Largest allowed currDragVal, derived from the entry count in ShowNews and FreshNews; 0 when
    /// every entry fits.
    /// </summary>
    private float maxDragVal;
    private float dragSpeed;

    /// <summary>
    /// Empty fallbacks used when the data manager has no list, so later Count reads do not meet
    /// null.
    /// </summary>
    private List<PhbItem> dftList = new List<PhbItem>();
    private List<PhbItem> newMsgList;

    private List<BeautyPHBItem> m_pdftList = new List<BeautyPHBItem>();
    private List<BeautyPHBItem> m_pnewMsgList;
    /// <summary>
    /// Index in the data list of the entry shown by the first row of itemList or m_pitemList; each
    /// recycled row moves it by one.
    /// </summary>
    public int showMsgIdx = 0;

    public List<CPhbItem> itemList;
    public List<CBeautyItem> m_pitemList;

    /// <summary>
    /// Tabbed board type 0 to 6, read by SetVisible, Start, GetMyPHB, GetMsgList and the page
    /// requests; type 4 is the family board.
    /// </summary>
    public static int nCurDataType = 0;
    public static int nCurDataPage = 0;

    /// <summary>
    /// The newest "get more" tap area; MouseUp compares the released element against it.
    /// </summary>
    private GUITexture clickTexture;

    private ResInfo bgBtmInfo;
    private ResInfo bgMidInfo;
    private ResInfo bgTopInfo;
    private ResInfo bgCoverInfo;

    private string txtBgBoxPath = "Scene/SettleUI/NewsRes/txt-bg-box";
    private ResInfo txtBgBoxInfo;

    private ResInfo logTitleInfo;
    private ResInfo giftTitleInfo;
    private ResInfo picBtnCityInfo;

    /// <summary>
    /// Shows or hides the window. Showing reloads the list with ShowNews first, then in the tabbed
    /// mode highlights the tab for the board type and sets the value and name headings; the beauty
    /// modes keep the headings made in Start. Hiding ends any scroll animation.
    /// </summary>
    private void SetVisible(bool visible, int type)
    {
        Tool.ActComp(visible, this);

        if (visible)
        {
            ShowNews();

			// 选择第几个tab
            if (m_nCurType == curTypePHB) // 正常的PHB体系
            {
                // Every highlight is switched off, then only the slot holding this type's icon is
                // lit; GetShowTabIdx turns the type into that slot because the icons are rotated
                // by weekday.
                Tool.ActComp(false, GuitbBtnSelectArr);
                Tool.ActComp(true, GuitbBtnSelectArr[GetShowTabIdx(type)]);

                // 显示列表的第1行
                string txt = string.Empty;
                switch (type)
                {
                    case 0:
                        txt = LocalLang.PhbConst.PHB_LEVEL;
                        break;
                    case 1:
                    // Types 1 and 4 share the coins heading; type 4 differs only in the two name
                    // headings below.
                    case 4:
                        txt = LocalLang.PhbConst.PHB_COINS;
                        break;
                    case 2:
                        txt = LocalLang.PhbConst.PHB_RENQI;
                        break;
                    case 3:
                        txt = LocalLang.PhbConst.PHB_LOVE;
                        break;
                    case 5:
                        txt = LocalLang.PhbConst.PHB_BEAUTY_CUP;
                        break;
                    case 6:
                        txt = LocalLang.VIP;
                        break;
                    default:
                        break;
                }
                ListHeadText4.text = txt;
                switch (type)
                {
                    case 4:
                        ListHeadText3.text = LocalLang.PHB_FAMILY_HEAD;
                        ListHeadText2.text = LocalLang.PHB_FAMILY_NAME;
                        break;
                    default:
                        ListHeadText3.text = LocalLang.PhbConst.PHB_USER;
                        ListHeadText2.text = LocalLang.PhbConst.PHB_NO;
                        break;
                }
            }

        }
        else
        {
            base.gameObject.active = true;

            // StopDrag removes the unfinished part of the animation from currDragVal.
            StopDrag();
        }
    }

    /// <summary>
    /// 回到信息列表顶部
    /// </summary>
    private void GotoTop()
    {
        // Resets the scroll state to the top; InitItemDatas resets the row positions itself.
        showMsgIdx = 0;
        isDrag = false;
        dragSpeed = 0;
        dragVal = 0;
        currDragVal = 0;
    }

    /// <summary>
    /// Runs one animation step each frame while a scroll is pending.
    /// </summary>
    public void Update()
    {
        if (isDrag)
        {
            StartDrag();
        }
    }

    /// <summary>
    /// Ends the animation where the rows are: the distance not yet moved is taken back out of
    /// currDragVal, so it equals the offset really shown. Example: currDragVal 300 with dragVal 40
    /// left becomes 260.
    /// </summary>
    private void StopDrag()
    {
        isDrag = false;
        dragSpeed = 0;
        currDragVal -= dragVal;
        dragVal = 0;
    }

    /// <summary>
    /// Moves all rows by one SmoothDamp step toward the pending dragVal and recycles rows that
    /// leave the screen. Rows stay in top-to-bottom order in the list; the two mode branches match
    /// apart from the row and list types.
    /// </summary>
    private void StartDrag()
    {
        // Less than one unit left counts as done; StopDrag then clears isDrag, so Update stops
        // calling this.
        if (Mathf.Abs(dragVal) < 1)
        {
            StopDrag();
            return;
        }
        
        if (m_nCurType == curTypePHB)
        {
            // SmoothDamp from 0 toward dragVal returns this frame's step, with dragSpeed carrying
            // the velocity between frames; a positive step moves rows up.
            float aniVal = Mathf.SmoothDamp(0, dragVal, ref dragSpeed, dragTime);
            int cnt = itemList.Count;
            // Scrolling up walks from the first row. A row whose top is above 768 (128 beyond the
            // 640-high layout) moves below the last row, goes to the end of the list and shows the
            // entry showCnt past the old first one. i is not advanced after a move because the
            // next row has shifted into that index, and the moved row is reached again at the end
            // and dragged with the rest.
            if (aniVal > 0)
            {
                int i = 0;
                while (i < cnt)
                {
                    CPhbItem phb = itemList[i];
                    if (phb.topY > 768)
                    {
                        phb.SetPosY(itemList[cnt - 1].topY - itemHeight);
                        itemList.Remove(phb);

                        itemList.Add(phb);
                        // Example: with showMsgIdx 0 and 20 rows, the recycled row shows entry 20
                        // and showMsgIdx becomes 1.
                        SetItemMsg(showMsgIdx + showCnt, phb);
                        ++showMsgIdx;
                    }
                    else
                    {
                        phb.DragY(aniVal);
                        ++i;
                    }
                }
            }
            else
            {
                // Scrolling down mirrors this from the last row: a row whose top is below -128
                // takes the entry before the current first one, is placed one itemHeight above the
                // first row and inserted at the front; i stays put because the rows before it
                // shift one index up.
                int i = cnt - 1;
                while (i >= 0)
                {
                    CPhbItem phb = itemList[i];
                    if (phb.topY < -128)
                    {
                        // Example: with showMsgIdx 5 the row takes entry 4 and becomes the first
                        // row; a negative index leaves the row blank through SetItemMsg.
                        --showMsgIdx;
                        SetItemMsg(showMsgIdx, phb);

                        phb.SetPosY(itemList[0].topY + itemHeight);
                        itemList.Remove(phb);

                        itemList.Insert(0, phb);
                    }
                    else
                    {
                        phb.DragY(aniVal);
                        --i;
                    }
                }
            }
            // The step already moved is taken off the remainder, so each frame's SmoothDamp aims
            // at what is left.
            dragVal -= aniVal;
        }
        else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
        {
            
            // Same recycling as above for the beauty rows.
            float aniVal = Mathf.SmoothDamp(0, dragVal, ref dragSpeed, dragTime);
            int cnt = m_pitemList.Count;
            if (aniVal > 0)
            {
                int i = 0;
                while (i < cnt)
                {
                    CBeautyItem phb = m_pitemList[i];
                    if (phb.topY > 768)
                    {
                        phb.SetPosY(m_pitemList[cnt - 1].topY - itemHeight);
                        m_pitemList.Remove(phb);

                        m_pitemList.Add(phb);
                        SetItemMsg(showMsgIdx + showCnt, phb);
                        ++showMsgIdx;
                    }
                    else
                    {
                        phb.DragY(aniVal);
                        ++i;
                    }
                }
            }
            else
            {
                int i = cnt - 1;
                while (i >= 0)
                {
                    CBeautyItem phb = m_pitemList[i];
                    if (phb.topY < -128)
                    {
                        --showMsgIdx;
                        SetItemMsg(showMsgIdx, phb);

						phb.SetPosY(m_pitemList[0].topY + itemHeight);
						m_pitemList.Remove(phb);
						
						m_pitemList.Insert(0, phb);
                    }
                    else
                    {
                        phb.DragY(aniVal);
                        --i;
                    }
                }
            }
            dragVal -= aniVal;
        }
    }

    /// <summary>
    /// Fills a tabbed-board row with the entry at msgIdx from newMsgList and records the index on
    /// the row. An index inside the list shows an entry, the index just past the end can turn the
    /// row into a "get more" row, and any other index, including negative ones reached while
    /// scrolling, leaves the row blank. Without a list it returns without touching the row.
    /// </summary>
    private void SetItemMsg(int msgIdx, CPhbItem item)
    {
        if (newMsgList == null)
        {
            return;
        }

        int cnt = newMsgList.Count;
        if (msgIdx < cnt && msgIdx >= 0)
        {
            PhbItem phbMsg = newMsgList[msgIdx];
            item.SetMsg(phbMsg);
        }
        else if (cnt != 0 && msgIdx == cnt && msgIdx < curTypePHB)
        {
            // The "get more" row appears only when the list is non-empty, msgIdx equals its length
            // and that length is below 100, the value of curTypePHB. It gets a new text and a
            // 600-wide tap area one row high under dragParent, and clickTexture now points at that
            // area.
            Debug.Log("[NewsUI.SetItemMsg] show click get more msg... ");
            item.SetMsg(null);

            // 文字说明按钮
            GUIText tmpTxt = GameUtils.GetGUITextOrgMat(dragParent, "msgNext");
            // The park board gets an empty text, and MouseUp requests no further page for it.
            if (m_nCurType == curTypeBTYPark)
            {
                tmpTxt.text = string.Empty;
            }
            else
            {
                tmpTxt.text = LocalLang.CommConst.STR_CLICK_GET_MORE;
            }
            item.msgNext = tmpTxt;

            // 点击条目
            clickTexture = Tool.BldGuiTt(initX, 0, 600,
                                        itemHeight, dragParent);
            item.ClickTexture = clickTexture;

            item.SetMsgNext(initX);

            Tool.ActComp(true, clickTexture);
        }
        else
        {
            item.SetMsg(null);
        }

        // Recorded in every case except the missing-list return above.
        item.msgIdx = msgIdx;
    }

    /// <summary>
    /// Beauty-row counterpart of the method above, reading m_pnewMsgList.
    /// </summary>
    private void SetItemMsg(int msgIdx, CBeautyItem item)
    {
        if (m_pnewMsgList == null)
        {
            return;
        }

        int cnt = m_pnewMsgList.Count;
        if (msgIdx < cnt && msgIdx >= 0)
        {
            BeautyPHBItem phbMsg = m_pnewMsgList[msgIdx];
            item.SetMsg(phbMsg);
        }
        else if (cnt != 0 && msgIdx == cnt && msgIdx < curTypePHB)
        {
            Debug.Log("[NewsUI.SetItemMsg] show click get more msg... ");
            item.SetMsg(null);

            // 文字说明按钮
            GUIText tmpTxt = GameUtils.GetGUITextOrgMat(dragParent, "msgNext");
            if (m_nCurType == curTypeBTYPark)
            {
                tmpTxt.text = string.Empty;
            }
            else
            {
                tmpTxt.text = LocalLang.CommConst.STR_CLICK_GET_MORE;
            }
            item.msgNext = tmpTxt;

            // 点击条目
            clickTexture = Tool.BldGuiTt(initX, 0, 600,
                                        itemHeight, dragParent);
            item.ClickTexture = clickTexture;

            item.SetMsgNext(initX);

            Tool.ActComp(true, clickTexture);
        }
        else
        {
            item.SetMsg(null);
        }

        item.msgIdx = msgIdx;
    }

    /// <summary>
    /// 新建消息条目
    /// </summary>
    private void CreateNewsItems()
    {
        // Creates showCnt rows for the current mode and fills row i with entry i; with a short
        // list the rows past its end stay blank, apart from a single "get more" row.
        for (int i = 0; i < showCnt; ++i)
        {
            if (m_nCurType == curTypePHB)
            {
                CPhbItem phb = CreateItem();
                SetItemMsg(i, phb);
            }
            else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
            {
                CBeautyItem phb = CreateBeautyItem();
                SetItemMsg(i, phb);
            }
        }
    }

	
    /// <summary>
    /// Loads the list for the current mode, restarts at entry 0, sets the scroll range and lays out
    /// the rows, then updates the own-rank line. The park board replaces the beauty list with the
    /// park list, which can be null and then falls back to the empty list.
    /// </summary>
    private void ShowNews()
    {
        if (m_nCurType == curTypePHB)
		{
	        newMsgList = GetMsgList();
	        if (newMsgList == null)
	        {
	            newMsgList = dftList;
	        }
	        int cnt = newMsgList.Count;

	        showMsgIdx = 0;

	        // Height of the visible list area: the 640-high layout less the top and bottom frame
	        // pieces and a further 150.
	        float fillHeight = 640 - bgTopInfo.v - bgBtmInfo.v - 150;

	        // One row more than the entries, for the "get more" row. Example: 10 entries and a
	        // fillHeight of 400 give 11 * 78 - 400 = 458; 3 entries give a negative value, clamped
	        // to 0, so nothing scrolls.
	        maxDragVal = (cnt + 1) * itemHeight - fillHeight;
	        if (maxDragVal < 0)
	        {
	            maxDragVal = 0;
	        }

	        InitItemDatas();

	        FreshMyPHB();
		}  
		else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark) 
		{ 
            m_pnewMsgList = GetBeautyMsgList();
            if (m_nCurType == curTypeBTYPark)
            {
                m_pnewMsgList = GetBeautyParkMsgList();
            }
			
	        if (m_pnewMsgList == null)
	        {
	            m_pnewMsgList = m_pdftList;
	        }
	        int cnt = m_pnewMsgList.Count;

	        showMsgIdx = 0;

	        float fillHeight = 640 - bgTopInfo.v - bgBtmInfo.v - 150;

	        maxDragVal = (cnt + 1) * itemHeight - fillHeight;
	        if (maxDragVal < 0)
	        {
	            maxDragVal = 0;
	        }

	        InitItemDatas();

	        FreshMyPHB();
		}  
	  }

    /// <summary>
    /// Updates the own-rank line. The tabbed boards show the user's order index for the current
    /// type, or the out-of-1000 text when the data manager has none. The beauty boards fill order,
    /// apply ID, nickname and ticket count into the own-entry row, or hide that row and blank all
    /// its texts when there is no own entry.
    /// </summary>
    public void FreshMyPHB()
    {
        if (m_nCurType == curTypePHB)
        {
            PhbItem phb = GetMyPHB();
            if (phb == null)
            {
                txtMyPHB.text = LocalLang.PhbConst.MY_PHB + LocalLang.PhbConst.MY_PHB_OUT_1000;
            }
            else
            {
                txtMyPHB.text = LocalLang.PhbConst.MY_PHB + phb.nUserOrderIndex;
            }
        }
        else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
        {
            BeautyPHBItem phb = GetMyBeautyPB();
            if (m_nCurType == curTypeBTYPark)
            {
                phb = GetMyBeautyParkPB();
            }
            
            if (phb == null)
            {
                Tool.ActComp(false, m_pGUIMyPHB);
                txtMyPHB.text = string.Empty;
                m_pMyTicket.text = string.Empty;

                m_pMyApplyText.text = string.Empty;
                m_pMyNickText.text = string.Empty;
                m_pMyOrderText.text = string.Empty;
                m_pMyTicketText.text = string.Empty;
            }
            else
            {
                Tool.ActComp(true, m_pGUIMyPHB);
                txtMyPHB.text = LocalLang.BeautyPHBConst.MY_PHB + phb.m_nUserOrder;
                m_pMyTicket.text = LocalLang.BeautyPHBConst.MY_TICKET + phb.m_nTicketCount;

                m_pMyApplyText.text = string.Empty + phb.m_nApplyID;
                m_pMyNickText.text = phb.m_strUserNickName;
                m_pMyOrderText.text = string.Empty + phb.m_nUserOrder;
                m_pMyTicketText.text = string.Empty + phb.m_nTicketCount;
            }
        }
    }

    /// <summary>
    /// Indexes arrmyPhbItem by board type, so nCurDataType must be a valid index into it.
    /// </summary>
    private PhbItem GetMyPHB()
    {
        PhbItem item = CPhbDataMgr.i.arrmyPhbItem[nCurDataType];

        return item;
    }

    private BeautyPHBItem GetMyBeautyPB()
    {
        BeautyPHBItem item = CPhbDataMgr.i.m_pBeautyItem;
        return item;
    }

    private BeautyPHBItem GetMyBeautyParkPB()
    {
        return BeautyParkMgr.i.GetMyBeautyParkPB();
    }

    /// <summary>
    /// Reads the list for the current board type through the data manager's indexer, falling back
    /// to the empty list.
    /// </summary>
    private List<PhbItem> GetMsgList()
    {
        List<PhbItem> msgLst = null;

        msgLst = CPhbDataMgr.i[nCurDataType];
        if (msgLst == null)
        {
            msgLst = dftList;
        }

        return msgLst;
    }

    private List<BeautyPHBItem> GetBeautyMsgList()
    {
        List<BeautyPHBItem> msgLst = null;

        msgLst = CPhbDataMgr.i.getBeautyList();
        if (msgLst == null)
        {
            msgLst = m_pdftList;
        }

        return msgLst;
    }

    //  玩家广场中的美女排行
    private List<BeautyPHBItem> GetBeautyParkMsgList()
    {
        // Returns the park list as the manager gives it, possibly null; unlike the two getters
        // above it has no fallback, which ShowNews supplies.
        List<BeautyPHBItem> msgLst = new List<BeautyPHBItem>();

        msgLst = CPhbDataMgr.i.GetBeautyParkList();

        return msgLst;
    }

    /// <summary>
    /// Refreshes the list after newCnt entries arrive without moving the rows: newCnt is added to
    /// showMsgIdx and newCnt * itemHeight to currDragVal, so the index and the offset shift
    /// together. Example: newCnt 10 moves showMsgIdx from 3 to 13 and currDragVal up by 780.
    /// maxDragVal is then recomputed for the new length and every row is refilled from showMsgIdx.
    /// </summary>
    public void FreshNews(int newCnt)
    {
        if (m_nCurType == curTypePHB)
		{
            showMsgIdx += newCnt;
            newMsgList = GetMsgList();
            int cnt = newMsgList.Count;
            currDragVal += newCnt * itemHeight;

            float fillHeight = 640 - bgTopInfo.v - bgBtmInfo.v - 150;

            maxDragVal = (cnt + 1) * itemHeight - fillHeight;
            if (maxDragVal <= 0)
            {
                maxDragVal = 0;
            }

            for (int i = 0; i < itemList.Count; i++)
            {
                CPhbItem phb = itemList[i];
                SetItemMsg(showMsgIdx + i, phb);
            }
		}
		else if (m_nCurType == curTypeBTY) 
		{ 
			
            showMsgIdx += newCnt;
            m_pnewMsgList = GetBeautyMsgList();
            int cnt = m_pnewMsgList.Count;
            currDragVal += newCnt * itemHeight;

            float fillHeight = 640 - bgTopInfo.v - bgBtmInfo.v - 150;

            maxDragVal = (cnt + 1) * itemHeight - fillHeight;
            if (maxDragVal <= 0)
            {
                maxDragVal = 0;
            }

            for (int i = 0; i < m_pitemList.Count; i++)
            {
                CBeautyItem phb = m_pitemList[i];
                SetItemMsg(showMsgIdx + i, phb);
            }
		}
        else if (m_nCurType == curTypeBTYPark)
        {
            showMsgIdx += newCnt;
            m_pnewMsgList = GetBeautyParkMsgList();
            int cnt = m_pnewMsgList.Count;
            currDragVal += newCnt * itemHeight;

            float fillHeight = 640 - bgTopInfo.v - bgBtmInfo.v - 150;

            maxDragVal = (cnt + 1) * itemHeight - fillHeight;
            if (maxDragVal <= 0)
            {
                maxDragVal = 0;
            }

            for (int i = 0; i < m_pitemList.Count; i++)
            {
                CBeautyItem phb = m_pitemList[i];
                SetItemMsg(showMsgIdx + i, phb);
            }
        }
    }

    /// <summary>
    /// On the first call creates the rows; afterwards resets scrolling with GotoTop and puts each
    /// row back at its starting height before refilling it from entry 0. Row i starts at 640 - 78i
    /// - 156 - 40, so row 0 sits at 444 and row 1 at 366; the beauty boards place rows one row
    /// height lower, at 366 and 288, when an own entry exists, leaving room for the own-entry row.
    /// </summary>
    private void InitItemDatas()
    {
        if (m_nCurType == curTypePHB)
        {
            if (isFirst)
            {
                isFirst = false;
                CreateNewsItems();
            }
            else
            {
                GotoTop();

                for (int i = 0; i < showCnt; i++)
                {
                    // Requires showCnt rows to exist already; the beauty branches stop early
                    // instead when fewer rows were made.
                    CPhbItem phb = itemList[i];
                    phb.SetPos(initX, 640 - i * itemHeight - itemHeight * 2 - 40);
                    SetItemMsg(i, phb);
                }
            }
        }
        else if (m_nCurType == curTypeBTY)
        {
            if (isFirst)
            {
                isFirst = false;
                CreateNewsItems();
            }
            else
            {
                GotoTop();

                for (int i = 0; i < showCnt; i++)
                {
                    if (i >= m_pitemList.Count)
                    {
                        break;
                    }
                    CBeautyItem phb = m_pitemList[i];
                    phb.SetPos(initX, 640 - i * itemHeight - itemHeight * 2 - (40 + (GetMyBeautyPB() == null ? 0 : itemHeight)));
                    SetItemMsg(i, phb);
                }
            }
        }
        else if (m_nCurType == curTypeBTYPark)
        {
            if (isFirst)
            {
                isFirst = false;
                CreateNewsItems();
            }
            else
            {
                GotoTop();

                for (int i = 0; i < showCnt; i++)
                {
                    if (i >= m_pitemList.Count)
                    {
                        break;
                    }
                    CBeautyItem phb = m_pitemList[i];
                    phb.SetPos(initX, 640 - i * itemHeight - itemHeight * 2 - (40 + (GetMyBeautyParkPB() == null ? 0 : itemHeight)));
                    SetItemMsg(i, phb);
                }
            }
        }
    }

    public void FreshHead(string userId)
    {
        if (m_nCurType == curTypePHB)
        {
            foreach (CPhbItem phb in itemList)
            {
                if (phb == null)
                {
                    continue;
                }
            }
        }
        else if (m_nCurType == curTypeBTY)
        {
            foreach (CBeautyItem phb in m_pitemList)
            {
                if (phb == null)
                {
                    continue;
                }
            }
        }
    }
    /// <summary>
    /// Alternates the two row backgrounds by row index: even rows get ImgTextbgMid, odd rows
    /// ImgTextbgMid2.
    /// </summary>
    private Texture2D getTextBg(int index)
    {
        return index % 2 == 0
             ? ImgTextbgMid
             : ImgTextbgMid2;
    }

    /// <summary>
    /// Builds one tabbed-board row: four texts, a background box and hidden visit and gift buttons,
    /// all under dragParent, then places it below the rows made so far and appends it to itemList.
    /// Start must have loaded txtBgBoxInfo and the frame sizes before this runs.
    /// </summary>
    private CPhbItem CreateItem()
    {
        CPhbItem phb = new CPhbItem();

        GUIText _msgOrderText = GameUtils.GetGUITextOrgMat(dragParent, "msgOrderText");
        GUIText _msgNOText = GameUtils.GetGUITextOrgMat(dragParent, "msgNOText");
        GUIText _msgNameText = GameUtils.GetGUITextOrgMat(dragParent, "msgNameText");
        GUIText _msgValue = GameUtils.GetGUITextOrgMat(dragParent, "msgValue");

        // Taken before the Add below, so rows are numbered 0, 1, 2 in creation order.
        phb.itemIdx = itemList.Count;
        GUITexture _bgTexture = Tool.BldGuiTt(getTextBg(phb.itemIdx),
                                        initX + (bgBtmInfo.h - txtBgBoxInfo.h) / 2f,
                                        topBtmY - bgCoverInfo.v - txtBgBoxInfo.v,
                                        this,
                                        txtBgBoxPath);
        // Row backgrounds use depth 10500, while Start gives the frame pieces 10700; the two
        // values are kept paired.
        Tool.DepthComp(10500f, GuibgMid, _bgTexture);
        Tool.GuiTtHV(_bgTexture, ITEM_BG_WIDTH, itemHeight);
        // Reparenting to dragParent makes the background a drag target for the mouse handlers.
        _bgTexture.transform.parent = dragParent;

        phb.bgTexture = _bgTexture;

        float _x = initX;
        // Same starting height InitItemDatas uses: 444 for the first row, 78 lower for each next
        // one.
        float _y = 640 - itemList.Count * itemHeight - itemHeight * 2 - 40;
        // Offsets the box from initX by half the difference between the frame and box widths,
        // centring it in the frame.
        Tool.GuiEHV(phb.bgTexture, initX + (bgBtmInfo.h - txtBgBoxInfo.h) / 2f, _y);

        phb.visitTt = Tool.BldGuiTt(bgVisit,
                                       dragParent,
                                       "Lang/visit01");

        phb.guiSend = Tool.BldGuiTt(picSend,
                                       dragParent,
                                       "Lang/gift_log_b");
        // Both buttons start hidden; MouseDown shows them for a pressed row.
        Tool.ActComp(false, phb.visitTt, phb.guiSend);

        phb.msgOrderText = _msgOrderText;
        phb.msgNOText = _msgNOText;
        phb.msgNameText = _msgNameText;
        phb.msgValue = _msgValue;

        phb.SetPos(_x, _y);

        itemList.Add(phb);

        return phb;
    }

    private CBeautyItem CreateBeautyItem()
    {
        CBeautyItem phb = new CBeautyItem();

        GUIText _msgOrderText = GameUtils.GetGUITextOrgMat(dragParent, "msgOrderText");
        GUIText _msgNOText = GameUtils.GetGUITextOrgMat(dragParent, "msgNOText");
        GUIText _msgNameText = GameUtils.GetGUITextOrgMat(dragParent, "msgNameText");
        GUIText _msgValue = GameUtils.GetGUITextOrgMat(dragParent, "msgValue");

        phb.itemIdx = m_pitemList.Count;
        GUITexture _bgTexture = Tool.BldGuiTt(getTextBg(phb.itemIdx),
                                        initX + (bgBtmInfo.h - txtBgBoxInfo.h) / 2f,
                                        topBtmY - bgCoverInfo.v - txtBgBoxInfo.v,
                                        this,
                                        txtBgBoxPath);
        Tool.DepthComp(10500f, GuibgMid, _bgTexture);
        Tool.GuiTtHV(_bgTexture, ITEM_BG_WIDTH, itemHeight);
        _bgTexture.transform.parent = dragParent;

        phb.bgTexture = _bgTexture;

        float _x = initX;
        // As in CreateItem, but one row lower when the user has an own entry on the current beauty
        // board; the park board checks this through its own manager.
        float _y = 640 - m_pitemList.Count * itemHeight - itemHeight * 2 - (40 + (GetMyBeautyPB() == null ? 0 : itemHeight));
        if (m_nCurType == curTypeBTYPark)
        {
            _y = 640 - m_pitemList.Count * itemHeight - itemHeight * 2 - (40 + (GetMyBeautyParkPB() == null ? 0 : itemHeight));
        }
        Tool.GuiEHV(phb.bgTexture, initX + (bgBtmInfo.h - txtBgBoxInfo.h) / 2f, _y);

        phb.visitTt = Tool.BldGuiTt(bgVisit,
                                       dragParent,
                                       "Lang/visit01");


        // Beauty rows put a look-up button in the gift button's slot; MouseUp uses it to go to the
        // entry.
        phb.guiSend = Tool.BldGuiTt(picSearch,
                                       dragParent,
                                       "Lang/b_check");
        Tool.ActComp(false, phb.visitTt, phb.guiSend);

        phb.msgOrderText = _msgOrderText;
        phb.msgNOText = _msgNOText;
        phb.msgNameText = _msgNameText;
        phb.msgValue = _msgValue;

        phb.SetPos(_x, _y);

        m_pitemList.Add(phb);

        return phb;
    }

    /// <summary>
    /// Scrolls by delta (positive moves toward later entries) with a 0.2 s animation, after
    /// clamping the target. Example: at currDragVal 200 with maxDragVal 458, a Last press adds 458,
    /// the target 658 is clamped to 458, and dragVal falls from 458 to 258, the distance actually
    /// left.
    /// </summary>
    private void TurnPage(float delta)
    {
        dragVal += delta;
        currDragVal += delta;
        ValidDragVal(0);

        dragTime = 0.2f;
        isDrag = true;

        SoundManager.Instance.PlaySound("chg_page");
    }

    /// <summary>
    /// Clamps currDragVal to the range widened by delta on each side and moves dragVal by the same
    /// amount, so the animation stops at the clamped point; returns true when it clamped. MouseMove
    /// passes 168 so the list can be pulled past either end, while MouseUp and TurnPage pass 0,
    /// which snaps it back. Example: currDragVal -30 with delta 0 becomes 0 and dragVal grows by
    /// 30.
    /// </summary>
    private bool ValidDragVal(int delta)
    {
        float minVal = 0 - delta;
        float maxVal = maxDragVal + delta;

        if (currDragVal < minVal)
        {
            dragVal += minVal - currDragVal;
            currDragVal = minVal;
            return true;
        }

        if (maxVal < currDragVal)
        {
            dragVal -= currDragVal - maxVal;
            currDragVal = maxVal;
            return true;
        }

        return false;
    }

    /// <summary>
    /// Turns a screen slot into a board type: the slot's icon in the weekday-rotated
    /// GuitbBtnIconList is looked up in GuitbBtnIconArr, whose order is the type order.
    /// Out-of-range input comes back unchanged. Example: on a Tuesday (DayOfWeek 2) slot 0 holds
    /// GuitbRenqiIcon and yields type 2.
    /// </summary>
    private int GetRealTabIdx(int selectedIdx)
    {
        if (selectedIdx < 0 || selectedIdx >= GuitbBtnIconList.Count)
        {
            return selectedIdx;
        }
        GUITexture tempTt = GuitbBtnIconList[selectedIdx];
        return Array.IndexOf(GuitbBtnIconArr, tempTt);
    }

    /// <summary>
    /// Inverse of GetRealTabIdx: finds the slot showing the icon for a board type. Example: on a
    /// Tuesday type 0 (GuitbLevelIcon) is in slot 5.
    /// </summary>
    private int GetShowTabIdx(int selectedIdx)
    {
        if (selectedIdx < 0 || selectedIdx >= GuitbBtnIconArr.Length)
        {
            return selectedIdx;
        }
        GUITexture tempTt = GuitbBtnIconArr[selectedIdx];
        return GuitbBtnIconList.IndexOf(tempTt);
    }

    /// <summary>
    /// Builds the window once per instance: frame, tabs or beauty headings, own-rank texts, page
    /// and close buttons and the empty row lists, then shows it with IsAct. The order matters,
    /// since setting IsAct runs ShowNews and the row builders, which read bgTopInfo, bgBtmInfo,
    /// bgCoverInfo, txtBgBoxInfo and the row lists assigned here first.
    /// </summary>
    public void Start()
    {
	
		Debug.Log ("Start enter");
        // Makes the first InitItemDatas call create the rows.
        isFirst = true;

        string pBottom = "Lang/box-bottom";
        bgBtmInfo = ResInfoMgr.i.GetPic(pBottom);
        string pMid = "Lang/box-mid";
        bgMidInfo = ResInfoMgr.i.GetPic(pMid);
        string pTop = "Lang/box-top";
        bgTopInfo = ResInfoMgr.i.GetPic(pTop);

        string pCover = "Scene/PhbUI/res/bg-cover";
        bgCoverInfo = ResInfoMgr.i.GetPic(pCover);

        string pGift = "Lang/button_liwu";
        ResInfo giftInfo = ResInfoMgr.i.GetPic(pGift);

        // The top and bottom pieces are stretched to 720 in their size info; every later x
        // position starts from initX, which is 120 with this width.
        bgBtmInfo.h = manualWidth;
        bgTopInfo.h = manualWidth;

        initX = (960f - bgTopInfo.h) / 2f;
        // Y of the top frame piece, flush with the 640-unit top of the layout; tabs, headings and
        // rows are placed from it.
        topBtmY = 640 - bgTopInfo.v;
        GuibgTop = Tool.BldGuiTt(ImgbgTop, initX, topBtmY,
            manualWidth, this, pTop);
        GuibgMid = Tool.BldGuiTt(ImgbgMid, initX, bgBtmInfo.v,
            manualWidth, this, pMid);
        GuibgBtm = Tool.BldGuiTt(ImgbgBottom, initX, 0,
            manualWidth, this, pBottom);

        // The cover sits 20 below the top of the bottom and middle pieces stacked from 0.
        GuibgCover = Tool.BldGuiTt(ImgbgCover, initX, bgMidInfo.v + bgBtmInfo.v - 20,
            manualWidth, this, pCover);

        string curTypeTxt = LocalLang.PhbConst.PHB_NONE;

        // Tabs sit 20 above topBtmY, headings 15 below the tabs.
        float menuY = topBtmY + 20;
        float listHeadY = menuY - 15;

        {
            if (m_nCurType == curTypePHB)
            {
                // normal tab用于定位
                GuitbNormal = Tool.BldGuiTt(ImgtbNormal, initX, menuY,
                    this, "Scene/PhbUI/res/phbbtnnormal");
                GuitbSelect = Tool.BldGuiTt(ImgtbSelect, initX, menuY,
                    this, "Scene/PhbUI/res/phbbtnnormal");

                float iconYDis = 7; // 图标的高度要比tab突出来一小块

                GuitbLevelIcon = Tool.BldGuiTt(ImgtbLevel, initX, menuY + iconYDis,
                    this, "Scene/PhbUI/res/leve-up");
                GuitbCoinsIcon = Tool.BldGuiTt(ImgtbCoins, initX, menuY + iconYDis,
                    this, "Scene/PhbUI/res/riches");
                GuitbRenqiIcon = Tool.BldGuiTt(ImgtbRenqi, initX, menuY + iconYDis,
                    this, "Scene/PhbUI/res/popularity");
                GuitbLoveIcon = Tool.BldGuiTt(ImgtbLove, initX, menuY + iconYDis,
                    this, "Scene/PhbUI/res/loveing-heart");
                guitbFamilyIcon = Tool.BldGuiTt(imgtbFamily, initX, menuY + iconYDis,
                    this, "Scene/PhbUI/res/loveing-heart");
                GuitbBeautyCupIcon = Tool.BldGuiTt(ImgtbBeautyCup, initX, menuY + iconYDis,
                    this, "Scene/PhbUI/res/loveing-heart");
                GuitbVIPIcon = Tool.BldGuiTt(ImgtbVIP, initX, menuY + iconYDis,
                       this, "Scene/PhbUI/res/loveing-heart");

                // Icons in board-type order 0 to 6; GetRealTabIdx and GetShowTabIdx rely on this
                // order.
                GuitbBtnIconArr = new[]
            {
                GuitbLevelIcon, GuitbCoinsIcon, GuitbRenqiIcon, GuitbLoveIcon, guitbFamilyIcon, GuitbBeautyCupIcon, GuitbVIPIcon
            };

                int arrLen = GuitbBtnIconArr.Length;
                GuitbBtnNormalArr = new GUITexture[arrLen];
                GuitbBtnSelectArr = new GUITexture[arrLen];

                // Slot pitch is the gift button's width less 22; menuInitX centres five slots in
                // the frame and then shifts them 100 to the left.
                itemWidth = giftInfo.h - 22;
                menuInitX = initX
                           + (bgTopInfo.h - itemWidth * 5) / 2f - 100;

                // 可切换图标位置，从星期几算
                GuitbBtnIconList = new List<GUITexture>(GuitbBtnIconArr);
                // DayOfWeek counts from Sunday as 0, and the icons rotate left once per day: on
                // Sunday the order is unchanged, on Wednesday (3) the list starts with
                // GuitbLoveIcon.
                int todayIdx = (int)BaseData.nowServerDateTime.DayOfWeek;
                for (int i = 0; i < todayIdx; ++i)
                {
                    GUITexture _icon = GuitbBtnIconList[0];
                    GuitbBtnIconList.Remove(_icon);
                    GuitbBtnIconList.Add(_icon);
                }

                // Slot i gets its own copies of the normal and selected tab pieces, plus the i-th
                // icon of the rotated list 16 further right; MouseDown and MouseUp match slots by
                // this same index.
                for (int i = 0; i < arrLen; i++)
                {
                    GuitbBtnSelectArr[i] = Tool.Inst<GUITexture>(GuitbSelect);
                    GuitbBtnNormalArr[i] = Tool.Inst<GUITexture>(GuitbNormal);

                    Tool.GuiEH(GuitbBtnNormalArr[i], menuInitX + i * itemWidth);
                    Tool.GuiEH(GuitbBtnSelectArr[i], menuInitX + i * itemWidth);
                    Tool.GuiEH(GuitbBtnIconList[i], menuInitX + i * itemWidth + 16);
                }

                // The two templates were needed only for cloning.
                Tool.Destroy(GuitbNormal, GuitbSelect);
                Tool.ActComp(false, GuitbBtnSelectArr);
                Tool.ActComp(true, GuitbBtnSelectArr[GetShowTabIdx(nCurDataType)]);

                switch (nCurDataType)
                {
                    case 0:
                        curTypeTxt = LocalLang.PhbConst.PHB_LEVEL;
                        break;
                    case 1:
                        curTypeTxt = LocalLang.PhbConst.PHB_COINS;
                        break;
                    case 2:
                        curTypeTxt = LocalLang.PhbConst.PHB_RENQI;
                        break;
                    case 3:
                        curTypeTxt = LocalLang.PhbConst.PHB_LOVE;
                        break;
                    case 4:
                        curTypeTxt = LocalLang.PhbConst.PHB_COINS;
                        break;
                    case 5:
                        curTypeTxt = LocalLang.PhbConst.PHB_BEAUTY_CUP;
                        break;
                    case 6:
                        curTypeTxt = LocalLang.VIP;
                        break;
                    default:
                        break;
                }

                // Heading of the value column; SetVisible rewrites it and the name headings
                // whenever the board type changes.
                ListHeadText4 = FontTool.GetGUITextCC(this, initX + titleCenterX[3], listHeadY,
                                                curTypeTxt);
                switch (nCurDataType)
                {
                    case 4:
                        ListHeadText3 = FontTool.GetGUITextCC(this, initX + titleCenterX[2], listHeadY,
                                                LocalLang.PHB_FAMILY_HEAD);
                        ListHeadText2 = FontTool.GetGUITextCC(this, initX + titleCenterX[1], listHeadY,
                                                LocalLang.PHB_FAMILY_NAME);
                        break;
                    default:
                        ListHeadText3 = FontTool.GetGUITextCC(this, initX + titleCenterX[2], listHeadY,
                                                LocalLang.PhbConst.PHB_USER);
                        ListHeadText2 = FontTool.GetGUITextCC(this, initX + titleCenterX[1], listHeadY,
                                                LocalLang.PhbConst.PHB_NO);
                        break;
                }

                ListHeadText1 = FontTool.GetGUITextCC(this, initX + titleCenterX[0], listHeadY,
                                                LocalLang.PhbConst.PHB_ORDER);
            }
            else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
            {
                ListHeadText4 = FontTool.GetGUITextCC(this, initX + titleCenterX[3], listHeadY,
                            LocalLang.BeautyPHBConst.TICKET);
                ListHeadText3 = FontTool.GetGUITextCC(this, initX + titleCenterX[2], listHeadY,
                                                LocalLang.BeautyPHBConst.USERNAME);
                ListHeadText2 = FontTool.GetGUITextCC(this, initX + titleCenterX[1], listHeadY,
                                                LocalLang.BeautyPHBConst.APPLYID);
                ListHeadText1 = FontTool.GetGUITextCC(this, initX + titleCenterX[0], listHeadY,
                                                LocalLang.BeautyPHBConst.ORDER);
                // Beauty title centred on the 480 midline, 65 above the headings; the own-entry
                // texts below start as placeholders that FreshMyPHB replaces or blanks.
                ListHeadTitle = FontTool.GetGUITextCC(this, 480f, listHeadY + 65,
                            LocalLang.BeautyPHBConst.TITLE);

                m_pMyOrderText = FontTool.GetGUITextCC(this, initX + titleCenterX[0], topBtmY - 28 - 40,
                                                "aa");
                m_pMyApplyText = FontTool.GetGUITextCC(this, initX + titleCenterX[1], topBtmY - 28 - 40,
                                                "bb");
                m_pMyNickText = FontTool.GetGUITextCC(this, initX + titleCenterX[2], topBtmY - 28 - 40,
                                                "cc");
                m_pMyTicketText = FontTool.GetGUITextCC(this, initX + titleCenterX[3], topBtmY - 28 - 40,
                                                "dd");
            }
        }

        if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
        {
            // Background of the beauty own-entry row, one row height below the cover; FreshMyPHB
            // hides it when there is no own entry.
            m_pGUIMyPHB = Tool.BldGuiTt(ImgTextbgMid3, initX + 47, bgMidInfo.v + bgBtmInfo.v - 20 - itemHeight,
                this);

            Tool.GuiTtHV(m_pGUIMyPHB, ITEM_BG_WIDTH, itemHeight);

        }
        float bottomBtnY = 40.0f;
        string pSwitch = "Scene/SettleUI/NewsRes/up1";
        // Prev and First sit at the right (initX + 540 and + 610), Next and Last at the left (+
        // 150 and + 80); MouseUp ties Prev and First to scrolling toward the top, Next and Last
        // toward the bottom.
        GuibtnPrev = Tool.BldGuiTt(ImgbtnPrevNormal, initX + 540, bottomBtnY,
            this, pSwitch);
        GuibtnFirst = Tool.BldGuiTt(ImgbtnFirstNormal, initX + 610, bottomBtnY,
            this, pSwitch);

        GuibtnNext = Tool.BldGuiTt(ImgbtnNextNormal, initX + 150, bottomBtnY,
            this, pSwitch);
        GuibtnLast = Tool.BldGuiTt(ImgbtnLastNormal, initX + 80, bottomBtnY,
            this, pSwitch);

        string pCloseBg = "Scene/SettleUI/NewsRes/close-bg";
        ResInfo closeBgInfo = ResInfoMgr.i.GetPic(pCloseBg);
        // Places the close background so half its width hangs past the frame's right edge, less 5;
        // the close button is then centred inside it.
        float cbX = initX + bgBtmInfo.h - closeBgInfo.h / 2f - 5;
        float cbY = topBtmY;
        GuiCloseBg = Tool.BldGuiTt(ImgCloseBg, cbX, cbY,
            this, pCloseBg);
        string pClose = "Scene/ShopRes/Shop/Close";
        ResInfo closeInfo = ResInfoMgr.i.GetPic(pClose);
        GuibtnClose = Tool.BldGuiTt(ImgbtnCloseNormal, cbX + (closeBgInfo.h - closeInfo.h) / 2,
           cbY + (closeBgInfo.v - closeInfo.v) / 2,
            this, pClose);

        // Own-rank line at y 80 and ticket line at y 40, both centred on x 480.
        txtMyPHB = GameUtils.GetGUITextOrgMat(base.transform, "txtMyPHB", TextAnchor.MiddleCenter, 480, 80);
        m_pMyTicket = GameUtils.GetGUITextOrgMat(base.transform, "myTicket", TextAnchor.MiddleCenter, 480, 40);

        // Loaded before IsAct at the end, since the row builders position rows from it.
        txtBgBoxInfo = ResInfoMgr.i.GetPic(txtBgBoxPath);

        GuibtnPrev.gameObject.AddComponent<MsgRecvr>();
        GuibtnFirst.gameObject.AddComponent<MsgRecvr>();
        GuibtnNext.gameObject.AddComponent<MsgRecvr>();
        GuibtnLast.gameObject.AddComponent<MsgRecvr>();

        // Frame elements share depth 10700; the lists differ because only the tabbed mode has tabs
        // and only the beauty modes have own-entry texts.
        if (m_nCurType == curTypePHB)
        {
            Tool.DepthComp(10700, GuibgTop, GuibgBtm, GuibgCover, GuitbBtnNormalArr, GuitbBtnSelectArr, GuitbBtnIconArr,
                ListHeadText1, ListHeadText2, ListHeadText3, ListHeadText4, GuiCloseBg, GuibtnClose,
                GuibtnPrev, GuibtnFirst, GuibtnNext, GuibtnLast, txtMyPHB); // 改变item的深度时，也要改变这里

        }
        else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
        {
            Tool.DepthComp(10700, GuibgTop, GuibgBtm, GuibgCover,
                ListHeadText1, m_pGUIMyPHB, ListHeadText2, ListHeadText3,  ListHeadText4, ListHeadTitle, GuiCloseBg, GuibtnClose,
                GuibtnPrev, GuibtnFirst, GuibtnNext, GuibtnLast, txtMyPHB,
                m_pMyTicket, m_pMyOrderText, m_pMyApplyText, m_pMyNickText, m_pMyTicketText); // 改变item的深度时，也要改变这里
        }

        pageV = 6 * itemHeight;

        // Created after the frame but before IsAct, because showing immediately builds rows into
        // them.
        itemList = new List<CPhbItem>();
        m_pitemList = new List<CBeautyItem>();

        dragPosis = new KvList<GUIElement, Vector3>();

        // Shows the window: SetVisible runs ShowNews, which creates and fills the rows on this
        // first call.
        IsAct = true;
    }

    /// <summary>
    /// Press handling: the close and page buttons switch to their pressed textures, a press on a
    /// list element starts a drag record and may reveal a row's buttons, and a press on a tab slot
    /// or its icon lights that slot at once while the board switch waits for MouseUp.
    /// </summary>
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        if (guiE == GuibtnClose)
        {
            GuibtnClose.texture = ImgbtnCloseDown;

            return;
        }

        if (guiE.transform.parent == dragParent)
        {
            // MouseMove and MouseUp read this stored position for the same element.
            dragPosis.Add(guiE, posi);
            if (m_nCurType == curTypePHB)
            {
                foreach (CPhbItem phb in itemList)
                {
                    // When a row body is pressed the loop runs over every row, hiding each row's
                    // buttons before revealing those of the pressed row.
                    Tool.ActComp(false, phb.visitTt, phb.guiSend);
                    if (guiE == phb.visitTt)
                    {

                        phb.visitTt.texture = bgVisitDown;
                        return;
                    }

                    if (guiE == phb.guiSend)
                    {
                        phb.guiSend.texture = picSendDown;
                        return;
                    }


                    // A pressed row shows its buttons unless it is the user's own entry; on the
                    // family board (type 4) they stay hidden on every row.
                    if (phb.Clicked(guiE))
                    {
                        if (phb.fromUserId != DataFactory.MyUserId)
                        {

                            Tool.ActComp(true, phb.visitTt, phb.guiSend);
                        }

                    }

                    if (nCurDataType == 4)
                    {
                        Tool.ActComp(false, phb.visitTt, phb.guiSend);
                    }
                }
            }
            else if (m_nCurType == curTypeBTY || m_nCurType == curTypeBTYPark)
            {
                foreach (CBeautyItem phb in m_pitemList)
                {
                    Tool.ActComp(false, phb.visitTt, phb.guiSend);
                    if (guiE == phb.visitTt)
                    {

                        phb.visitTt.texture = bgVisitDown;
                        return;
                    }

                    if (guiE == phb.guiSend)
                    {
                        phb.guiSend.texture = picSearchDown;
                        return;
                    }

                    if (phb.Clicked(guiE))
                    {
                        if (phb.fromUserId != DataFactory.MyUserId)
                        {

                            Tool.ActComp(true, phb.visitTt, phb.guiSend);
                        }

                    }
                }
            }

            return;
        }

        if (guiE == GuibtnPrev)
        {
            GuibtnPrev.texture = ImgbtnPrevDown;

            return;
        }

        if (guiE == GuibtnFirst)
        {
            GuibtnFirst.texture = ImgbtnFirstDown;

            return;
        }

        if (guiE == GuibtnNext)
        {
            GuibtnNext.texture = ImgbtnNextDown;

            return;
        }

        if (guiE == GuibtnLast)
        {
            GuibtnLast.texture = ImgbtnLastDown;

            return;
        }
        // Slot i here is a screen slot; the matching board type is worked out only on release.
        if (m_nCurType == curTypePHB)
        {
            int arrLen = GuitbBtnNormalArr.Length;
            for (int i = 0; i < arrLen; i++)
            {
                if (guiE == GuitbBtnNormalArr[i]
                    || guiE == GuitbBtnIconList[i])
                {
                    Tool.ActComp(false, GuitbBtnSelectArr);
                    Tool.ActComp(true, GuitbBtnSelectArr[i]);

                    break;
                }
            }
        }
    }

    /// <summary>
    /// While a list element is held, adds the vertical pointer movement since the last event,
    /// converted with Tool.UnPxV, to both the pending and the target offsets, allowing up to 168
    /// past either end, and follows it with a short 0.1 s animation. Other elements are ignored.
    /// </summary>
    public override void MouseMove(GUIElement guiE, Vector3 posi)
    {
        if (guiE.transform.parent == dragParent)
        {
            float dragY = Tool.UnPxV(posi.y - dragPosis[guiE].y);

            dragVal += dragY;
            currDragVal += dragY;
            ValidDragVal(168);

            dragTime = 0.1f;
            isDrag = true;

            // Stored so the next event measures only the new movement.
            dragPosis[guiE] = posi;

            return;
        }


    }

    /// <summary>
    /// Release handling, in order: the close button, the "get more" tap area, any other list
    /// element (which ends the drag and may trigger a row's visit, gift or look-up button), the
    /// page buttons and the tab slots.
    /// </summary>
    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == GuibtnClose)
        {
            // Hidden before Close destroys the instance; in the park the park menu is then started
            // as a coroutine on Global.i.
            IsAct = false;
            GuibtnClose.texture = ImgbtnCloseNormal;

            Close();

            if (Global.i.loc == Locale.Park)
            {
                Global.i.StartCoroutine(FixUi.i.ClickMenuPark(true));
            }

            return;
        }

        // Squared distance between the release and the last recorded position of this element.
        float dis = (posi - dragPosis[guiE]).sqrMagnitude;
        if (guiE == clickTexture)
        {
            Debug.Log("[CPhbUi.MouseUp] dis: " + dis);
            // Below 400, a movement under 20 units, the release counts as a tap on the "get more"
            // area.
            if (dis < 10 * 10 * 4)
            {
                if (m_nCurType == curTypePHB) // 正常的PHB体系
                {
                    Tool.ActComp(false, clickTexture);
                    int cnt = newMsgList.Count;
                    // Pages hold ten entries, and a page is requested only when the length is a
                    // multiple of ten. Example: 30 entries request page "3"; 25 entries request
                    // nothing.
                    if (cnt % 10 == 0)
                    {
                        int pgScale = cnt / 10;

                        CPhbDataMgr.i.ReqPhbData(nCurDataType, pgScale.ToString());
                    }
                }
                else if (m_nCurType == curTypeBTY) // 美女排行体系
                {
                    Tool.ActComp(false, clickTexture);
                    int cnt = m_pnewMsgList.Count;
                    if (cnt % 10 == 0)
                    {
                        int pgScale = cnt / 10;

                        CPhbDataMgr.i.RequestBeautyPHBData(pgScale.ToString());
                    }
                }
                // The park board only hides the area.
                return;
            }
            // A longer movement is handled as a drag: the area is hidden and the release continues
            // to the list handling below.
            Tool.ActComp(false, clickTexture);
        }

        if (guiE.transform.parent == dragParent)
        {
            // The last bit of movement is applied before the record is removed.
            if (posi != dragPosis[guiE])
            {
                MouseMove(guiE, posi);
            }

            dragPosis.Del(guiE);

            // Snaps back with a 0.2 s animation when the list was pulled past an end.
            if (ValidDragVal(0))
            {
                dragTime = 0.2f;
                isDrag = true;
            }
            if (m_nCurType == curTypePHB)
            { 
                foreach (CPhbItem phb in itemList)
                {

                    // Visiting hides the board without closing it and hands the row's user ID to
                    // ParkMgr.
                    if (guiE == phb.visitTt)
                    {
                        IsAct = false;
                        ParkMgr.i.VisitUser(phb.fromUserId);

                        phb.visitTt.texture = bgVisit;
                        return;
                    }

                    // Opens the gift window in mode 1 for the row's user, with that user's
                    // nickname.
                    if (guiE == phb.guiSend)
                    {

                        phb.guiSend.texture = picSend;
                        GiftUI.OpenUI(1, phb.fromUserId, phb.msgItem.userNickname);
                        return;
                    }

                }
            }
            else if (m_nCurType == curTypeBTY)
            {
                foreach (CBeautyItem phb in m_pitemList)
                {
                    if (guiE == phb.visitTt)
                    {
                        IsAct = false;
                        ParkMgr.i.VisitUser(phb.fromUserId);

                        phb.visitTt.texture = bgVisit;
                        return;
                    }

                    if (guiE == phb.guiSend)
                    {

                        phb.guiSend.texture = picSearch;
                        // The look-up button works with the entry's apply ID: an ID ParkMgr
                        // rejects raises MsgConfirmUI alert "10203" with the ID, otherwise the
                        // board closes and ParkMgr goes to that entry.
                        int signid = phb.msgItem.m_nApplyID;
                        if (!ParkMgr.i.IsValidPy(signid))
                        {
                            MsgConfirmUI.i.Alert("10203",phb.msgItem.m_nApplyID.ToString());
                            return;
                        }

                        Close();
                        ParkMgr.i.FindPy(signid);
                        return;

                    }

                }
            }
            else if(m_nCurType == curTypeBTYPark)
            {
                foreach (CBeautyItem phb in m_pitemList)
                {
                    if (guiE == phb.visitTt)
                    {
                        IsAct = false;
                        BeautyParkMgr.i.VisitUser(phb.fromUserId);

                        phb.visitTt.texture = bgVisit;
                        return;
                    }

                    if (guiE == phb.guiSend)
                    {

                        phb.guiSend.texture = picSearch;

                        // 这里存的是报名id,而不是houseId
                        BeautyHouseData bData = BeautyParkMgr.i.GetBeautyHouseDataBySignUpId(phb.msgItem.m_nApplyID);
                        // In the park the apply ID is first turned into house data and then a
                        // house index; an unknown ID does nothing, and an index BeautyParkMgr
                        // rejects raises the same alert.
                        if (bData != null)
                        {
                            int houseId = BeautyParkMgr.i.GetHouseIdx(bData);

                            if (!BeautyParkMgr.i.IsValidPy(houseId))
                            {
                                MsgConfirmUI.i.Alert("10203", phb.msgItem.m_nApplyID.ToString());
                                return;
                            }

                            Close();
                            BeautyParkMgr.i.FindPy(houseId);
                        }
                        return;

                    }

                }
            }

            return;
        }

        // Page buttons restore their normal texture and scroll: Prev and Next by pageV, First and
        // Last by the full maxDragVal, which clamping turns into a jump to the top or bottom from
        // any position.
        if (guiE == GuibtnPrev)
        {
            GuibtnPrev.texture = ImgbtnPrevNormal;
            TurnPage(-pageV);

            return;
        }

        if (guiE == GuibtnFirst)
        {
            GuibtnFirst.texture = ImgbtnFirstNormal;
            TurnPage(-maxDragVal);

            return;
        }

        if (guiE == GuibtnNext)
        {
            GuibtnNext.texture = ImgbtnNextNormal;
            TurnPage(pageV);

            return;
        }

        if (guiE == GuibtnLast)
        {
            GuibtnLast.texture = ImgbtnLastNormal;
            TurnPage(maxDragVal);

            return;
        }

        if (m_nCurType == curTypePHB)
        {
            int arrLen = GuitbBtnNormalArr.Length;
            for (int i = 0; i < arrLen; i++)
            {
                if (guiE == GuitbBtnNormalArr[i]
                    || guiE == GuitbBtnIconList[i])
                {
                    // Converts the released slot to its board type and asks CPhbDataMgr to open
                    // that board.
                    int popIdx = GetRealTabIdx(i);
                    CPhbDataMgr.i.OpenPhbUI(popIdx);

                    break;
                }
            }
        }
    }
}
