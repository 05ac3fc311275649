/// <summary>
/// The game's texts, by screen and topic. Texts with {0}, {1}... are filled by string.Format.
/// </summary>
public static class LocalLang {

	/// <summary>The language these texts are in.</summary>
	public static MyLang myLang = MyLang.EN;

	public const string ACTIVITY_CONTENT = "Activity content";
	public const string ACTIVITY_START_AT = "Activity start at: {0}";
	public const string ACTIVITY_TOP_TIPS = "Activity top tips";
	public const string ADOPTION_REACH_MAX = "Adoption reach max";
	public const string AD_DETAIL = "Ad detail";
	public const string ALLOW_STRANGER_MSG = "Allow stranger msg";
	public const string BENEFIT_GIFT = "Benefit gift";
	public const string BUY_COMPLETE = "Buy complete";
	public const string BUY_NOT_PAID = "Buy not paid";
	public const string CANNOT_RESIGN = "Cannot resign";
	public const string CANNOT_TO_CHOOSE_BOAT = "Cannot to choose boat";
	public const string CANT_HARVEST_TREE_RESET = "Cant harvest tree reset";
	public const string CAN_BUY_ONCE = "Can buy once";
	public const string CHRIST_ACTIVITY_BOTTOM_TIPS1 = "Christ activity bottom tips1";
	public const string CHRIST_ACTIVITY_BOTTOM_TIPS2 = "Christ activity bottom tips2";
	public const string CHRIST_ACTIVITY_TIPS = "Christ activity tips";
	public const string CONTROL_FAILED = "Control failed";
	public const string DEL_FLOWER = "Del flower";
	public const string DRAGON_BOAT = "Dragon boat";
	public const string DRAGON_BOAT_COMMON_TIPS = "Dragon boat common tips: {0}";
	public const string DRAGON_BOAT_TIPS_1 = "Dragon boat tips 1";
	public const string DRAGON_BOAT_TIPS_2 = "Dragon boat tips 2";
	public const string DRAGON_BOAT_TIPS_3 = "Dragon boat tips 3";
	public const string DRAGON_BOAT_TIPS_4 = "Dragon boat tips 4";
	public const string DRAGON_BOAT_TIPS_5 = "Dragon boat tips 5";
	public const string DRAGON_BOAT_TIPS_6 = "Dragon boat tips 6";
	public const string DRAGON_BOAT_TIPS_7 = "Dragon boat tips 7";
	public const string EGG_CLICK_ME = "Egg click me";
	public const string EGG_HAVE = "Egg have: {0}";
	public const string EGG_NO_ENOUGH = "Egg no enough";
	public const string EGG_TITLE = "Egg title";
	public const string EXCHANGE_SUCCESS = "Exchange success: {0} {1}";
	public const string FAMILY_APPLY_ALREADY = "Family apply already";
	public const string FAMILY_APPLY_FAILED = "Family apply failed";
	public const string FAMILY_APPLY_LVL = "Family apply lvl: {0}";
	public const string FAMILY_APPLY_SUC = "Family apply suc";
	public const string FAMILY_BONE_JUANXIAN = "Family bone juanxian";
	public const string FAMILY_BUL_MODIFY_FAILED = "Family bul modify failed";
	public const string FAMILY_BUL_MODIFY_SUC = "Family bul modify suc";
	public const string FAMILY_CHOOSE_ONE = "Family choose one";
	public const string FAMILY_CLUB = "Family club";
	public const string FAMILY_CREATE = "Family create";
	public const string FAMILY_CREATE_BONE_LIMIT = "Family create bone limit";
	public const string FAMILY_CREATE_CONDITION = "Family create condition: {0} {1} {2}";
	public const string FAMILY_CREATE_CONDITION_TAG = "Family create condition tag";
	public const string FAMILY_CREATE_MONEY_LIMIT = "Family create money limit";
	public const string FAMILY_CREATE_NAME_NOT_NULL = "Family create name not null";
	public const string FAMILY_DECLARATION = "Family declaration";
	public const string FAMILY_DEL_MODIFY_FAILED = "Family del modify failed";
	public const string FAMILY_DEL_MODIFY_SUC = "Family del modify suc";
	public const string FAMILY_DEVICE_INS = "Family device ins";
	public const string FAMILY_DEVMRG = "Family devmrg";
	public const string FAMILY_DISMISS_SUC = "Family dismiss suc";
	public const string FAMILY_ENTER = "Family enter";
	public const string FAMILY_EXIT = "Family exit";
	public const string FAMILY_GONGGAO = "Family gonggao";
	public const string FAMILY_INPUT_BONENUM_TAG = "Family input bonenum tag";
	public const string FAMILY_INPUT_NAME_TAG = "Family input name tag";
	public const string FAMILY_JOININ = "Family joinin";
	public const string FAMILY_JUANXIAN_FAILED = "Family juanxian failed";
	public const string FAMILY_JUANXIAN_INS = "Family juanxian ins";
	public const string FAMILY_JUANXIAN_SUC = "Family juanxian suc";
	public const string FAMILY_JUANXIAN_TAG = "Family juanxian tag";
	public const string FAMILY_JUANXIAN_ZERO = "Family juanxian zero";
	public const string FAMILY_JUAN_TISHI = "Family juan tishi: {0}";
	public const string FAMILY_LEADER_LEAVE = "Family leader leave";
	public const string FAMILY_LEAVE = "Family leave";
	public const string FAMILY_LEAVE_DOGS = "Family leave dogs";
	public const string FAMILY_LEVEL_NOT_REACH = "Family level not reach: {0} {1}";
	public const string FAMILY_MEMBER_MGR = "Family member mgr";
	public const string FAMILY_MEMLOOK = "Family memlook";
	public const string FAMILY_MGR = "Family mgr";
	public const string FAMILY_My = "Family my";
	public const string FAMILY_NAME = "Family name";
	public const string FAMILY_NAME_EXITS = "Family name exits";
	public const string FAMILY_NAME_MODIFY_DES = "Family name modify des";
	public const string FAMILY_NAME_MODIFY_SUC = "Family name modify suc";
	public const string FAMILY_NOT_HAVE_MEM = "Family not have mem";
	public const string FAMILY_NO_AUTHORY = "Family no authory";
	public const string FAMILY_NO_BULLETIN = "Family no bulletin";
	public const string FAMILY_NO_DECLARTION = "Family no declartion";
	public const string FAMILY_SELF_JUANXIAN = "Family self juanxian";
	public const string FAMILY_SHESHI_MGR = "Family sheshi mgr";
	public const string FAMILY_SHOP = "Family shop";
	public const string FAMILY_SHOP_DES = "Family shop des";
	public const string FAMILY_STORAGE = "Family storage";
	public const string FAMILY_TREE_INFO_CONTENT = "Family tree info content";
	public const string FAMILY_TREE_INFO_TITLE = "Family tree info title";
	public const string FAMILY_UPLVL_FAILED = "Family uplvl failed";
	public const string FAMILY_UPLVL_SUC = "Family uplvl suc";
	public const string FAMILY_ZR_SUC = "Family zr suc";
	public const string FARM_CREAT = "Farm creat";
	public const string FIREWORKTIP = "Fireworktip";
	public const string FIRST_PAGE = "First page";
	public const string FLOWER = "Flower";
	public const string FORBID_STRANGER_MSG = "Forbid stranger msg";
	public const string FRIEND_COUNT_REACH_MAX = "Friend count reach max: {0}";
	public const string GAME_INFO = "Game info: {0} {1} {2}";
	public const string GET_AWARD_TO_CHOOSE = "Get award to choose";
	public const string GET_MORE = "Get more";
	public const string GET_OUT = "Get out";
	public const string HARVEST = "Harvest";
	public const string HARVEST_ONLY_WATER_MEMBER = "Harvest only water member";
	public const string HARVEST_SUCCESS = "Harvest success: {0}";
	public const string HAS_GET_BOAT_AWARD = "Has get boat award";
	public const string HOURS_CAN_ADD_BEAUTY = "Hours can add beauty: {0}";
	public const string HOURS_CAN_TICKET_BEAUTY = "Hours can ticket beauty: {0}";
	public const string INPUT_CODE_HERE = "Input code here";
	public const string ITEM_NUM = "Item num: {0} {1}";
	public const string LACK_OF_RMB = "Lack of rmb";
	public const string LACK_OF_RMB_FOR_BEAUTY_PARK = "Lack of rmb for beauty park";
	public const string LACK_OF_TICKETS_FOR_BEAUTY_HOUSE = "Lack of tickets for beauty house";
	public const string LATER_TO_CHOOSE_BOAT = "Later to choose boat: {0}";
	public const string LIU_YI_ACTIVITY_CONTENT = "Liu yi activity content";
	public const string LVS_NEW_CONTENT = "Lvs new content";
	public const string MID_AUTUMN = "Mid autumn";
	public const string MODIFY = "Modify";
	public const string NEED_PAY_POINT = "Need pay point: {0}";
	public const string NEW_ACTIVITY_BOTTOM_TIPS2 = "New activity bottom tips2";
	public const string NEW_ACTIVITY_BOTTOM_TIPS3 = "New activity bottom tips3: {0}";
	public const string NEW_ACTIVITY_BOTTOM_TIPS4 = "New activity bottom tips4";
	public const string NEW_ACTIVITY_TIPS = "New activity tips";
	public const string NEW_EVENT = "New event";
	public const string NEW_PACKAGE = "New package";
	public const string NEXT_PAGE = "Next page";
	public const string NEXT_WATER_HINT = "Next water hint: {0}";
	public const string NORMAL_ACTIVITY_BOTTOM_TIPS1 = "Normal activity bottom tips1";
	public const string NORMAL_ACTIVITY_TIPS = "Normal activity tips";
	public const string NOT_OPEN_2_FLOOR = "Not open 2 floor";
	public const string NO_POWER_TO_WATER = "No power to water: {0}";
	public const string NO_STORAGE_CAPACITY = "No storage capacity";
	public const string NO_WATER_COUNT = "No water count: {0}";
	public const string OK = "Ok";
	public const string ONLINE_GET_AWARD = "Online get award: {0}";
	public const string ONLY_USED_MY_PETS = "Only used my pets";
	public const string PAINT_CANNOT_PLACE_AT_HOME = "Paint cannot place at home";
	public const string PAINT_CANNOT_PLACE_AT_YARD = "Paint cannot place at yard";
	public const string PHB_FAMILY_HEAD = "Phb family head";
	public const string PHB_FAMILY_NAME = "Phb family name";
	public const string PRE_PAGE = "Pre page";
	public const string PUBLISH = "Publish";
	public const string PUT_IN = "Put in";
	public const string QUICKLY_HARVEST_BONE = "Quickly harvest bone";
	public const string RECHARGE_BENEFIT = "Recharge benefit";
	public const string REPEAT_HARVESTED = "Repeat harvested";
	public const string REQUIRE_LEVEL_FOR_BEAUTY_PARK = "Require level for beauty park: {0}";
	public const string SALE_OUT = "Sale out";
	public const string SHENMIZHUFU = "Shenmizhufu";
	public const string SHOP = "Shop";
	public const string SOME_DAYS_LATER_START = "Some days later start: {0}";
	public const string STORAGE_REACH_MAX = "Storage reach max: {0}";
	public const string STORAGE_USE_LV = "Storage use lv: {0}";
	public const string SUCCESS_VOTE = "Success vote";
	public const string SWITCH_ACCOUNT_HINT_HUWEI = "Switch account hint huwei";
	public const string TIMELIMIT_ACTIVITY = "Timelimit activity";
	public const string TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS = "Timelimit activity new recharge tips: {0}";
	public const string TIMELIMIT_ACTIVITY_RECHARGE = "Timelimit activity recharge: {0}";
	public const string TIMELIMIT_ACTIVITY_TIME = "Timelimit activity time";
	public const string TIPS = "Tips";
	public const string TODAY_REMAIN_WATER_TIME = "Today remain water time: {0} {1}";
	public const string TODAY_TOTAL_ONLINE_TIME = "Today total online time: {0}";
	public const string TOTAL_DAY_TXT = "Total day txt: {0}";
	public const string TREE_WILL_RESET = "Tree will reset: {0}";
	public const string USE_PARTICLE_TIP = "Use particle tip: {0} {1}";
	public const string VIP = "Vip";
	public const string WATER = "Water";
	public const string WATER_CNT_ALL = "Water cnt all";
	public const string WATER_COUNT_ONE_DAY = "Water count one day: {0}";

	public static class ACTIVITY {
		public const string ACTIVITY_INTRO = "Activity intro";
		public const string ACTIVITY_ISNOT_OPEN = "Activity isnot open";
		public const string ACTIVITY_PERIOD = "Activity period";
		public const string BTN_HAVE_RECEIVE = "Btn have receive";
		public const string BTN_HAVE_REGISTER = "Btn have register";
		public const string BTN_RECEIVE = "Btn receive";
		public const string BTN_RECHARGE = "Btn recharge";
		public const string BTN_REGISTER = "Btn register";
		public const string RECHARGE_DIRECTION_1 = "Recharge direction 1";
		public const string RECHARGE_DIRECTION_2 = "Recharge direction 2";
		public const string RECHARGE_DIRECTION_3 = "Recharge direction 3";
		public const string RECHARGE_DIRECTION_4 = "Recharge direction 4";
		public const string REGISTER_DIRECTION_1 = "Register direction 1";
		public const string REGISTER_DIRECTION_2 = "Register direction 2";
	}

	public static class TaskConst {
		public const string TASK_BALL_CLICK = "Task ball click";
		public const string TASK_BALL_CLICK_DOUBLE = "Task ball click double";
		public const string TASK_BALL_MSG = "Task ball msg";
		public const string TASK_BALL_TEACH = "Task ball teach";
		public const string TASK_SETTLE_END_MSG = "Task settle end msg";
		public const string TASK_SETTLE_MID_MSG = "Task settle mid msg";
	}

	public static class CommConst {
		public const string GIFT_EMAIL_TITLE = "Gift email title";
		public const string INTER_NEED_1 = "Inter need 1";
		public const string INTER_NEED_2 = "Inter need 2";
		public const string INTER_NEED_3 = "Inter need 3";
		public const string ITEM_DES_ML_PREFIX = "Item des ml prefix: {0}";
		public const string NOT_ENOUGH = "Not enough";
		public const string PACK_BALLOON = "Pack balloon";
		public const string STR_BONE = "Str bone";
		public const string STR_CLICK_GET_MORE = "Str click get more";
		public const string STR_EXP = "Str exp";
		public const string STR_LEAF = "Str leaf";
		public const string STR_MONEY = "Str money";
		public const string STR_PROMPT = "Str prompt";
		public const string STR_TASK = "Str task";
	}

	public static class Park {
		public const string bFindBg = "B find bg";
		public const string bTkt = "B tkt";
		public const string beFrd = "Be frd";
		public const string end = "End";
		public const string findBg = "Find bg";
		public const string openBox = "Open box";
	}

	public static class UITxtConst {
		public const string BLACKLIST = "Blacklist";
		public const string BTNABOUTUS = "Btnaboutus";
		public const string BTNBUY = "Btnbuy";
		public const string BTNCANCEL = "Btncancel";
		public const string BTNCLOSE = "Btnclose";
		public const string BTNDOWNGAME = "Btndowngame";
		public const string BTNGOHOME = "Btngohome";
		public const string BTNHAOYOU = "Btnhaoyou";
		public const string BTNLOGOUT = "Btnlogout";
		public const string BTNMUSIC = "Btnmusic";
		public const string BTNOK = "Btnok";
		public const string BTNRUZHU = "Btnruzhu";
		public const string BTNSHARE = "Btnshare";
		public const string BTNSOUND = "Btnsound";
		public const string BTNTOUPIAO = "Btntoupiao";
		public const string BTNVISIT = "Btnvisit";
		public const string BTNWATCH = "Btnwatch";
		public const string REMINDME = "Remindme";
	}

	public static class NbInfo {
		public const string close = "Close";
		public const string salable = "Salable";
	}

	public static class PhbConst {
		public const string MY_PHB = "My phb";
		public const string MY_PHB_OUT_1000 = "My phb out 1000";
		public const string PHB_BEAUTY_CUP = "Phb beauty cup";
		public const string PHB_COINS = "Phb coins";
		public const string PHB_LEVEL = "Phb level";
		public const string PHB_LOVE = "Phb love";
		public const string PHB_NO = "Phb no";
		public const string PHB_NONE = "Phb none";
		public const string PHB_ORDER = "Phb order";
		public const string PHB_RENQI = "Phb renqi";
		public const string PHB_USER = "Phb user";
	}

	public static class FixUi {
		public const string tip_action1 = "Tip action1";
		public const string tip_action3 = "Tip action3";
		public const string tip_action4 = "Tip action4";
		public const string tip_action5 = "Tip action5";
		public const string tip_action6 = "Tip action6";
		public const string tip_bangding = "Tip bangding";
		public const string tip_buty = "Tip buty";
		public const string tip_buty_rank = "Tip buty rank";
		public const string tip_charts = "Tip charts";
		public const string tip_downstairs = "Tip downstairs";
		public const string tip_exitFarm = "Tip exit farm";
		public const string tip_find = "Tip find";
		public const string tip_home = "Tip home";
		public const string tip_lottery = "Tip lottery";
		public const string tip_market = "Tip market";
		public const string tip_opt = "Tip opt";
		public const string tip_park = "Tip park";
		public const string tip_room = "Tip room";
		public const string tip_task = "Tip task";
		public const string tip_upstairs = "Tip upstairs";
		public const string tip_yard = "Tip yard";
	}

	public static class BeautyPHBConst {
		public const string APPLYID = "Applyid";
		public const string MY_PHB = "My phb";
		public const string MY_TICKET = "My ticket";
		public const string ORDER = "Order";
		public const string TICKET = "Ticket";
		public const string TITLE = "Title";
		public const string USERNAME = "Username";
	}

	public static class Battle {
		public const string Battle_Buy = "Battle buy";
		public const string Battle_Check = "Battle check";
		public const string Battle_Down = "Battle down";
		public const string Battle_Equip = "Battle equip";
		public const string Battle_Upgrade = "Battle upgrade";
		public const string Battle_Use = "Battle use";
		public const string down_load_resource = "Down load resource";
	}

	public static class CHILDREN_ACTIVITY {
		public const string CHILDREN_SUCC_GET = "Children succ get: {0} {1}";
		public const string TAB_DUIHUAN = "Tab duihuan";
		public const string TAB_HUODONG = "Tab huodong";
	}

	public static class Market {
		public const string ADD = "Add";
		public const string BUY = "Buy";
		public const string CANCLEADD = "Cancleadd";
		public const string ITEM = "Item";
		public const string LOCKTIP = "Locktip";
		public const string MYADD = "Myadd";
		public const string MYREMOVE = "Myremove";
		public const string PET = "Pet";
		public const string SUCC_BUY = "Succ buy";
		public const string WILLADD = "Willadd";
	}

	public static class TreeConst {
		public const string BONE_NOT_ENOUGH = "Bone not enough";
		public const string COLOR_LEAF_COUNT = "Color leaf count: {0}";
		public const string DUIHUAN_BTN_TEXT = "Duihuan btn text";
		public const string SHAKE_TREE_BY_BONE_BUTTON = "Shake tree by bone button";
		public const string SHAKE_TREE_TIMES_LABEL = "Shake tree times label: {0} {1}";
		public const string START_PICK_BTN_TEXT = "Start pick btn text";
		public const string TREE_FRIEND_WATER_TIME_LABEL = "Tree friend water time label: {0} {1}";
		public const string TREE_MY_WATER_TIME_LABEL = "Tree my water time label: {0} {1}";
		public const string TREE_STAGE_BIG = "Tree stage big";
		public const string TREE_STAGE_MIDDLE = "Tree stage middle";
		public const string TREE_STAGE_SMALL = "Tree stage small";
		public const string WAIT_PICK_BTN_TEXT = "Wait pick btn text";
	}

	public static class Farm {
		public const string already_harvest = "Already harvest";
		public const string already_water = "Already water";
		public const string cannot_harvest = "Cannot harvest";
		public const string cannot_harvest_die = "Cannot harvest die";
		public const string fail_bug = "Fail bug";
		public const string fail_changeState = "Fail change state";
		public const string fail_chargeEarth = "Fail charge earth";
		public const string fail_fert = "Fail fert";
		public const string fail_getData = "Fail get data";
		public const string fail_harvest = "Fail harvest";
		public const string fail_plant = "Fail plant";
		public const string fail_remove = "Fail remove";
		public const string fail_unlockEarth = "Fail unlock earth";
		public const string grow_stage1 = "Grow stage1";
		public const string grow_stage2 = "Grow stage2";
		public const string grow_stage3 = "Grow stage3";
		public const string grow_stage4 = "Grow stage4";
		public const string grow_stage5 = "Grow stage5";
		public const string grow_stage6 = "Grow stage6";
		public const string grow_state1 = "Grow state1";
		public const string grow_state2 = "Grow state2";
		public const string grow_state3 = "Grow state3";
		public const string harvest_flower = "Harvest flower: {0}";
		public const string lackof_bone = "Lackof bone";
		public const string lackof_energy = "Lackof energy";
		public const string lackof_fert = "Lackof fert";
		public const string lackof_lvl = "Lackof lvl";
		public const string lackof_money = "Lackof money";
		public const string new_success_bug = "New success bug";
		public const string noneed_bug = "Noneed bug";
		public const string noneed_fert = "Noneed fert";
		public const string noneed_water = "Noneed water";
		public const string success_add_power = "Success add power";
		public const string success_fert = "Success fert: {0}";
		public const string success_plant = "Success plant";
		public const string success_water1 = "Success water1";
		public const string wait_harvest = "Wait harvest";
	}

	public static class TipsConst {
		public const string TIPS_BUTY_ADD = "Tips buty add";
		public const string TIPS_BUTY_RULE = "Tips buty rule";
		public const string TIPS_CAPTURE = "Tips capture";
		public const string TIPS_CARE_MACHIN = "Tips care machin";
		public const string TIPS_CITY_MSG = "Tips city msg";
		public const string TIPS_GET_BABY = "Tips get baby";
		public const string TIPS_GIFT_MSG = "Tips gift msg";
		public const string TIPS_INTER_MSG = "Tips inter msg";
		public const string TIPS_MSGS = "Tips msgs";
		public const string TIPS_SPORT_MSG = "Tips sport msg";
	}

	public static class Sport {
		public const string myCard = "My card";
	}

	public static class ConfirmUi {
		public const string lvTip = "Lv tip: {0} {1}";
		public const string payTip = "Pay tip";
		public const string rmbTip = "Rmb tip";
		public const string vipTip = "Vip tip: {0}";
	}

	public static class LoadUi {
		public const string progress = "Progress: {0}";
	}

	public static class LoginAct {
		public const string bind = "Bind";
		public const string bindOk = "Bind ok";
		public const string boy = "Boy";
		public const string device = "Device";
		public const string girl = "Girl";
		public const string id = "Id";
		public const string login = "Login";
		public const string loginErr = "Login err";
		public const string loginFalse = "Login false";
		public const string needIdPw = "Need id pw";
		public const string needNick = "Need nick";
		public const string nick = "Nick";
		public const string pw = "Pw";
		public const string reg = "Reg";
		public const string regErr = "Reg err";
		public const string regFalse = "Reg false";
		public const string regOk = "Reg ok: {0} {1}";
		public const string titleBind = "Title bind";
		public const string titleLogin = "Title login";
		public const string titleReg = "Title reg";
	}

	public static class BagUi {
		public const string buySuccess = "Buy success: {0}";
		public const string fullPaint = "Full paint";
		public const string loadPic = "Load pic";
	}

	public static class RMenuUi {
		public const string oBan = "O ban";
		public const string tip_dress = "Tip dress";
		public const string tip_feed = "Tip feed";
		public const string tip_paint = "Tip paint";
		public const string tip_shop = "Tip shop";
	}

} // LocalLang
