using System;
using System.Collections;

/// <summary>
/// A family (club) as FamilyListAction.ParseFamilyTable reads it from the server.
/// </summary>
public class FamilyInfo {
	public int f_id;
	public string f_name;
	public int f_level;
	/// <summary>Maintenance funds of the level (FamilyMgr.familyFixDic).</summary>
	public int f_fix;
	public int f_money;
	public string f_leaderId;
	public string f_leaderName;
	public string f_declare;
	public string f_bulletin;
	public int f_num;
	public int f_pangming;
	public int f_shop_lv;
	public int f_storage_lv;
	/// <summary>Donation needed for each storage level, "10|20|30|40|50".</summary>
	public string device_store;
	/// <summary>Donation needed for each shop level, same form.</summary>
	public string device_shop;
	public string expire_time;
	public string headURL;
	public int imgVer;
	/// <summary>Items of the family shop keyed by item id.</summary>
	public Hashtable shopData;

	// money tree
	public int waterAllCount;
	public int waterCount;
	public int todayWaterCount;
	public DateTime waterTime;
	public DateTime treeRipeTime;
	public bool harvest;
}
