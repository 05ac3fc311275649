/*
 * Runs a single overlay of four arrow buttons that move the current target: through ParkMgr in the
 * Park, through PaintMgr layout steps elsewhere. Act loads the overlay's level the first time;
 * Start then hides and reactivates it, and later Act and Unact calls toggle it. While shown,
 * Update hides it once Constants.paintHideTime has passed since the last activity, and each arrow
 * use restarts that timer. iPostRender draws the selected target's mesh as an outline during
 * rendering.
 */
using UnityEngine;

public class NPaintUI : BaseUI
{
    public static NPaintUI i;
    /// <summary>
    /// Stops Act from requesting the level twice before Awake sets i. LogoutGC and Gc clear it.
    /// </summary>
    private static bool isLoadLv;

    private bool isTime = false;
    private float prevTime;

    public GameObject up;
    public GameObject down;
    public GameObject left;
    public GameObject right;

    private bool isAct
    {
        // prevTime is refreshed before the equality check, so calling Act while already shown only
        // extends the hide timer.
        set
        {
            prevTime = Time.time;
            if (_isAct == value)
                return;
            _isAct = value;
            if (value)
            {
                Tool.NGUIActive(true,gameObject);
                isTime = true;
            }
            else
            {
                _Unact();
                isTime = false;
                // Leaving the overlay drops PaintMgr's target unless PaintTier reports a click.
                if (!PaintTier.i.isClick)
                {
                    PaintMgr.i.SwitchTar(null, null);
                }
            }
            SoundManager.ClickBtn();
        }
        get { return _isAct; }
    }
    private bool _isAct = false;

    //==============================================================
    public static void Act()
    {
        if (i == null)
        {
            if (isLoadLv)
                return;
            isLoadLv = true;
            Native.i.LoadLv("NPaintUI");
        }
        else
        {
            i.isAct = true;
        }
    }

    //==============================================================
    public static void Unact()
    {
        if (i == null)
            return;
        i.isAct = false;
    }

    //==============================================================
    public static void iPostRender()
    {
        if (i == null)
            return;
        i.PostRender();
    }

    //==============================================================
    public static void LogoutGC()
    {
        isLoadLv = false;
    }

    public void Awake()
    {
        transform.parent = Global.i.transform;
        i = this;
    }

    //==============================================================
    public void Start()
    {
        _Unact();
        // _isAct is still false here, so this runs the show branch and plays the click sound.
        isAct = true;
    }
    private void _Unact()
    {
        Tool.NGUIActive(false,gameObject);
        gameObject.active = true;
    }

    //==============================================================
    public void Update()
    {
        if (isTime)
        {
            Time2Hide();
        }
    }

    //==============================================================
    public void OnClickFunc(GameObject go)
    {
        // Clicks are location aware: the Park moves through ParkMgr, and other locations step the
        // paint layout.
        if (go == up)
        {
            if (Global.i.loc == Locale.Park)
            {
                ParkMgr.i.MoveUp();
            }
            else
            {
                PaintMgr.i.LayoutFwd();
            }
            prevTime = Time.time;
            return;
        }
        if (go == down)
        {
            if (Global.i.loc == Locale.Park)
            {
                ParkMgr.i.MoveDown();
            }
            else
            {
                PaintMgr.i.LayoutBack();
            }
            prevTime = Time.time;
            return;
        }
        if (go == left)
        {
            if (Global.i.loc == Locale.Park)
            {
                ParkMgr.i.MoveLeft();
            }
            else
            {
                PaintMgr.i.LayoutLeft();
            }
            prevTime = Time.time;
            return;
        }
        if (go == right)
        {
            if (Global.i.loc == Locale.Park)
            {
                ParkMgr.i.MoveRight();
            }
            else
            {
                PaintMgr.i.LayoutRight();
            }
            prevTime = Time.time;
            return;
        }
    }

    //==============================================================
    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        // A press on an arrow only plays the click sound. The move happens on release in MouseUp.
        if ((Object)up == guiE)
        {
            SoundManager.ClickBtn();
            return;
        }
        if ((Object)down == guiE)
        {
            SoundManager.ClickBtn();
            return;
        }
        if ((Object)left == guiE)
        {
            SoundManager.ClickBtn();
            return;
        }
        if ((Object)right == guiE)
        {
            SoundManager.ClickBtn();
            return;
        }
    }

    //==============================================================
    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        // Unlike OnClickFunc, release always steps the PaintMgr layout, whatever the location.
        if ((Object)up == guiE)
        {
            PaintMgr.i.LayoutFwd();
            prevTime = Time.time;
            return;
        }
        if ((Object)down == guiE)
        {
            PaintMgr.i.LayoutBack();
            prevTime = Time.time;
            return;
        }
        if ((Object)left == guiE)
        {
            PaintMgr.i.LayoutLeft();
            prevTime = Time.time;
            return;
        }
        if ((Object)right == guiE)
        {
            PaintMgr.i.LayoutRight();
            prevTime = Time.time;
            return;
        }
    }

    //==============================================================
    //指示物品时, 渲染一个模型包围
    private void PostRender()
    {
        Transform tar = PaintMgr.i.tarTf;
        Mesh tarMesh = PaintMgr.i.tarMesh;
        // Nothing is drawn without a target transform and mesh, or while PaintTier has an icon.
        if (tar == null || PaintTier.i.icon != null || tarMesh == null)
            return;
        House.i.paintMat.SetPass(0);
        // DrawMeshNow draws immediately with the pass set just above, so PostRender has to run
        // inside the render callback that calls iPostRender.
        Graphics.DrawMeshNow(tarMesh, tar.position, tar.rotation);
    }

    //==============================================================
    private void Time2Hide()
    {
        // For example, if the last activity was at 10.0 and paintHideTime is 3, the overlay hides
        // on the first frame at or after 13.0.
        if (Time.time - prevTime < Constants.paintHideTime)
            return;
        isAct = false;
    }

    //==============================================================
    private void Gc()
    {
        // Clearing the flag lets the next Act load the level again.
        Tool.Destroy(this);
        isLoadLv = false;
    }
}
