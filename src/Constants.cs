using UnityEngine;

/// <summary>
/// The game's fixed numbers: screen size, object layers, level and VIP tables, prices, limits
/// and refresh times; and a few switches the game sets while running (sound, last ball spot).
/// </summary>
public class Constants {

	// ---- screen ----
	/// <summary>The size the GUI is laid out for (3:2).</summary>
	public const float CST_GAME_WIDTH = 960f;
	public const float CST_GAME_HEIGHT = 640f;
	/// <summary>Height the GUI lays its top rows from.</summary>
	public static float gameHeight = CST_GAME_HEIGHT;

	// ---- layers of scene objects ----
	public const int LAYER_BG = 8;
	public const int LAYER_FLOOR = 9;
	public const int LAYER_GROUND = 10;
	public const int LAYER_BLOCK = 11;
	public const int LAYER_DOG = 12;
	public const int LAYER_ITEM = 13;
	public const int LAYER_DRAG = 14;
	public const int LAYER_TEMP1 = 15;
	/// <summary>Animation layer of the synchronous (chest opening) animations.</summary>
	public const int LAYER_SYNC = 16;

	// ---- switches ----
	public static bool isMusicOn = true;
	public static bool isEffectOn = true;
	/// <summary>The festival dress of the park and street.</summary>
	public static bool isFest = false;
	/// <summary>The old dog game (houses bought as rooms); this is the cat game.</summary>
	public static bool isDogGame = false;
	/// <summary>The server caches user data: experience and ids are sent as totals.</summary>
	public static bool userCache = true;
	/// <summary>Address of the separate login server for platform logins; empty: none.</summary>
	public static string loginServer = string.Empty;
	public static string innerVer = "1.0.0";

	/// <summary>Where the last ball was thrown from.</summary>
	public static Vector3 playBallPos = Vector3.zero;
	/// <summary>The ball only for show (a pet does not chase it).</summary>
	public const string BALL_ID_CANT_PLAY = "20100002";

	// ---- users ----
	/// <summary>User number of the game's own NPC player.</summary>
	public const int NPC_NID = 1;

	/// <summary>Total experience needed for each level: level n needs EXP_VALS[n - 1].</summary>
	public static readonly int[] EXP_VALS = {
		0, 50, 120, 210, 320, 450, 600, 770, 960, 1170,
		1400, 1650, 1920, 2210, 2520, 2850, 3200, 3570, 3960, 4370,
		4800, 5250, 5720, 6210, 6720, 7250, 7800, 8370, 8960, 9570,
		10200, 10850, 11520, 12210, 12920, 13650, 14400, 15170, 15960, 16770,
		17600, 18450, 19320, 20210, 21120, 22050, 23000, 23970, 24960, 25970,
		27000, 28050, 29120, 30210, 31320, 32450, 33600, 34770, 35960, 37170,
	};

	/// <summary>VIP value (paid bones) needed for each VIP level 0..10.</summary>
	public static readonly int[] VIP_VAL_ARR = { 0, 10, 100, 300, 500, 1000, 2000, 5000, 10000, 20000, 50000 };

	// ---- power ----
	/// <summary>Minutes between two power refills asked from the server.</summary>
	public const int ADD_POWER_TIME = 10;
	/// <summary>Power a coin collect costs at home, and when visiting.</summary>
	public const int USE_POWER_ONCE = 1;
	public const int USE_POWER_TWO = 2;

	/// <summary>Hunger, water and cleanliness a pet needs before it can play with others.</summary>
	public static readonly int[] INTER_NEED_PROP_VAL = { 30, 30, 30 };

	// ---- pets ----
	public const int MAX_DOG_CNT = 12;
	public const int MAX_FIRST_FLOOR_DOG_CNT = 6;
	public const int MAX_SEC_FLOOR_DOG_CNT = 6;
	public const int MAX_STORAGE_DOG_CNT = 30;

	// ---- selling and renewing items ----
	/// <summary>Sale prices: { toys and use items, everything else }.</summary>
	public static readonly int[] saleRmbPrice = { 1, 2 };
	public static readonly int[] saleGamePrice = { 10, 50 };
	/// <summary>A renewal costs this part of the shop price (VIP 7 and up pay less).</summary>
	public const float renewPer = 0.3f;
	public const float renewPerVIP7 = 0.2f;

	// ---- tree ----
	/// <summary>Waterings each tree level takes.</summary>
	public static readonly int[] TREE_EXP_VALUE = { 10, 20, 30, 40, 50, 60, 80, 100, 120, 150 };
	/// <summary>Levels each growth stage spans (small, middle, big).</summary>
	public static readonly int[] TREE_STAGE_WITH_LEVEL = { 3, 3, 4 };

	// ---- park and beauty street ----
	/// <summary>Level needed to vote in the beauty contest, and votes a day.</summary>
	public const int butyVoteLv = 5;
	public const int butyVoteCnt = 5;
	/// <summary>Digits of a house number in the park's search field.</summary>
	public const int parkFindLen = 7;
	/// <summary>Seconds the friend list, the passers-by and a visit's data are kept before asking again.</summary>
	public const float frdUpdTime = 60f;
	public const float pyUpdTime = 30f;
	public const float vstUpdTime = 30f;

	/// <summary>Seconds the painting arrows stay without a press.</summary>
	public const float paintHideTime = 3f;

} // Constants
