/*
 * Sends a "QuickHarvest" message to parent objects when touched, but only in the player's own
 * room, during plant mode, while active.
 */
using UnityEngine;

public class BtnQuickHarvest : BaseBehaviour
{
    public override void FingerTouchBegin(FingerTouch evt)
    {        
        if (!Global.i.IsMyRoom) { return; }
        if (!FarmManager.i.PlantMode) { return; }

        if (Tool.IsObjActive(gameObject))
        {
            gameObject.SendMessageUpwards("QuickHarvest", SendMessageOptions.DontRequireReceiver);
        }
    }
}
