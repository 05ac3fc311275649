/*
 * Keeps the object facing the yard camera while in the yard, and in plant mode forwards touches to
 * parent objects as a "CareFlower" message.
 */
using UnityEngine;

public class CarePlant : BaseBehaviour
{
    public Transform yardCam;

    public int plantIndex = -1;

    void Update()
    {
        //跟随镜头
        if (Global.i.loc == Locale.Yard)
        {
            gameObject.transform.LookAt(yardCam);
        }
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        if (!FarmManager.i.PlantMode) { return; }

        if (Tool.IsObjActive(gameObject))
        {
            gameObject.SendMessageUpwards("CareFlower", SendMessageOptions.DontRequireReceiver);
        }
    }
}
