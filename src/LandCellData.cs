/*
 * Plain data for one garden cell, its lock state, plant, unlock price and timestamps, plus the
 * record sent with a plant request and a recipe row.
 */
using UnityEngine;
using System;

public class landCellAttrEx
{
	public LandCellAttr attr;
	public string index; //背包中的种子index
}

[Serializable]
public class LandCellAttr
{
	public int cellID;
	public bool isUnLocked;
	
	public PlantInfo plantInfo;
	//花园升级条件
	public BuyCondition buyCondtion;
	
	public DateTime badTime;
	public DateTime lastClickTime;
	public DateTime lastOptionTime;
	
	public LandCellAttr()
	{
		cellID = 0;
		isUnLocked = false;
		plantInfo = new PlantInfo();
		// Both constructors read FarmManager.BuyConditions, so it must be filled first; this one
		// always takes cell 1's price.
		buyCondtion = FarmManager.BuyConditions[1];
		badTime = DateTime.Now;
		lastClickTime = DateTime.Now;
	}
	
	public LandCellAttr(int index)
	{
		cellID = index;
		if(index <= 2)
			isUnLocked = true;
		else
			isUnLocked = false;
		plantInfo = new PlantInfo();
		buyCondtion = FarmManager.BuyConditions[index] ;
		badTime = DateTime.Now;
		lastClickTime = DateTime.Now;
	}
	
	/// <summary>
	/// True only for an unlocked cell with no plant ID set.
	/// </summary>
	public bool CanUse
	{
		get
		{
			if(!isUnLocked || plantInfo.plantSid != string.Empty)
				return false;
				
			return true;
		}
	}
}

public class FarmCreationData
{
	public int id;
	public string itemId;
	public string iconId;
	public string condition;
	public int gold;
	public int bone;
}
