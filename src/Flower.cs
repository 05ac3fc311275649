/*
 * Handles touches on one garden cell's flower: a double-click toggles plant mode, and a touch end
 * in plant mode shows a confirm dialog for extending or powering the cell, or forwards the
 * selected farm action to a parent through SendMessageUpwards. The confirm callbacks only forward
 * a message upward, so the parent object does the actual work.
 */
using UnityEngine;
 
public class Flower : BaseBehaviour
{   
	/// <summary>
	/// Cell index of this flower; -1 means not bound to a cell and makes FingerTouchEnd ignore the
	/// touch.
	/// </summary>
	public int plantIndex = -1;
	
	public bool isInExtendState = false;
	public bool isNeedAddPower = false;

	public override void FingerDoubleClick (FingerTouch evt)
	{
		if (!FarmManager.i.PlantMode)
		{
			FarmManager.i.EnterPlantMode();
		}
		else
		{
			FarmManager.i.ExitPlantMode();
		}
	}

	private void SureToRemove(object param)
	{
		SendMessageUpwards("OnClickFlower", SendMessageOptions.DontRequireReceiver);
	}

	private void SureToExtend(object param)
	{
		SendMessageUpwards("UnLockEarth", SendMessageOptions.DontRequireReceiver);
	}

	private void SureToAddPower(object param)
	{
		SendMessageUpwards("AddEarthPower", SendMessageOptions.DontRequireReceiver);
	}

	public override void FingerTouchEnd (FingerTouch evt)
	{
		if(!FarmManager.i.PlantMode)
			SendMessageUpwards("DoShowIcon", SendMessageOptions.DontRequireReceiver);
		
		if (plantIndex == -1 || 
			!FarmManager.i.PlantMode)  
			return;

		Debug.Log("plantIndex:::" + plantIndex );	
		if(isInExtendState)
		{	
			// Priced in gold when gold is nonzero, else in bone; with both zero no dialog appears
			// and the touch still ends here.
			if(FarmManager.BuyConditions[plantIndex].gold != 0)
				MsgConfirmUI.i.Alert(true, SureToExtend, null, "10355", new string[]{FarmManager.BuyConditions[plantIndex].gold.ToString(), LocalLang.CommConst.STR_MONEY});
			else if(FarmManager.BuyConditions[plantIndex].bone != 0)
				MsgConfirmUI.i.Alert(true, SureToExtend, null, "10355", new string[]{FarmManager.BuyConditions[plantIndex].bone.ToString(), LocalLang.CommConst.STR_BONE});
			return;
			
		}
		if(isNeedAddPower && FarmManager.IsMyRoom)
		{
			// Cells 0 and 1 use cell 2's gold price. This branch does not return, so the selected
			// farm action below still runs.
			if(plantIndex == 0 || plantIndex == 1)
				MsgConfirmUI.i.Alert(true, SureToAddPower, null, "10355", new string[]{FarmManager.BuyConditions[2].gold.ToString(), LocalLang.CommConst.STR_MONEY});
			else if(FarmManager.BuyConditions[plantIndex].gold != 0)
				MsgConfirmUI.i.Alert(true, SureToAddPower, null, "10355", new string[]{FarmManager.BuyConditions[plantIndex].gold.ToString(), LocalLang.CommConst.STR_MONEY});
			else if(FarmManager.BuyConditions[plantIndex].bone != 0)
				MsgConfirmUI.i.Alert(true, SureToAddPower, null, "10355", new string[]{FarmManager.BuyConditions[plantIndex].bone.ToString(), LocalLang.CommConst.STR_BONE});
			
		}
		if (FarmManager.i.FarmOptionState != FarmOption.NONE)
		{
			// Removal asks first, with a different message when the plant is dead; the dialog's
			// callback sends OnClickFlower.
			if(Global.i.IsMyRoom && FarmManager.i.FarmOptionState == FarmOption.RemoveFlower)
			{
				if(FarmManager.userGurdenData[plantIndex].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_DIE)
					MsgConfirmUI.i.Alert(true, SureToRemove, null, "10362");
				else
					MsgConfirmUI.i.Alert(true, SureToRemove, null, "10360");
			}
			else
			{	
				SendMessageUpwards("OnClickFlower", SendMessageOptions.DontRequireReceiver);
			}
		}
		if (FarmManager.i.PlantMode && !isNeedAddPower)
		{
			
			SendMessageUpwards("DoShow", SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// A null texture falls back to the seeding texture; if that is also missing the material is
	/// left unchanged.
	/// </summary>
	public void SetPlantTexture(Texture tex)
	{
		if (tex == null)
		{
			tex = Store.i.GetRes<Texture>(FarmManager.FARM_RES_TEX_PATH + FarmManager.FARM_RES_TEX_FLOWER_SEEDING);
		}
		if (tex != null)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = tex;
		}
	}
}
