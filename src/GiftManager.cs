using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the gifts: the ones that can be sent ("gl" of the "g" get reply) and those sent to the
/// owner of the room the player is in ("gd"). A gift waiting for the player shows on the door of
/// the player's own room; opening the door takes it in. Gift data is asked for on entering a room
/// and at most once a minute after that.
/// </summary>
public class GiftManager {
	private static GiftManager _i;
	public static GiftManager i { get { if (_i == null) _i = new GiftManager(); return _i; } }

	private const float ASK_SPAN = 60f;

	private Dictionary<string, BagItem> giftDict = new Dictionary<string, BagItem>();
	/// <summary>The gifts that can be sent, in the server's order.</summary>
	public List<BagItem> giftList = new List<BagItem>();
	/// <summary>Gifts sent to the room owner (fu, fn, i, idx, s).</summary>
	private List<Hashtable> recvGifts = new List<Hashtable>();
	private bool inRoom;
	private string roomUserId;
	private float lastAskTime = float.NegativeInfinity;

	/// <summary>The gift item of that id (its price, level and the pictures of its parts), null if unknown.</summary>
	public BagItem GetData(string itemId) {
		BagItem item;
		return itemId != null && giftDict.TryGetValue(itemId, out item) ? item : null;
	}

	/// <summary>Reply to the get request: the gift list and the gifts of the room owner asked about ("u").</summary>
	public void ParseGiftDatas(JSONObject json) {
		ArrayList gl = json.GetRecd<ArrayList>("gl");
		if (gl != null) {
			giftDict.Clear();
			giftList.Clear();
			foreach (Hashtable t in gl) {
				BagItem item = ParseGift(t);
				giftDict[item.sId] = item;
				giftList.Add(item);
			}
		}
		ArrayList gd = json.GetRecd<ArrayList>(ProtocolConstants.GiftData.DATA);
		if (gd != null && json.GetSend<string>(ProtocolConstants.GiftData.USER_ID) == roomUserId) {
			recvGifts.Clear();
			foreach (Hashtable t in gd) recvGifts.Add(t);
		}
		FreshDoorGift();
		if (GiftUI.i != null) GiftUI.i.FreshList();
	}

	/// <summary>A gift entry: i id, p price, c 1 when paid in rmb, l level, gp "tops|bottoms" part pictures (comma lists).</summary>
	private static BagItem ParseGift(Hashtable t) {
		BagItem item = new BagItem();
		item.sId = t.GetVal<string>(ProtocolConstants.GiftData.ITEM_ID);
		item.isGift = true;
		item.giftPrice = t.GetVal<int>("p");
		item.giftIsCash = t.GetVal<int>("c") == 1;
		item.giftLvl = t.GetVal<int>("l");
		string[] parts = (t.GetVal<string>(ProtocolConstants.GiftData.PARAM) ?? string.Empty).Split('|');
		item.giftTops = parts[0].Length == 0 ? null : parts[0].Split(',');
		item.giftBtms = parts.Length < 2 || parts[1].Length == 0 ? null : parts[1].Split(',');
		return item;
	}

	private void AskGifts() {
		lastAskTime = Time.time;
		GameUtils.SendMsg(ProtocolConstants.GiftData.MSG_VAL, ProtocolConstants.GiftData.CMD_GET, ProtocolConstants.GiftData.USER_ID, roomUserId);
	}

	/// <summary>Entering a room: its owner's gifts are asked for.</summary>
	public void OnRoom() {
		inRoom = true;
		roomUserId = Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId;
		AskGifts();
	}

	/// <summary>Asks again now (isNow) or when the last asking is a minute old; only inside a room.</summary>
	public void UpdatePerMin(bool isNow) {
		if (!inRoom) return;
		if (isNow || Time.time - lastAskTime >= ASK_SPAN) AskGifts();
	}

	public void LeaveRoom() {
		inRoom = false;
		recvGifts.Clear();
		House.i.doorGiftAct = false;
	}

	/// <summary>The first gift that waits for the player to take it in, null when none.</summary>
	private Hashtable WaitingGift() {
		if (!inRoom || !Global.i.IsMyRoom) return null;
		foreach (Hashtable g in recvGifts) {
			if (g.GetVal<int>(ProtocolConstants.GiftData.STATE) == ProtocolConstants.GiftData.STATE_GIVE) return g;
		}
		return null;
	}

	/// <summary>The door shows the gift while one waits.</summary>
	public void FreshDoorGift() {
		House.i.doorGiftAct = WaitingGift() != null;
	}

	/// <summary>Takes in the waiting gift; the reply (GiftAction, cmd 3) puts it in the bag.</summary>
	public void OpenDoor() {
		Hashtable g = WaitingGift();
		if (g == null) return;
		GameUtils.SendMsg(ProtocolConstants.GiftData.MSG_VAL, ProtocolConstants.GiftData.CMD_REC,
			ProtocolConstants.GiftData.FROM_USER_ID, g.GetVal<string>(ProtocolConstants.GiftData.FROM_USER_ID),
			ProtocolConstants.GiftData.ITEM_ID, g.GetVal<string>(ProtocolConstants.GiftData.ITEM_ID),
			"idx", g.GetVal<string>("idx"));
		g[ProtocolConstants.GiftData.STATE] = ProtocolConstants.GiftData.STATE_RECEVIED;
		FreshDoorGift();
	}

	/// <summary>The receiver's data is loaded (or failed to): the gift screen opens for them.</summary>
	public void VisitCallback(string id, object param) {
		GiftUI.Show((object[])param);
	}
}
