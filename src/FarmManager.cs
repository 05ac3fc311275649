/*
 * Holds the farm's shared state in static fields behind a lazily created singleton: per-cell
 * unlock prices parsed from XML config, the local player's twelve garden cells, cached gardens of
 * visited users and flower counts. Init must fill the prices before any LandCellAttr is built,
 * because each cell's constructor looks up its BuyCondition by index. Plant mode swaps the yard
 * camera to a fixed top view and saves the old pose so leaving can restore it. EnterHouse and
 * LevelHouse switch between own and visited gardens through visitUserId and IsMyRoom. Player
 * actions on cells go out as numbered farm messages built in UpdateServerData.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

public class FarmManager {
	
	#region public const
	
	/// <summary>
	/// Unity layer index 31, the highest of Unity's 32 layers.
	/// </summary>
	public const int farmLayer = 31;
	
	/// <summary>
	/// Cells are numbered 1 to this value; Init creates one LandCellAttr per number and
	/// CanUnlockEarth rejects indices outside that range.
	/// </summary>
	public const int MAX_LAND_CELL_NUM = 12;
	
	/// <summary>
	/// Sent as the sjpower argument with water, fertilize, insect, remove, harvest and
	/// quick-harvest requests.
	/// </summary>
	public const int MIN_OPT_POWER_NUM = 3;
	public const int MIN_REACTION_TIME = 4;
	public const int MIN_HARVEST_INTERVAL = 30;
	
	public const int MAX_VALID_CACHE_SECONDS = 600;//单位为秒 10分钟
	
	public const string NONE_PLANT = "";
	
	public const string FARM_RES_TEX_PATH = "other/Farm/Textures/";
	public const string FARM_RES_ANM_PATH = "other/Farm/AnmPrefab/";
	public const string FARM_RES_ANM_PATH_BUG = "other/Farm/AnmPrefab/anm_bug";
	
	public const string FARM_RES_TEX_FLOWER_SEEDING = "4f000001";
	public const string FARM_RES_TEX_FLOWER_DIE = "4f000002";
	public const string FARM_RES_TEX_FLOWER_EXTEND = "extend";
	public const string FARM_RES_TEX_FLOWER_ADD_POWER = "add_power";
		
	public const string FARM_RES_TEX_EARTH_POOR_POWER = "PoorPowerEarth";
	public const string FARM_RES_TEX_EARTH_NORMAL_POWER = "Normalearth";
	public const string FARM_RES_TEX_NEED_INSECTS = "needInsects";
	public const string FARM_RES_TEX_NEED_FERTILIZE = "needFertilize";
	public const string FARM_RES_TEX_NEED_WATER = "needWater";
	public const string FARM_RES_TEX_NEED_HARVEST = "canHarvest";
	public const string FARM_RES_TEX_BUY_EARTH = "buy_earth";
	public const string FARM_RES_TEX_UNLOCK_FLAG = "unlock_flag_";
	#endregion
	
	/// <summary>
	/// Keyed by cell ID; filled in Init from the farm config before the cells are created, and read
	/// by Flower for extend and power prices.
	/// </summary>
	public static Dictionary <int, BuyCondition> BuyConditions;
	
	/// <summary>
	/// The player's own garden, with keys 1 to MAX_LAND_CELL_NUM.
	/// </summary>
	public static Dictionary<int, LandCellAttr> userGurdenData;
	/// <summary>
	/// Empty while in the player's own house; otherwise the visited user's ID, which selects the
	/// cache in vistUserGurdenDatas.
	/// </summary>
	public static string visitUserId = string.Empty;
	/// <summary>
	/// Per visited user ID, that user's cells; this and vistUserGurdenTime are emptied by LogoutGC.
	/// </summary>
	public static Dictionary<string, Dictionary<int, LandCellAttr>> vistUserGurdenDatas;
	public static Dictionary<string, DateTime> vistUserGurdenTime;
	/// <summary>
	/// Flower item ID to count held; see GetFlowerNum and AddFlowerNum.
	/// </summary>
	public static Dictionary<string, int> userFlowerData = new Dictionary<string, int>();
	
	public static bool isInited = false;
	public static bool isGetData = false;
	
	public static bool IsMyRoom = true;
	
	/// <summary>
	/// Filled by LandFarmCreationXml during Init.
	/// </summary>
	public static Dictionary<string, FarmCreationData> farmCreatDataDic = new Dictionary<string, FarmCreationData>();
		
	#region Event
	
	/// <summary>
	/// Static, so plant mode is shared by every instance and is cleared by LogoutGC.
	/// </summary>
	static bool bIsPlantMode = false;

	#endregion	
	
	#region private member

	private static FarmManager _i;
	private FarmOption farmOptionState;

	#endregion	
	
	#region properties
	/// <summary>
	/// _i is assigned before Init runs, so uses of i inside Init return this same instance rather
	/// than building another.
	/// </summary>
	public static FarmManager i
	{
		get
		{
			if (_i == null)
			{
				_i = new FarmManager();
				_i.Init();			
			}
			return _i;
		}
	}

	public bool PlantMode
	{
		get { return bIsPlantMode; }
	}
	
	public FarmOption FarmOptionState
	{
		get {return farmOptionState;}
		set {farmOptionState = value;}
	}
	
	#endregion
	
	/// <summary>
	/// True when id is empty by CommonUtils.IsEmpty, logging a warning so bad config rows show up
	/// in the log.
	/// </summary>
	public bool HasntData(string id)
	{
		bool b = CommonUtils.IsEmpty(id);
		if (b)
		{
			Debug.LogWarning("[BuyCondition] id: " + id);
		}
		return b;
	}
	
	/// <summary>
	/// Parses the older cell format: each child of the root becomes a BuyCondition. Type 1 moves
	/// the parsed price into bone and zeroes gold, e.g. price 50 with type 1 gives bone 50, gold 0;
	/// any other type keeps gold and sets bone to 0. A later row with the same cell_id replaces the
	/// earlier one.
	/// </summary>
	private string LandCellXml
	{
		set{
			XmlNode xmlNode = (XmlNode)XMLFactory.ParseXML(value);
			//遍历根节点下面的所有子元素
			foreach (XmlNode xn in xmlNode.ChildNodes)
		    {
				BuyCondition item = new BuyCondition();
				int type = 0;
				foreach (XmlAttribute xa in xn.Attributes)
				{
					string itemValue = xa.Value;
					switch(xa.Name)
					{
					case "cell_id":
						// An empty cell_id only skips this attribute; the row is still stored
						// under whatever cellID the new item holds.
						if (HasntData(itemValue)) break;
						item.cellID = CommonUtils.ParseInt(itemValue);
						break;
					case "lvl":
						if (item == null) break;
						item.level = CommonUtils.ParseInt(itemValue);
						break;
					case "price":
						if (item == null) break;
						item.gold = CommonUtils.ParseInt(itemValue);
						break;
					case "type":
						if (item == null) break;
						type = CommonUtils.ParseInt(itemValue);
						break;
					}
				}
				if (item != null)
				{
					if (type == 1)
					{
						item.bone = item.gold;
						item.gold = 0;
					}
					else 
					{
						item.bone = 0;
					}
					if (!BuyConditions.ContainsKey(item.cellID))
					{
						BuyConditions.Add(item.cellID,item);
						Debug.Log(BuyConditions[item.cellID].ToString() + "____________"+ BuyConditions[item.cellID].bone +"___________" + BuyConditions[item.cellID].gold
						          );
					}
					else
					{
						BuyConditions[item.cellID] = item;
					}
				}
		    }
			
			Debug.Log("complete parse farm.xml");
		}
		
	}
	
	/// <summary>
	/// Parses the current cell format, where gold and bone are given directly and vip and is_used
	/// gate unlocking in CanUnlockEarth; a later row with the same cell_id overwrites the earlier
	/// one.
	/// </summary>
	private string LandNewCellXml
	{
		set
		{
			XmlNode xmlNode = (XmlNode)XMLFactory.ParseXML(value);
			//遍历根节点下面的所有子元素
			foreach (XmlNode xn in xmlNode.ChildNodes)
		    {
				BuyCondition item = new BuyCondition();
				foreach (XmlAttribute xa in xn.Attributes)
				{
					string itemValue = xa.Value;
					switch(xa.Name)
					{
					case "cell_id":
						if (HasntData(itemValue)) break;
						item.cellID = CommonUtils.ParseInt(itemValue);
						break;
					case "lvl":
						if (item == null) break;
						item.level = CommonUtils.ParseInt(itemValue);
						break;
					case "vip":
						if (item == null) break;
						item.vip = CommonUtils.ParseInt(itemValue);
						break;
					case "gold":
						if (item == null) break;
						item.gold = CommonUtils.ParseInt(itemValue);
						break;
					case "bone":
						if (item == null) break;
						item.bone = CommonUtils.ParseInt(itemValue);
						break;
					case "is_used":
						if (item == null) break;
						// Only the value 1 marks the cell as purchasable; any other number sets
						// isUsed false.
						item.isUsed = CommonUtils.ParseInt(itemValue) == 1;
						break;
					}
				}
				if (item != null)
				{
					BuyConditions[item.cellID] = item;
				}
			 }
			
			Debug.Log("complete parse farm.xml");
		}	
	}	
	
	/// <summary>
	/// Parses recipe rows into FarmCreationData; attributes not listed in the switch are ignored.
	/// </summary>
	private string LandFarmCreationXml
	{
		set
		{
			XmlNode xmlNode = (XmlNode)XMLFactory.ParseXML(value);
			//遍历根节点下面的所有子元素
			foreach (XmlNode xn in xmlNode.ChildNodes)
		    {
				FarmCreationData item = new FarmCreationData();
				foreach (XmlAttribute xa in xn.Attributes)
				{
					string itemValue = xa.Value;
					switch(xa.Name)
					{
					case "id":
						item.id = CommonUtils.ParseInt(itemValue);
						break;
					case "item_id":
						item.itemId = xa.Value;
						break;
					case "material":
						item.condition = xa.Value;
						break;
					case "gold":
						item.gold = CommonUtils.ParseInt(itemValue);
						break;
					case "bone":
						item.bone = CommonUtils.ParseInt(itemValue);
						break;
					case "icon":
						item.iconId = itemValue;
						break;
					}
				}
				
				if (item != null)
				{
					// Keyed by item_id rather than id, so two rows sharing an item_id keep only
					// the last.
					farmCreatDataDic[item.itemId] = item;
				}	
			 }
		}
	}
	
	/// <summary>
	/// Works only in the yard. The camera pose is saved before being overwritten so ExitPlantMode
	/// can put it back; call it only while PlantMode is false, as the Flower double-click does, or
	/// the saved pose becomes the plant-mode pose.
	/// </summary>
	public void EnterPlantMode()
	{
		if (Global.i.loc != Locale.Yard) return;

        bIsPlantMode = true;
		orgYardCamPos = House.i.yardCam.localPosition;
		orgYardCamQuat = House.i.yardCam.localRotation;
		// Fixed top-down view: pitched 45 degrees and turned 180 degrees about the vertical axis,
		// at a fixed local position.
		House.i.yardCam.localEulerAngles = new Vector3(45,180,0);
		
		House.i.yardCam.localPosition = new Vector3(-189.33f,250.0f,-1055.7f);
		
		IconViewMng.i.OnFarm();
		FixUi.i.OnEnterPlant();
		UserUi.i.OnEnterPlant();
	}
	
	public void ExitPlantMode()
	{
		// Hides icons and clears any selected farm action before handing control back to the yard
		// views.
		canShowIcon = false;
		bIsPlantMode = false;
		House.i.yardCam.localRotation = orgYardCamQuat;
		House.i.yardCam.localPosition = orgYardCamPos;
		FarmOptionState = FarmOption.NONE;
		IconViewMng.i.OnYard();
		FixUi.i.OnExitPlant();
		UserUi.i.OnExitPlant();
	}
	
	
	private Vector3 orgYardCamPos;
	private Quaternion orgYardCamQuat;

	public bool canShowIcon = true;

	public delegate void DataOptionDelegate(string userID);
	public delegate void FarmOptionDelegate();
	
	public DataOptionDelegate EnterHouseDlg;
	public FarmOptionDelegate LeaveHouseDlg;
	public FarmOptionDelegate EnterYardDlg;
	
	/// <summary>
	/// Decides own versus visited garden from the user ID, leaves plant mode if active, then hands
	/// over to EnterHouseDlg, which must be assigned before this is called.
	/// </summary>
	public void EnterHouse(string userID)
	{
		if(userID != DataFactory.MyUserId)
		{
			visitUserId = userID;
			IsMyRoom = false;
		}
		else
		{
			visitUserId = string.Empty;
			IsMyRoom = true;
		}

		if(PlantMode)
		{
			ExitPlantMode();
			// ExitPlantMode turned icons off; they are turned back on for the house being entered.
			canShowIcon = true;
		}

		EnterHouseDlg(userID);
	}
	
	/// <summary>
	/// Clears the visited user but sets IsMyRoom false, which stays so until the next EnterHouse
	/// with the player's own ID.
	/// </summary>
	public void LevelHouse()
	{
		IsMyRoom = false;
		visitUserId = string.Empty;
		LeaveHouseDlg();
	}
	
	/// <summary>
	/// Order matters: BuyConditions must be created and filled from cfg_new_farm before the loop,
	/// because each LandCellAttr(index) reads BuyConditions[index] and a missing key throws
	/// KeyNotFoundException.
	/// </summary>
	void Init()
	{
		userGurdenData = new Dictionary<int, LandCellAttr>();
		vistUserGurdenDatas = new Dictionary<string, Dictionary<int, LandCellAttr>>();
		vistUserGurdenTime = new Dictionary<string, DateTime>();
		BuyConditions = new Dictionary<int, BuyCondition>();
		i.LandNewCellXml = Store.i.GetRes<string>("xml/cfg_new_farm");
		i.LandFarmCreationXml = Store.i.GetRes<string>("xml/cfg_new_farm_creation");
		for (int index = 1; index <= MAX_LAND_CELL_NUM; index ++)
		{
			LandCellAttr cellVar = new LandCellAttr(index);
			userGurdenData.Add(index, cellVar);
		}
		isInited = true;
		Debug.Log(" farmmanager  Init complete");
	}
	
	/// <summary>
	/// Resets shared state for the next login while keeping the singleton: visit caches are emptied
	/// and each own cell returns to its starting lock state, cells 1 and 2 open as in
	/// LandCellAttr(int), with its plant cleared.
	/// </summary>
	public static void LogoutGC()
	{
		isInited = false;
		isGetData = false;
		visitUserId = string.Empty;

		if(vistUserGurdenDatas != null)
			vistUserGurdenDatas.Clear();
		if(vistUserGurdenTime != null)
			vistUserGurdenTime.Clear();
		if(userGurdenData != null)
		{
			for (int index = 1; index <= MAX_LAND_CELL_NUM; index ++)
			{
				if(index <= 2)
					userGurdenData[index].isUnLocked = true;
				else
					userGurdenData[index].isUnLocked = false;
				userGurdenData[index].plantInfo.ResetInfo();
			}
		}
		bIsPlantMode = false;
		IsMyRoom = true;
	}
	
	/// <summary>
	/// Writes val into the garden now shown: own cells when visitUserId is empty, else the visited
	/// user's cache. Own writes succeed only for an existing index; for a visited user it returns
	/// true once that user's cache exists, even if the index is absent and nothing is written.
	/// </summary>
	public bool UpdateGurdenDataById(int index,ref LandCellAttr val)
	{
		if(visitUserId == string.Empty)
		{
			if(userGurdenData.ContainsKey(index))
			{
				userGurdenData[index] = val;
				return true;
			}
		}
		else
		{
			if(vistUserGurdenDatas.ContainsKey(visitUserId))
			{
				if(vistUserGurdenDatas[visitUserId].ContainsKey(index))
					vistUserGurdenDatas[visitUserId][index] = val;
				return true;
			}
		}
		
		return false;
	}
	
	public void GetGardenDataFromServer(string userID)
	{
		UpdateServerData(FarmCmd.GetGardenData, userID);
	}
	
	/// <summary>
	/// Returns null, not an empty dictionary, when the user has no cached garden, so callers must
	/// check.
	/// </summary>
	public Dictionary<int, LandCellAttr> GetVisitUserData(string userId)
	{
		if(vistUserGurdenDatas.ContainsKey(userId))
			return vistUserGurdenDatas[userId];
		
		return null;
	}	
	
	/// <summary>
	/// Does nothing when no Garden instance exists; the added amounts are passed through unchanged.
	/// </summary>
	public void UpdateOneCellInfo(int index, string userID, int addedCoin = 0, int addedBindBone = 0)
	{
		if (Garden.i)
		{
			Garden.i.SetGardenCellsAttr(index, userID, addedCoin, addedBindBone);
		}
	}
	
	/// <summary>
	/// setDefault resets the garden view and skips the per-user update entirely.
	/// </summary>
	public void UpdateAllCellInfo(bool setDefault, string userID)
	{
		Debug.Log("UpdateAllCellInfo            " + userID);
		if(Garden.i == null)
			return;

		if(setDefault)
		{
			Garden.i.ResetGardenInfo();
			return;
		}
		
		Garden.i.SetGardenCellsAttr(userID);
	}
	
	/// <summary>
	/// Sends a farmmsg_new message whose second argument is the command number and whose object
	/// array alternates key and value. val's type depends on the command: GetGardenData sends it as
	/// the user ID, Plant needs a landCellAttrEx, every other listed command casts it to
	/// LandCellAttr, and a wrong type throws InvalidCastException. Unlisted commands send nothing.
	/// </summary>
	public void UpdateServerData(FarmCmd cmdType, object val)
	{
		Debug.Log("cmdType::____________:" + cmdType.ToString());
		string userId = DataFactory.MyUserId;
		// userId is the visited user outside one's own room; only Water and Insects use it, so
		// those two act on the garden being viewed while the rest always name the player.
		if(!Global.i.IsMyRoom)
			userId = DataFactory.VisitUserId;
		switch(cmdType)
		{
			case FarmCmd.GetGardenData :
				Debug.Log("FarmMsgAction:______________get data");
				GameUtils.SendMsg("farmmsg_new", "1", new object[] { "faru", val });
				break;
			case FarmCmd.UnLockEarth :
				GameUtils.SendMsg("farmmsg_new", "2",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((LandCellAttr)val).cellID });
				break;
			case FarmCmd.Plant :
				Debug.Log("plant flower: BagData.IDX :" + ((landCellAttrEx)val).index + "   CELL_IDX:" + ((landCellAttrEx)val).attr.cellID + "  PLANT_ID:" + ((landCellAttrEx)val).attr.plantInfo.plantSid);
				GameUtils.SendMsg("farmmsg_new", "3",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((landCellAttrEx)val).attr.cellID, "farit", ((landCellAttrEx)val).attr.plantInfo.plantSid ,"idx", ((landCellAttrEx)val).index });
				break;
			case FarmCmd.Water :
				GameUtils.SendMsg("farmmsg_new", "4",
					new object[] { "faru", userId , "fari", ((LandCellAttr)val).cellID, "farit", ((LandCellAttr)val).plantInfo.plantSid, "sjpower", MIN_OPT_POWER_NUM  });
				break;
			case FarmCmd.Fertilize :
				GameUtils.SendMsg("farmmsg_new", "5",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((LandCellAttr)val).cellID, "sjpower", MIN_OPT_POWER_NUM }); 
				break;
			case FarmCmd.Insects :
				GameUtils.SendMsg("farmmsg_new", "6",
					new object[] { "faru", userId , "fari", ((LandCellAttr)val).cellID, "sjpower", MIN_OPT_POWER_NUM  });
				break;
			case FarmCmd.RemoveFlower :
				GameUtils.SendMsg("farmmsg_new", "7",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((LandCellAttr)val).cellID, "farit", ((LandCellAttr)val).plantInfo.plantSid, "sjpower", MIN_OPT_POWER_NUM});
				break;
			case FarmCmd.Harvest :
				GameUtils.SendMsg("farmmsg_new", "8",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((LandCellAttr)val).cellID, "sjpower", MIN_OPT_POWER_NUM, "i", ((LandCellAttr)val).plantInfo.plantSid });
				break;
			case FarmCmd.AddEarthPower :
				GameUtils.SendMsg("farmmsg_new", "10",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((LandCellAttr)val).cellID }); 
				break;
			case FarmCmd.QuickHarvest :
				GameUtils.SendMsg("farmmsg_new", "12",
					new object[] { "faru", DataFactory.MyUserId, "fari", ((LandCellAttr)val).cellID, "sjpower", MIN_OPT_POWER_NUM, "i", ((LandCellAttr)val).plantInfo.plantSid}); 
				break;
			default:
				break;
		}		
	}
	
	/// <summary>
	/// Indices outside 1 to 12 and cells without a BuyCondition give false; otherwise the cell must
	/// be flagged is_used and the player's level and VIP level must reach its requirements, e.g. a
	/// cell with level 10 and vip 0 unlocks for a level 10 non-VIP player.
	/// </summary>
	public bool CanUnlockEarth(int earthIdx)
	{
		bool bCanUnlockEarth = false;
		if (earthIdx > MAX_LAND_CELL_NUM || earthIdx < 1)
		{
			return bCanUnlockEarth;
		}
		if(BuyConditions.ContainsKey(earthIdx))
		{
			BuyCondition tmpBuyCondition = BuyConditions[earthIdx];
			if(tmpBuyCondition.isUsed && tmpBuyCondition.level <= DataFactory.MyUserData.level
			   && tmpBuyCondition.vip <= DataFactory.MyUserData.vipLvl)
			{
				bCanUnlockEarth = true;
			}
		}
		return bCanUnlockEarth;
	}
	
	/// <summary>
	/// MAX_LAND_CELL_NUM/2 is 6, so this counts unlockable cells 1 to 6 and
	/// GetRightHalfCanUnlockEarthNum counts 7 to 12; both look only at keys present in
	/// userGurdenData.
	/// </summary>
	public int GetLeftHalfCanUnlockEarthNum()
	{
		int nNum = 0;
		foreach(KeyValuePair<int, LandCellAttr> kvp in userGurdenData)
		{
			if(kvp.Key <= FarmManager.MAX_LAND_CELL_NUM/2)
			{
				if(CanUnlockEarth(kvp.Key))
				{
					nNum++;
				}
			}
		}
		return nNum;
	}
	
	public int GetRightHalfCanUnlockEarthNum()
	{
		int nNum = 0;
		foreach(KeyValuePair<int, LandCellAttr> kvp in userGurdenData)
		{
			if(kvp.Key > FarmManager.MAX_LAND_CELL_NUM/2)
			{
				if(CanUnlockEarth(kvp.Key))
				{
					nNum++;
				}
			}
		}
		return nNum;
	}
	
	/// <summary>
	/// Unknown IDs count as zero.
	/// </summary>
	public int GetFlowerNum(string id)
	{
		if(userFlowerData.ContainsKey(id))
			return userFlowerData[id];

		return 0;
	}

	/// <summary>
	/// Adds num to the stored count, creating the entry on first use; num may be negative and the
	/// result is not clamped.
	/// </summary>
	public void AddFlowerNum(string id, int num)
	{
		if(userFlowerData.ContainsKey(id))
			userFlowerData[id] += num;
		else
			userFlowerData[id] = num;
	}
}
