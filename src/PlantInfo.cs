/*
 * Tracks the plant in one cell: what it is, its growth stage, care flags and time windows. SetInfo
 * starts a new seedling and ResetInfo empties the cell; nextStage gives the stage that follows the
 * current one, and harvest readiness, quality and growth percentage are derived from these fields
 * and item data from ItemMgr.
 */
using UnityEngine;
using System;

[Serializable]
public class PlantInfo:System.Object
{
	public int plantNid;
	public string plantSid;
	public string plantName;
	public GrowStage growStage;
	public DateTime fertilizeTMBegin;
	public DateTime fertilizeTMEnd;
	public DateTime insectsTMBegin;
	public DateTime insectsTMEnd;
	public DateTime badTime;
	public DateTime dieTM;
	public DateTime lastQeqHarvestTM;
	public bool isHarvested;
	public bool isWatered;
	public bool isFertilized;
	public bool isInsects;
	public bool isNeedInsects;
	public bool isNeedFertilize;
	public bool isNeedWatered;
	public int iCareCount;
	// 种植时长（小时）
	public float growTimeByHours;
	
	public PlantInfo()
	{
		plantNid = 0;
		
		iCareCount = 0;
		plantSid = string.Empty;
		plantName = string.Empty;
		growStage = GrowStage.PLANT_GROW_STAGE_NONE;
		isHarvested = false;
		isWatered = false; 
		isFertilized = false;
		isInsects = false;
		isNeedInsects = false;
		isNeedFertilize = false;
		isNeedWatered = false;
		
		growTimeByHours = 0.0f;
	}
	
	public PlantQuality Quality
	{
		get
		{			
			// Care count 0 to 1 is normal, 2 to 3 well, anything else, including negative counts,
			// good.
			if (iCareCount >= 0 && iCareCount <= 1)
				return PlantQuality.PQ_NORMAL;
			else if (iCareCount >= 2 && iCareCount <= 3)
				return PlantQuality.PQ_WELL;
			else
				return PlantQuality.PQ_GOOD;			
		}
	}
	
	public bool CanHarvest(DateTime lastOptTime)
	{
		StdItem item = ItemMgr.i[plantSid];
		
		// Waiting time in minutes with integer maths: maxGrowHours 10 gives 10*60/5 = 120 minutes
		// after lastOptTime, measured against server time.
		int duration= item.maxGrowHours * 60 / 5;
		if((growStage == GrowStage.PLANT_GROW_STAGE_HARVEST) && !isHarvested && plantSid != String.Empty)
		{
			if(BaseData.nowServerDateTime.Subtract(lastOptTime).TotalMinutes >=duration)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stages run seeding, to-half-mature, half-mature, to-mature, mature, harvest, die; die stays
	/// die and any other stage maps to none.
	/// </summary>
	public GrowStage nextStage
	{
		get
		{
			switch (growStage)
			{
			case GrowStage.PLANT_GROW_STAGE_SEEDING:
				return GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE;
			case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:
				return GrowStage.PLANT_GROW_STAGE_HALF_MATURE;
			case GrowStage.PLANT_GROW_STAGE_HALF_MATURE:
				return GrowStage.PLANT_GROW_STAGE_TO_MATURE;
			case GrowStage.PLANT_GROW_STAGE_TO_MATURE:
				return GrowStage.PLANT_GROW_STAGE_MATURE;
			case GrowStage.PLANT_GROW_STAGE_MATURE:
				return GrowStage.PLANT_GROW_STAGE_HARVEST;
			case GrowStage.PLANT_GROW_STAGE_HARVEST:
				return GrowStage.PLANT_GROW_STAGE_DIE;
			case GrowStage.PLANT_GROW_STAGE_DIE:
				return GrowStage.PLANT_GROW_STAGE_DIE;
				
			default:
				return GrowStage.PLANT_GROW_STAGE_NONE;
			}
		}
	}

	public bool inFertilizeDuration
	{
		get
		{
			// Uses local time, inclusive at both ends; SetInfo and ResetInfo set both ends to now,
			// so this is false once that moment has passed until new times are set.
			if(DateTime.Now >= fertilizeTMBegin
			   && DateTime.Now <= fertilizeTMEnd)
				return true;
			return false;
		}
	}

	public bool inInsectsDuration
	{
		get
		{
			if (DateTime.Now >= insectsTMBegin
				&& DateTime.Now <= insectsTMEnd)
				return true;
			return false;
		}
	}
	
	/// <summary>
	/// Hours grown divided by total grow hours, e.g. 12 hours of a 2-day plant gives 12/48 = 0.25;
	/// not clamped, and 0 with no plant.
	/// </summary>
	public float growPercentage {
		get{
			float percentage = 0.0f;
			
			if ( plantSid != string.Empty)
			{
				percentage = growTimeByHours / (ItemMgr.i[plantSid].std.maxGrowDays * 24.0f);			
			}
			return percentage;
		}
	}
	
	/// <summary>
	/// Empty or single-space IDs clear the cell. Otherwise the plant starts over as a seedling, but
	/// iCareCount, growTimeByHours and dieTM keep their previous values.
	/// </summary>
	public void SetInfo(string pltID)
	{        
		if(pltID != string.Empty && pltID != " ")
		{				
			plantNid = CommonUtils.ParseInt16(pltID);	
			plantSid = pltID;				
			plantName = ItemMgr.i[pltID].name;
			
			growStage = GrowStage.PLANT_GROW_STAGE_SEEDING;
			isHarvested = false;
			isWatered = false;
			isFertilized = false;
			isInsects = false;
			isNeedInsects = false;
			isNeedFertilize = false;
			isNeedWatered = false;
			
			fertilizeTMBegin = DateTime.Now;
			fertilizeTMEnd = DateTime.Now;
			insectsTMBegin = DateTime.Now;
			insectsTMEnd = DateTime.Now;
			badTime = DateTime.Now;
			
		}else{
			ResetInfo();
		}

	}
	
	/// <summary>
	/// badTime and lastQeqHarvestTM are left as they were.
	/// </summary>
	public void ResetInfo()
	{
		plantNid = 0;
		iCareCount = 0;
		plantSid = string.Empty;
		plantName = string.Empty;
		growStage = GrowStage.PLANT_GROW_STAGE_NONE;
		isHarvested = false;
		isWatered = false; 
		isFertilized = false;
		isInsects = false;
		isNeedInsects = false;
		isNeedFertilize = false;
		isNeedWatered = false;
		
		fertilizeTMBegin = DateTime.Now;
		fertilizeTMEnd = DateTime.Now;
		insectsTMBegin = DateTime.Now;
		insectsTMEnd = DateTime.Now;
		dieTM = DateTime.Now;
		growTimeByHours = 0.0f;
	}
	
}
