/*
 * Shows a billboard button that enters plant mode and then fades out by itself. Open makes it
 * visible at full alpha and records the time. Update keeps it facing the yard camera and runs the
 * fade. The button hides whenever plant mode is already on.
 */
using UnityEngine;

/// <summary>
/// 进入种植模式的按钮
/// </summary>
public class EnterPlant : BaseBehaviour
{
    public Transform yardCam;

    [HideInInspector]
    public bool showIcon = false;

    public Transform bg;
    public Transform icon;

    [HideInInspector]
    public float myAlpha = 0;
    float tagTime = 0;

    float delta = -0.01f;

    void Awake()
    {
        Close();
    }

    void Update()
    {
        if (FarmManager.i.PlantMode)
        {
            Close();
        }

        //跟随镜头
        if (Global.i.loc == Locale.Yard)
        {
            gameObject.transform.LookAt(yardCam);
        }

        //计算icon alpha值
        if (showIcon)
        {
            ShowIcon();
        }
    }
    public void ShowIcon()
    {        
        // The alpha is applied to both renderers every frame, so the fade below shows at once.
        bg.GetComponent<Renderer>().material.color = new Color(1, 1, 1, myAlpha);
        icon.GetComponent<Renderer>().material.color = new Color(1, 1, 1, myAlpha);
        float dt = Time.time - tagTime;
        // For example, after Open at time 10 the icon stays fully opaque until time 13.
        if (dt <= 3f)
        {
            return;
        }
        
        // Alpha drops by 0.01 each frame rather than by elapsed time, so once the hold ends the
        // fade takes about 100 frames.
        myAlpha += delta;
        if (myAlpha <= 0f)
        {
            Close();
        }
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        if (!FarmManager.i.PlantMode && Global.i.loc == Locale.Yard)
        {
            // Close runs before entering plant mode; Update would also close the button on the
            // next frame once plant mode is on.
            Close();
            FarmManager.i.EnterPlantMode();
        }
    }

    public void Open()
    {
        showIcon = true;
        myAlpha = 1;

        gameObject.SetActiveRecursively(true);
        tagTime = Time.time;
    }
    public void Close()
    {
        showIcon = false;
        gameObject.SetActiveRecursively(false);
    }
}
