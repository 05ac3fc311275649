/*
 * Handles touches on one farm soil cell and passes the results to parent objects as messages. A
 * double click outside plant mode enters it. Inside plant mode it either offers to buy power for
 * the cell or leaves plant mode. Prices come from FarmManager.BuyConditions.
 */
using UnityEngine;

/// <summary>
/// 种子存入的地方
/// </summary>
public class Earth : BaseBehaviour
{
    public bool isNeedAddPower = false;
    public int cellIndex = -1;

    public override void FingerDoubleClick(FingerTouch evt)
    {
        if (!FarmManager.i.PlantMode)
        {            
            FarmManager.i.EnterPlantMode();
        }
        else if (isNeedAddPower)
        {
            // While the cell needs power, a double click in plant mode never leaves plant mode;
            // outside the player's own room it does nothing at all.
            if (FarmManager.IsMyRoom)
            {
                if (cellIndex == 0 || cellIndex == 1)
                {
                    MsgConfirmUI.i.Alert(true, SureToAddPower, null,
                        "10355", FarmManager.BuyConditions[2].gold.ToString(), LocalLang.CommConst.STR_MONEY);
                }
                else
                {
                    // Gold takes precedence over bone, so a cell priced in both shows only the
                    // gold cost; when both are zero, no dialog opens.
                    if (FarmManager.BuyConditions[cellIndex].gold != 0)
                    {
                        MsgConfirmUI.i.Alert(true, SureToAddPower, null,
                        "10355", FarmManager.BuyConditions[cellIndex].gold.ToString(), LocalLang.CommConst.STR_MONEY);
                    }
                    else if (FarmManager.BuyConditions[cellIndex].bone != 0)
                    {
                        MsgConfirmUI.i.Alert(true, SureToAddPower, null,
                        "10355", FarmManager.BuyConditions[cellIndex].bone.ToString(), LocalLang.CommConst.STR_BONE);
                    }
                }
            }
        }
        else if (FarmManager.i.PlantMode)
        {
            FarmManager.i.ExitPlantMode();
        }
    }

    /// <summary>
    /// Runs only after the player confirms; the purchase is carried out by whichever parent handles
    /// AddEarthPower.
    /// </summary>
    void SureToAddPower(object param)
    {
        gameObject.SendMessageUpwards("AddEarthPower", SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Both messages can be sent on the same release, since DoPlant depends only on a bag selection
    /// and DoShowIcon only on plant mode being off.
    /// </summary>
    public override void FingerTouchEnd(FingerTouch evt)
    {
        if (BagMgr.i.hasChoosed)
        {
            gameObject.SendMessageUpwards("DoPlant", SendMessageOptions.DontRequireReceiver);
        }

        if (!FarmManager.i.PlantMode)
        {
            gameObject.SendMessageUpwards("DoShowIcon", SendMessageOptions.DontRequireReceiver);
        }
    }
}
