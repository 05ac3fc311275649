/*
 * Runs a slide-out search panel built from GUITexture elements, with the find toggle findExt left
 * outside the panel. Setting isAct to true or false adds or subtracts maxV pixels in moveVal and
 * starts a slide. Each Update eases the panel elements by one SmoothDamp step until less than one
 * pixel is left. When the slide ends, the panel either enables the numeric field drawn in OnGUI or
 * hides its elements. The OK button looks up a house by sign-up id or house index, and the random
 * button asks BeautyParkMgr for a random pick.
 */
using UnityEngine;

public class BeautyParkUi : MouseUi
{
    public static BeautyParkUi i;

    public GUITexture findExt,
        findFold,
        findBg,
        findOk,
        rdm;

    public GUIText findTx;

    public Rect findRect;

    public string findStr;

    public Texture2D findExtTt,
        findExtOnTt,
        findFoldTt,
        findFoldOnTt,
        findBgTt,
        findOkTt,
        findOkOnTt,
        rdmTt,
        rdmOnTt;

    public bool isExt = false,
        isFold = false,
        isMove = false;

    public float moveSpeed,
        moveTime,
        moveVal;

    public int maxV;

    private bool _isAct = false;

    /// <summary>
    /// Opening and closing go through this setter, which ignores repeated values, so the sound and
    /// slide start only when the state actually changes.
    /// </summary>
    public bool isAct
    {
        get { return _isAct; }
        set
        {
            if (_isAct == value)
                return;

            _isAct = value;

            if (value)
            {                
                Tool.ActComp( true, rdm, findBg, findOk, findFold );
                // The placeholder text shows only while nothing has been typed.
                Tool.ActComp( findStr == string.Empty, findTx );
                Tool.ActComp( false, findExt );

                // Adds to any distance still left instead of replacing it, so reversing mid-slide
                // still ends where the new state expects.
                moveVal += maxV;
                // Opening eases over 0.16 seconds and closing over 0.1 seconds.
                moveTime = 0.16f;
                isFold = false;
            }
            else
            {
                // When Fold, hide input
                Tool.ActComp(true, findExt);

                moveVal -= maxV;
                moveTime = 0.1f;
                isExt = false;
            }

            SoundManager.Instance.PlaySound("openui", false);
            isMove = true;
        }
    }

    public void Awake() { i = this; }

    public void Start()
    {
        // The slide distance; findFold starts at -489, so opening moves it right to 0.
        maxV = 489;

        findRect = Tool.PxRect(47, 304, 206, 48);

        string s = string.Empty;
        switch (Global.i.loc)
        {
            case Locale.AuctionStreet:
            case Locale.BeautyPark: s = LocalLang.Park.findBg; break;
            case Locale.Buty: s = LocalLang.Park.bFindBg; break;
        }

        findExt = Tool.BldGuiTt(findExtTt, 8, 280, this, "Scene/ParkRes/Ui/find_me01");
        findFold = Tool.BldGuiTt(findFoldTt, -maxV, 280, this, "Scene/ParkRes/Ui/find_c_01" );
        findBg = Tool.BldGuiTt(findBgTt, -430, 280, this, "Scene/ParkRes/Ui/find_bg");
        findOk = Tool.BldGuiTt(findOkTt, -255, 285, this, "Scene/ParkRes/Ui/find01");
        rdm = Tool.BldGuiTt(rdmTt, -186, 252, this, "Scene/ParkRes/Ui/random");
        // Placeholder prompt, chosen by scene: the house-park text for AuctionStreet and
        // BeautyPark, and the Buty text for Buty.
        findTx = FontTool.GetGUITextGrayMatCC(this, -333, 312, s);

        MsgRecvr mr = findExt.gameObject.AddComponent<MsgRecvr>();
        mr.tipDir = Dir.R;
        mr.tipTxt = LocalLang.FixUi.tip_find;

        // Draws every search element at depth 3000 so they stay in front of the scene UI.
        Tool.DepthComp(3000, findExt, rdm, findBg, findOk, findFold, findTx);
        // Starts folded with the elements hidden; _isAct is already false, so the setter would not
        // run here.
        Fold();
    }

    public void Update()
    {
        if (isMove)
            Move();
    }

    public void OnGUI()
    {
        // The input field is drawn only after an opening slide has finished.
        if (isExt == true)
            IptGui();
    }

    /// <summary>
    /// Pressing swaps in the pressed texture, and the action runs on release.
    /// </summary>
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        if (guiE == findExt)
        {
            findExt.texture = findExtOnTt;
        }
        else if (guiE == findFold)
        {
            findFold.texture = findFoldOnTt;
        }
        else if (guiE == findOk)
        {
            findOk.texture = findOkOnTt;
        }
        else if (guiE == rdm)
        {
            rdm.texture = rdmOnTt;
        }
    }

    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == findExt)
        {
            findExt.texture = findExtTt;
            isAct = true;
        }
        else if (guiE == findFold)
        {
            findFold.texture = findFoldTt;
            isAct = false;
        }
        else if (guiE == findOk)
        {
            findOk.texture = findOkTt;
            FindPy();
        }
        else if (guiE == rdm)
        {
            rdm.texture = rdmTt;
            BeautyParkMgr.i.RdmPy();
            ClearIpt();
        }
    }

    /// <summary>
    /// Entered numbers are 1-based and the auction lookup is 0-based, so typing 5 finds entry 4.
    /// </summary>
    private void FindAuctionNb()
    {
        if (!Tool.IsNum(findStr))
        {
            MsgConfirmUI.i.Alert("10055");
            return;
        }

        int nb = int.Parse(findStr);
        AuctionStreetMgr.i.DoRealFind(nb - 1);
        ClearIpt();
        isAct = false;
    }

    private void FindNb()
    {
        if (!Tool.IsNum(findStr))
        {
            MsgConfirmUI.i.Alert("10055");
            return;
        }

        int nb = int.Parse(findStr);
        if (!BeautyParkMgr.i.IsValidNb(nb))
        {
            MsgConfirmUI.i.Alert("10054", findStr);
            return;
        }

        BeautyParkMgr.i.FindNb(nb);
        ClearIpt();
        isAct = false;
        // A successful find also counts one step toward task 24.
        TaskManager.TaskExecute((int)TaskIdx.Task24, 1);
    }

    private void FindPy()
    {
        if (!Tool.IsNum(findStr))
        {
            MsgConfirmUI.i.Alert("10204");
            return;
        }

        int houseIdx = int.Parse(findStr);

        BeautyHouseData bhd = BeautyParkMgr.i.GetBeautyHouseDataBySignUpId(houseIdx);
        if (bhd != null)
            houseIdx = BeautyParkMgr.i.GetHouseIdx(bhd);

        // Validation uses the converted index, while the error message repeats what the player
        // typed.
        if (!BeautyParkMgr.i.IsValidPy(houseIdx))
        {
            MsgConfirmUI.i.Alert("10203", findStr);
            return;
        }

        BeautyParkMgr.i.FindPy(houseIdx);
        ClearIpt();
        isAct = false;
    }

    private void Move()
    {
        // Ends the slide once less than a pixel is left, then either enables input for an open
        // panel or hides the elements of a closed one.
        if (Mathf.Abs(moveVal) < 1)
        {
            isMove = false;
            moveSpeed = 0;

            if (isAct)
                isExt = true;
            else
                Fold();

            return;
        }

        // Each frame moves a SmoothDamp step from 0 toward the remaining distance and subtracts
        // it, so the steps shrink as the panel nears its target. moveSpeed carries the velocity
        // between frames and is zeroed when the slide ends.
        float v = Mathf.SmoothDamp(0f, moveVal, ref moveSpeed, moveTime);
        moveVal -= v;
        // findExt is not in this list; it stays in place and is shown or hidden by the isAct
        // setter instead.
        Tool.GuiEDeltaH(rdm, v);
        Tool.GuiEDeltaH(findBg, v);
        Tool.GuiEDeltaH(findOk, v);
        Tool.GuiEDeltaH(findFold, v);
        Tool.GuiEDeltaH(findTx, v);
    }

    private void Fold()
    {
        Tool.ActComp(false, rdm, findBg, findOk, findFold, findTx);
        isFold = true;
    }
        
    private void IptGui()
    {
        Native.i.GuiTxSetting();
        findStr = Native.i.NumField("Park.find", findRect, findStr, false, Constants.parkFindLen);

        // Hides the placeholder once the field has focus so it does not overlap the typed digits.
        if (Native.i.IsFieldFocus("Park.find"))
            findTx.gameObject.active = false;
    }

    private void ClearIpt()
    {
        // Closes the keyboard, clears the text and brings back the placeholder for the next
        // search.
        Native.i.UnactKb();
        findStr = string.Empty;
        Tool.ActComp(true, findTx);
    }

    public void OnBattle()
    {
        // Hides every search element, including the find toggle, without changing isAct.
        Tool.ActComp(false, rdm, findBg, findOk, findFold, findTx, findExt);
    }
}
