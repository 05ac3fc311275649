/*
 * Shows four arrow buttons that nudge the current paint target through PaintMgr's Layout calls,
 * and hides itself after a period without use. Act loads the "PaintUi" level on first use, guarded
 * by isLoadLv so repeated calls load it only once. Awake then registers the instance, and Start
 * lays out the buttons and turns the panel on. Turning the panel off destroys the component and
 * clears the guard, so the next Act loads it again. While the panel is active, iPostRender draws
 * the target mesh with the house paint material.
 */
using UnityEngine;

/// <summary>
/// 四个前后左右方向键
/// </summary>
public class PaintUi : MouseUi
{

    public static PaintUi i;

    static bool isLoadLv;


    public GUITexture up;
    public GUITexture upOn;
    public GUITexture down;
    public GUITexture downOn;
    public GUITexture left;
    public GUITexture leftOn;
    public GUITexture right;
    public GUITexture rightOn;

    public bool isTime;
    /// <summary>
    /// Time of the last isAct assignment or button release. Update hides the panel once
    /// Constants.paintHideTime seconds have passed since then.
    /// </summary>
    public float prevTime;

    bool _isAct;
    bool isAct
    {
        get
        {
            return _isAct;
        }
        set
        {
            // The time is recorded before the equality check, so activating an already active
            // panel still restarts the hide timer.
            prevTime = Time.time;

            if (_isAct == value)
            {
                return;
            }
            _isAct = value;
            if (value)
            {
                Tool.ActComp(true, up, down, left, right);
                isTime = true;
            }
            else
            {
                _Unact();
                isTime = false;
                Gc();
                // The paint target is left as it is while PaintTier has a packing drag in
                // progress; otherwise it is cleared.
                if (!PaintTier.i.isClick)
                {
                    PaintMgr.i.SwitchTar(null, null);
                }
            }
            SoundManager.ClickBtn();

        }
    }


    public static void Act()
    {
        if ( i == null )
        {
            if (isLoadLv)
            {
                return;
            }
            isLoadLv = true;
            Native.i.LoadLv("PaintUi");
        }
        else
        {
            i.isAct = true;
        }
    }


    public static void Unact()
    {
        if ( i == null )
        {
            return;
        }
        i.isAct = false;
    }


    public static void iPostRender()
    {
        if ( i == null )
        {
            return;
        }
        i.PostRender();
    }


    public void Awake()
    {
        transform.parent = Global.i.transform;
        i = this;
    }


    public void Start()
    {
        // With shiftY at 200, up sits at (200, 320), down at (200, 200), and left and right at x
        // 130 and 270 with y 260, forming a cross.
        int shiftY = 200;
        Tool.InitGuiTt(up, 200, 120 + shiftY, "Scene/HouseRes/Paint/Up");
        Tool.InitGuiTt(upOn, 200, 120 + shiftY, "Scene/HouseRes/Paint/Up");
        Tool.InitGuiTt(down, 200, 0 + shiftY, "Scene/HouseRes/Paint/Down");
        Tool.InitGuiTt(downOn, 200, 0 + shiftY, "Scene/HouseRes/Paint/DownOn");
        Tool.InitGuiTt(left, 130, 60 + shiftY, "Scene/HouseRes/Paint/Left");
        Tool.InitGuiTt(leftOn, 130, 60 + shiftY, "Scene/HouseRes/Paint/Left");
        Tool.InitGuiTt(right, 270, 60 + shiftY, "Scene/HouseRes/Paint/Right");
        Tool.InitGuiTt(rightOn, 270, 60 + shiftY, "Scene/HouseRes/Paint/Right");
        Tool.DepthComp(14000f, up, upOn, down, downOn, left, leftOn, right, rightOn);

        // _Unact hides all eight textures, so only the four normal arrows appear when isAct then
        // turns on.
        _Unact();
        isAct = true;
    }


    void _Unact()
    {
        Tool.ActComp(false, this);
        gameObject.active = true;
    } 


    public void Update()
    {
        if (isTime)
        {
            Time2Hide();
        }
    }


    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        // Pressing swaps an arrow for its On texture; the actual move waits for MouseUp.
        if ( guiE == up )
        {
            Tool.ActComp(true, upOn);
            Tool.ActComp(false, up);
            SoundManager.ClickBtn();
            return;
        }
        if ( guiE == down )
        {
            Tool.ActComp(true, downOn);
            Tool.ActComp(false, down);
            SoundManager.ClickBtn();
            return;
        }
        if ( guiE == left )
        {
            Tool.ActComp(true, leftOn);
            Tool.ActComp(false, left);
            SoundManager.ClickBtn();
            return;
        }
        if ( guiE == right )
        {
            Tool.ActComp(true, rightOn);
            Tool.ActComp(false, right);
            SoundManager.ClickBtn();
            return;
        }
    }


    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        if (guiE == up)
        {
            Tool.ActComp(true, up);
            Tool.ActComp(false, upOn);
            // Each release also resets prevTime, so the panel stays up while the player keeps
            // nudging.
            PaintMgr.i.LayoutFwd();
            prevTime = Time.time;
            return;
        }
        if ( guiE == down )
        {
            Tool.ActComp(true, down);
            Tool.ActComp(false, downOn);
            PaintMgr.i.LayoutBack();
            prevTime = Time.time;
            return;
        }
        if ( guiE == left )
        {
            Tool.ActComp(true, left);
            Tool.ActComp(false, leftOn);
            PaintMgr.i.LayoutLeft();
            prevTime = Time.time;
            return;
        }
        if ( guiE == right )
        {
            Tool.ActComp(true, right);
            Tool.ActComp(false, rightOn);
            PaintMgr.i.LayoutRight();
            prevTime = Time.time;
            return;
        }
    }


    void PostRender()
    {
        Transform tarTf = PaintMgr.i.tarTf;
        Mesh tarMesh = PaintMgr.i.tarMesh;
        // Drawing is skipped when there is no target, or while PaintTier's drag icon exists.
        if ((tarTf == null) || (PaintTier.i.icon != null))
        {
            return;
        }
        House.i.paintMat.SetPass(0);
        Graphics.DrawMeshNow(tarMesh, tarTf.position, tarTf.rotation);
    }


    void Time2Hide()
    {
        if (Time.time - prevTime < Constants.paintHideTime)
        {
            return;
        }
        isAct = false;
    }


    void Gc()
    {
        // Destroys the component and clears isLoadLv, so the next Act has to load the level again.
        Tool.Destroy(this);
        isLoadLv = false;
    }


    /// <summary>
    ///  退出的时候Gc
    /// </summary>
    public static void LogoutGC()
    {
        isLoadLv = false;
    }
}
