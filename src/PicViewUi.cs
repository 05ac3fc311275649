/*
 * Picture viewer. ViewPic stores the item and its transform, lays out a dark frame, the picture
 * and a close button around the screen centre, then shows them. A change button and its label
 * appear only in the player's own room, and they reopen the native image chooser for the stored
 * item. Closing clears the stored transform and item.
 */
using UnityEngine;

/// <summary>
/// 看图片
/// </summary>
public class PicViewUi : MouseUi {

    public static PicViewUi i;


    public Texture2D turnTt;
    public Texture2D turnOnTt;

    public Texture2D closeTt;
    public Texture2D closeOnTt;

    GUITexture bg;
    GUITexture view;
    GUITexture turn;
    GUITexture close;

    Transform tf;
    public BagItem item;

    GUIText txtChg;


    bool _isAct;
    public bool isAct
    {
        get
        {
            return _isAct;
        }
        set
        {
            if (_isAct == value)
            {
                return;
            }
            _isAct = value;
            if (value)
            {
                Tool.ActComp(true, bg, view, close);
                Tool.ActComp(Global.i.IsMyRoom, turn, txtChg);
            }
            else
            {
                _Unact();
                tf = null;
                item = null;
            }
            SoundManager.ClickBtn();
        }
    }


    public void Awake()
    {
        transform.parent = Global.i.transform;
        i = this;
    }


    public void Start()
    {
        bg = Tool.BldGuiTt(DarkUi.i.blackTt, this);
        view = Tool.BldGuiTt(this);

        turn = Tool.BldGuiTt(turnTt,
            Cons.hGameH - 64,
            0,
            this);
        close = Tool.BldGuiTt(closeTt, this);

        txtChg = GameUtils.GetGUIText(transform, "txtChg", CustomColor.COLOR_WHITE, TextAnchor.MiddleCenter
                , Cons.hGameH, 0, LocalLang.MODIFY);

        Tool.DepthComp(14200f, bg, view, turn, close, txtChg);

        _Unact();
    }


    void _Unact()
    {
        Tool.ActComp(false, this);
        gameObject.active = true;
    } 


    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        if (guiE == close)
        {
            close.texture = closeOnTt;
            return;
        }

        if ( guiE == turn || guiE == txtChg)
        {
            turn.texture = turnOnTt;
            SoundManager.ClickBtn();
            return;
        }
    }


    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == close)
        {
            close.texture = closeTt;
            isAct = false;
            return;
        }

        if (guiE == turn || guiE == txtChg)
        {
            turn.texture = turnTt;
            // Acts only after ViewPic has set a transform; closing the viewer clears it again.
            if (tf != null)
            {
                Native.i.ChooseImg(tf, item);
            }
            return;
        }
    }


    public void ViewPic(Texture tt, Transform _tf, BagItem _item)
    {
        tf = _tf;
        item = _item;

        // The view takes std.hw as its width and std.vw as its height. The frame is 20 larger in
        // each direction, so a 200 by 100 picture gets a 220 by 120 frame with a 10-unit border.
        float vw = item.std.hw;
        float vh = item.std.vw;

        float vw2 = vw + 20;
        float vh2 = vh + 20;

        // Subtracting half the size from the screen centre gives the lower-left corner that
        // centres the picture.
        float vo = Cons.hGameH - vw / 2;
        float hs = Cons.hGameV - vh / 2;

        float x2 = Cons.hGameH - vw2 / 2;
        float y2 = Cons.hGameV - vh2 / 2;

        // The close button sits 32 in from the picture's far corner on both axes.
        float xc = vw + vo - 32;
        float yc = vh + hs - 32;
        // The change button goes 16 below the frame's bottom edge, and its label sits 10 above the
        // button.
        float xt = y2 - 16;

        Tool.GuiTtHV(bg, vw2, vh2);
        Tool.GuiTtHV(view, vw, vh);

        Tool.GuiEHV(bg, x2, y2);
        Tool.GuiEHV(view, vo, hs);
        Tool.GuiEHV(close, xc, yc);

        Tool.GuiEV(turn, xt);
        Tool.GuiEV(txtChg, xt + 10);

        view.texture = tt;

        isAct = true;
    }
}
