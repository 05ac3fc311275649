using System;
using UnityEngine;

/// <summary>
/// Base of the game's data objects (items, achievements), and the server-wide state the login
/// data brings: the server clock, the weather, which activities run and when.
/// </summary>
public class BaseData {

	/// <summary>House item categories, in the order of their item ids (0x701..., 0x702...).</summary>
	public enum HOUSE_TYPE {
		WALL,
		PLOT,
		FURNITURE,
		DECORATE,
		GROUND,
		DWELLING,
		OBJECT,
		BG,
	}

	/// <summary>Shop tabs an item belongs to (its sTypeIdx).</summary>
	public class SHOP_TYPE {
		public const int CLOTHES = ShopMgr.DRESS;
		public const int PAINT = ShopMgr.PAINT;
		public const int DECORATE = ShopMgr.YARD;
		public const int HOUSE11 = ShopMgr.HOUSE;
	}

	// ---- server clock ----

	private static DateTime serverTime = DateTime.Now;
	private static DateTime serverTimeAt = DateTime.Now;

	/// <summary>
	/// The server's clock: the last time the server told, moved on by the time passed here since.
	/// </summary>
	public static DateTime nowServerDateTime {
		get { return serverTime.Add(DateTime.Now - serverTimeAt); }
		set {
			serverTime = value;
			serverTimeAt = DateTime.Now;
		}
	}

	// ---- activities and weather (from the login data) ----

	/// <summary>The normal activity ("yyyy-MM-dd").</summary>
	public static string actStartTime = ProtocolConstants.MsgCmdData.ACT_START_TIME_VAL;
	public static string actEndTime = ProtocolConstants.MsgCmdData.ACT_END_TIME_VAL;

	/// <summary>The time-limited activity; empty when none is announced.</summary>
	public static string actLimitStartTime = string.Empty;
	public static string actLimitEndTime = string.Empty;

	public static bool actLottery;
	public static bool actPackage;
	public static bool IsBtyNew;
	/// <summary>The free-bone (rewarded video) offer is switched on by the server.</summary>
	public static bool FreeBoneVisible;
	public static bool isSnowing;

	/// <summary>
	/// Seeds and trees are offered (the spring activity); the item table drops them otherwise.
	/// </summary>
	public static bool isActSpringTime = true;

	/// <summary>The server clock is inside the normal activity's days (end day included).</summary>
	public static bool isActTime {
		get {
			if (CommonUtils.IsEmpty(actStartTime) || CommonUtils.IsEmpty(actEndTime)) return false;
			DateTime now = nowServerDateTime;
			return now >= CommonUtils.DateParse(actStartTime) && now < CommonUtils.DateParse(actEndTime).Date.AddDays(1);
		}
	}

} // BaseData
