using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The droppings in the yard being shown: asks the server for them when the yard is entered
/// ("sh"/"2"), keeps the records ("std": uuid, px, pz) and builds a Shit for each.
/// </summary>
public static class ShitManager {

	static string userId;
	static List<ShitData> datas = new List<ShitData>();
	static Dictionary<string, Shit> shits = new Dictionary<string, Shit>();

	/// <summary>The yard was entered: the droppings of its owner are asked for.</summary>
	public static void OnYard() {
		string owner = Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId;
		if (owner != userId) datas.Clear();
		userId = owner;
		shits.Clear();
		BldAll();
		GameUtils.SendMsg("sh", "2", new object[] { "u", owner });
	}

	/// <summary>The droppings of a yard came ("sh"/"2"): they replace what was kept.</summary>
	public static void InitShitData(JSONObject respData) {
		string owner = respData.GetSend<string>("u");
		if (owner != userId) return;
		foreach (ShitData data in datas) DelShit(data.UUID);
		datas.Clear();
		AddDatas(respData);
	}

	/// <summary>Droppings were added ("sh"/"4"): the new ones are kept and shown.</summary>
	public static void UpdData(JSONObject respData) {
		AddDatas(respData);
	}

	/// <summary>A dropping was thrown away.</summary>
	public static void RemoveShit(ShitData data) {
		if (data == null) return;
		datas.RemoveAll(d => d.UUID == data.UUID);
		shits.Remove(data.UUID);
	}

	static void AddDatas(JSONObject respData) {
		if (!respData.RecdHasKey("std")) return;
		ArrayList list = respData.GetRecd<ArrayList>("std");
		foreach (Hashtable ht in list) {
			ShitData data = new ShitData();
			data.UUID = CommonUtils.GetVal<string>(ht, "uuid");
			data.userId = userId;
			data.posX = CommonUtils.GetVal<float>(ht, "px");
			data.posZ = CommonUtils.GetVal<float>(ht, "pz");
			if (CommonUtils.IsEmpty(data.UUID) || datas.Exists(d => d.UUID == data.UUID)) continue;
			datas.Add(data);
			if (Global.i.loc == Locale.Yard) BldShit(data);
		}
	}

	static void BldAll() {
		if (Global.i.loc != Locale.Yard) return;
		foreach (ShitData data in datas) BldShit(data);
	}

	static void BldShit(ShitData data) {
		if (shits.ContainsKey(data.UUID) && shits[data.UUID] != null) return;
		GameObject go = Store.i.GetGo("other/fbx/shit", Global.i.itemTier);
		go.name = "shit_" + data.UUID;
		if (go.GetComponents<Collider>().Length == 0) go.AddComponent<BoxCollider>();
		Shit shit = go.GetComponent<Shit>();
		if (shit == null) shit = go.AddComponent<Shit>();
		shit.dustData = data;
		go.transform.position = new Vector3(data.posX, House.i.GetDogYPos(), data.posZ);
		ItemManager.AddItem(shit);
		shits[data.UUID] = shit;
	}

	static void DelShit(string uuid) {
		Shit shit;
		if (uuid != null && shits.TryGetValue(uuid, out shit) && shit != null) shit.GC();
		if (uuid != null) shits.Remove(uuid);
	}
}
