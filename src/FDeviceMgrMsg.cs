using System.Collections.Generic;

/// <summary>
/// The donation thresholds of the family facilities, one entry a level: key 0 the storage, key 1
/// the shop. Built from the player's family data.
/// </summary>
public class FDeviceMgrMsg {
	public const int MAX_LV = 5;

	private static FDeviceMgrMsg _i;
	public static FDeviceMgrMsg i {
		get {
			if (_i == null) {
				_i = new FDeviceMgrMsg();
				_i.Init();
			}
			return _i;
		}
	}

	public Dictionary<int, List<DeviceInfo>> fdeviceMsgDic = new Dictionary<int, List<DeviceInfo>>();

	/// <summary>Rebuilds both lists from store_vals and shop_vals ("10|20|30|40|50").</summary>
	public void Init() {
		FamilyInfo info = FamilyMgr.i.self_familyInfo;
		fdeviceMsgDic[0] = Parse(info == null ? null : info.device_store);
		fdeviceMsgDic[1] = Parse(info == null ? null : info.device_shop);
	}

	private static List<DeviceInfo> Parse(string vals) {
		List<DeviceInfo> list = new List<DeviceInfo>();
		string[] parts = string.IsNullOrEmpty(vals) ? new string[0] : vals.Split('|');
		// every level is listed; a level the string lacks needs no donation
		for (int lv = 1; lv <= MAX_LV; lv++) {
			DeviceInfo d = new DeviceInfo();
			d.lv = lv;
			d.juanxian = lv <= parts.Length ? CommonUtils.ParseInt(parts[lv - 1]) : 0;
			list.Add(d);
		}
		return list;
	}

	public static void GC() {
		_i = null;
	}
}
