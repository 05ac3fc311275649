/// <summary>
/// The game's texts, by screen and topic. Texts with {0}, {1}... are filled by string.Format.
/// </summary>
public static class LocalLang {

	/// <summary>The language these texts are in.</summary>
	public static MyLang myLang = MyLang.EN;

	/// <summary>
	/// Every text in LocalLang is a compile-time const, so C# copies its value into each place that
	/// uses it; the text only changes where the code using it is rebuilt. Texts without a
	/// placeholder can be shown as they are, or passed through string.Format, which returns them
	/// unchanged because none of them holds a literal brace.
	/// </summary>
	public const string ACTIVITY_CONTENT = "Check in every day and recharge during the event to claim extra rewards. Rewards go straight to your bag.";
	/// <summary>
	/// One argument fills {0}, the moment the event begins, which the caller formats before it goes
	/// in.
	/// </summary>
	public const string ACTIVITY_START_AT = "The event starts at {0}.";
	public const string ACTIVITY_TOP_TIPS = "Limited-time event is on!";
	public const string ADOPTION_REACH_MAX = "You can't adopt any more pets.";
	public const string AD_DETAIL = "Summon now";
	public const string ALLOW_STRANGER_MSG = "Messages from strangers: allowed";
	public const string BENEFIT_GIFT = "Gift Packs";
	public const string BUY_COMPLETE = "You have bought this gift.";
	public const string BUY_NOT_PAID = "The payment did not go through. Nothing was bought.";
	public const string CANNOT_RESIGN = "You have already signed up.";
	/// <summary>
	/// The 18:00 cut-off is written into this text and again into DRAGON_BOAT_COMMON_TIPS, with no
	/// placeholder in either. A change to the hour has to be made in both texts so the two messages
	/// keep agreeing.
	/// </summary>
	public const string CANNOT_TO_CHOOSE_BOAT = "Boat picks close at 18:00. Come back tomorrow!";
	public const string CANT_HARVEST_TREE_RESET = "The tree has reset and can no longer be harvested.";
	public const string CAN_BUY_ONCE = "You can buy only one of these gifts.";
	public const string CHRIST_ACTIVITY_BOTTOM_TIPS1 = "Bound bones are spent first.";
	public const string CHRIST_ACTIVITY_BOTTOM_TIPS2 = "Prizes go straight to your bag.";
	public const string CHRIST_ACTIVITY_TIPS = "Christmas Lucky Wheel: spin to win Christmas prizes!";
	public const string CONTROL_FAILED = "Operation failed.";
	public const string DEL_FLOWER = "This item has expired and can't be renewed. Sell it?";
	public const string DRAGON_BOAT = "Dragon Boat";
	/// <summary>
	/// Takes one argument for {0}; the "\n" after it puts the rules on a second line of the label.
	/// </summary>
	public const string DRAGON_BOAT_COMMON_TIPS = "Dragon Boat Race: {0}\nEvery day, pick one of the 4 boats before 18:00. When the race is over, claim your prize by your boat's place.";
	/// <summary>
	/// One text per race day of the seven-race event. The seventh text drops the "race N of 7"
	/// wording, so code that builds the day's tip has to pick these constants by day rather than
	/// format a shared pattern.
	/// </summary>
	public const string DRAGON_BOAT_TIPS_1 = "Today is race 1 of 7.";
	public const string DRAGON_BOAT_TIPS_2 = "Today is race 2 of 7.";
	public const string DRAGON_BOAT_TIPS_3 = "Today is race 3 of 7.";
	public const string DRAGON_BOAT_TIPS_4 = "Today is race 4 of 7.";
	public const string DRAGON_BOAT_TIPS_5 = "Today is race 5 of 7.";
	public const string DRAGON_BOAT_TIPS_6 = "Today is race 6 of 7.";
	public const string DRAGON_BOAT_TIPS_7 = "Today is the last race!";
	public const string EGG_CLICK_ME = "Tap me!";
	/// <summary>
	/// {0} takes the count of eggs left, for example 3 gives "Eggs: 3".
	/// </summary>
	public const string EGG_HAVE = "Eggs: {0}";
	public const string EGG_NO_ENOUGH = "You have no eggs left.";
	public const string EGG_TITLE = "Crack the Egg";
	/// <summary>
	/// {1} comes before {0} in the text, so the first argument is shown after the "x" and the
	/// second one before it. For example, string.Format(EXCHANGE_SUCCESS, 5, "Ball") gives
	/// "Success! You got Ball x5.". Passing fewer than two arguments makes string.Format throw a
	/// FormatException.
	/// </summary>
	public const string EXCHANGE_SUCCESS = "Success! You got {1} x{0}.";
	public const string FAMILY_APPLY_ALREADY = "You are already in a club.";
	public const string FAMILY_APPLY_FAILED = "Application failed.";
	/// <summary>
	/// {0} takes the lowest level that can apply, for example 10 gives "You need level 10 or
	/// higher."
	/// </summary>
	public const string FAMILY_APPLY_LVL = "You need level {0} or higher.";
	public const string FAMILY_APPLY_SUC = "Application sent.";
	public const string FAMILY_BONE_JUANXIAN = "Bones to donate";
	public const string FAMILY_BUL_MODIFY_FAILED = "Failed to update the bulletin.";
	public const string FAMILY_BUL_MODIFY_SUC = "Bulletin updated.";
	public const string FAMILY_CHOOSE_ONE = "Please select one first.";
	public const string FAMILY_CLUB = "Clubs";
	public const string FAMILY_CREATE = "Create Club";
	public const string FAMILY_CREATE_BONE_LIMIT = "Not enough bones to create a club.";
	/// <summary>
	/// Fills three values in order: level, coins, then bones. For example,
	/// string.Format(FAMILY_CREATE_CONDITION, 10, 5000, 20) gives "Level 10, 5000 coins, 20 bones".
	/// It goes after the label FAMILY_CREATE_CONDITION_TAG.
	/// </summary>
	public const string FAMILY_CREATE_CONDITION = "Level {0}, {1} coins, {2} bones";
	public const string FAMILY_CREATE_CONDITION_TAG = "Requirements:";
	public const string FAMILY_CREATE_MONEY_LIMIT = "Not enough coins to create a club.";
	public const string FAMILY_CREATE_NAME_NOT_NULL = "Please enter a club name.";
	public const string FAMILY_DECLARATION = "Declaration";
	public const string FAMILY_DEL_MODIFY_FAILED = "Failed to update the declaration.";
	public const string FAMILY_DEL_MODIFY_SUC = "Declaration updated.";
	public const string FAMILY_DEVICE_INS = "Set how much a member must have donated to use each level of the storage and the shop.";
	public const string FAMILY_DEVMRG = "Facility Management";
	public const string FAMILY_DISMISS_SUC = "The club has been disbanded.";
	public const string FAMILY_ENTER = "Enter Club";
	public const string FAMILY_EXIT = "Leave";
	public const string FAMILY_GONGGAO = "Bulletin";
	public const string FAMILY_INPUT_BONENUM_TAG = "Enter the number of bones:";
	public const string FAMILY_INPUT_NAME_TAG = "Club name:";
	public const string FAMILY_JOININ = "Join";
	public const string FAMILY_JUANXIAN_FAILED = "Donation failed.";
	public const string FAMILY_JUANXIAN_INS = "Donated bones go to the club funds, which pay for club upgrades.";
	public const string FAMILY_JUANXIAN_SUC = "Donation successful";
	public const string FAMILY_JUANXIAN_TAG = "Donate";
	public const string FAMILY_JUANXIAN_ZERO = "Please enter how many bones to donate.";
	/// <summary>
	/// {0} takes the number of bones typed in, for example 50 gives "Donate 50 bones to the club?".
	/// </summary>
	public const string FAMILY_JUAN_TISHI = "Donate {0} bones to the club?";
	public const string FAMILY_LEADER_LEAVE = "The leader can't leave the club. Hand over leadership first.";
	public const string FAMILY_LEAVE = "Are you sure you want to leave the club?";
	public const string FAMILY_LEAVE_DOGS = "Take your pets out of the club storage before leaving.";
	/// <summary>
	/// Takes two levels: {0} is the level needed and {1} is the club's level now. For example, (3,
	/// 2) gives "Needs club level 3. Your club is level 2."
	/// </summary>
	public const string FAMILY_LEVEL_NOT_REACH = "Needs club level {0}. Your club is level {1}.";
	public const string FAMILY_MEMBER_MGR = "Manage Members";
	public const string FAMILY_MEMLOOK = "Members";
	public const string FAMILY_MGR = "Club Management";
	public const string FAMILY_My = "My Club";
	public const string FAMILY_NAME = "Club Name";
	public const string FAMILY_NAME_EXITS = "That club name is already taken.";
	public const string FAMILY_NAME_MODIFY_DES = "Enter a new name for your club.";
	public const string FAMILY_NAME_MODIFY_SUC = "Club name changed.";
	public const string FAMILY_NOT_HAVE_MEM = "That player is not a member of the club.";
	public const string FAMILY_NO_AUTHORY = "You don't have permission to do that.";
	public const string FAMILY_NO_BULLETIN = "No bulletin yet.";
	public const string FAMILY_NO_DECLARTION = "No declaration yet.";
	/// <summary>
	/// Has no placeholder and ends in ": ", so the donated total is appended to it, for example
	/// FAMILY_SELF_JUANXIAN + 120 gives "My total donation: 120".
	/// </summary>
	public const string FAMILY_SELF_JUANXIAN = "My total donation: ";
	public const string FAMILY_SHESHI_MGR = "Facilities";
	public const string FAMILY_SHOP = "Club Shop";
	public const string FAMILY_SHOP_DES = "Buy items with bones. Some items need a higher club level.";
	public const string FAMILY_STORAGE = "Storage";
	/// <summary>
	/// The counts in this text (3 waterings, 30 minutes, 4 energy, 24 hours) are fixed words.
	/// Nothing here reads them from the config tables, so a change to those rules leaves this text
	/// unchanged.
	/// </summary>
	public const string FAMILY_TREE_INFO_CONTENT = "Members can water the club tree 3 times a day, once every 30 minutes. Each watering costs 4 energy. When the tree is fully grown, every member who watered it can harvest bones once. The tree resets 24 hours after it is fully grown.";
	public const string FAMILY_TREE_INFO_TITLE = "Club Tree";
	public const string FAMILY_UPLVL_FAILED = "Upgrade failed.";
	public const string FAMILY_UPLVL_SUC = "Upgrade successful!";
	public const string FAMILY_ZR_SUC = "Leadership handed over.";
	public const string FARM_CREAT = "Create";
	public const string FIREWORKTIP = "Double-tap the fireworks to light them. You need an incense stick.";
	public const string FIRST_PAGE = "Home";
	public const string FLOWER = "Flowers";
	public const string FORBID_STRANGER_MSG = "Messages from strangers: blocked";
	/// <summary>
	/// {0} takes the largest number of friends allowed, for example 50 gives "Your friend list is
	/// full (50 max).".
	/// </summary>
	public const string FRIEND_COUNT_REACH_MAX = "Your friend list is full ({0} max).";
	/// <summary>
	/// Takes three arguments, nickname, level and last login, each on its own line because of the
	/// two "\n" breaks.
	/// </summary>
	public const string GAME_INFO = "Welcome back, {0}!\nLevel: {1}\nLast login: {2}";
	public const string GET_AWARD_TO_CHOOSE = "Claim your prize from the last race before you pick a new boat.";
	public const string GET_MORE = "More";
	public const string GET_OUT = "Take Out";
	public const string HARVEST = "Harvest";
	public const string HARVEST_ONLY_WATER_MEMBER = "Only members who watered the tree can harvest it.";
	public const string HARVEST_SUCCESS = "Harvested! You got {0} bones.";
	public const string HAS_GET_BOAT_AWARD = "You have already claimed this prize.";
	public const string HOURS_CAN_ADD_BEAUTY = "Sign-up opens in {0} hours.";
	public const string HOURS_CAN_TICKET_BEAUTY = "Voting opens in {0} hours.";
	public const string INPUT_CODE_HERE = "Enter your code here";
	/// <summary>
	/// Writes the name ({1}) before the count ({0}) and ends with "\n". Appending one formatted
	/// copy per item therefore lists one item per line, for example (2, "Bone") then (1, "Ball")
	/// gives "Bone x2\nBall x1\n".
	/// </summary>
	public const string ITEM_NUM = "{1} x{0}\n";
	public const string LACK_OF_RMB = "Not enough bones.";
	public const string LACK_OF_RMB_FOR_BEAUTY_PARK = "You need 20 bones to sign up.";
	public const string LACK_OF_TICKETS_FOR_BEAUTY_HOUSE = "You have no votes left.";
	/// <summary>
	/// {0} takes the minutes still to wait, for example 15 gives "You can pick a boat again in 15
	/// min.".
	/// </summary>
	public const string LATER_TO_CHOOSE_BOAT = "You can pick a boat again in {0} min.";
	public const string LIU_YI_ACTIVITY_CONTENT = "Happy Children's Day! During the event, earn event points by checking in, staying online and recharging, then exchange them for great prizes.";
	public const string LVS_NEW_CONTENT = "Message";
	public const string MID_AUTUMN = "Mid-Autumn Festival";
	public const string MODIFY = "Edit";
	/// <summary>
	/// {0} takes the bones that must be recharged during the event before the item can be bought.
	/// </summary>
	public const string NEED_PAY_POINT = "Recharge {0} bones during the event to buy this.";
	public const string NEW_ACTIVITY_BOTTOM_TIPS2 = "Prizes go straight to your bag.";
	public const string NEW_ACTIVITY_BOTTOM_TIPS3 = "Event time: {0}";
	/// <summary>
	/// The 60-bone cost is written into this text and into NORMAL_ACTIVITY_BOTTOM_TIPS1 as fixed
	/// words, not as a placeholder.
	/// </summary>
	public const string NEW_ACTIVITY_BOTTOM_TIPS4 = "Every spin costs 60 bones. Bound bones are spent first.";
	public const string NEW_ACTIVITY_TIPS = "Event Lucky Wheel: spin for limited-time prizes!";
	public const string NEW_EVENT = "Club News";
	public const string NEW_PACKAGE = "Gift Pack";
	public const string NEXT_PAGE = "Next Page";
	/// <summary>
	/// {0} takes the time left, already turned into text by the caller.
	/// </summary>
	public const string NEXT_WATER_HINT = "Next watering in {0}";
	public const string NORMAL_ACTIVITY_BOTTOM_TIPS1 = "Every spin costs 60 bones and always wins a prize.";
	public const string NORMAL_ACTIVITY_TIPS = "Lucky Wheel: spin to win a prize!";
	public const string NOT_OPEN_2_FLOOR = "The second floor isn't open yet.";
	/// <summary>
	/// {0} takes the energy one watering costs.
	/// </summary>
	public const string NO_POWER_TO_WATER = "Watering needs {0} energy.";
	public const string NO_STORAGE_CAPACITY = "Storage is full.";
	/// <summary>
	/// {0} takes the daily watering limit; WATER_COUNT_ONE_DAY shows the same number in a refusal
	/// message.
	/// </summary>
	public const string NO_WATER_COUNT = "Up to {0} waterings a day";
	public const string OK = "OK";
	public const string ONLINE_GET_AWARD = "Be online {0} min today";
	public const string ONLY_USED_MY_PETS = "This can only be used on your own pets.";
	public const string PACKAGE_NO_CODE = "There is no gift pack with this code.";
	public const string PACKAGE_OPENED = "This gift pack has been opened already.";
	public const string PAINT_CANNOT_PLACE_AT_HOME = "This item can't be placed in the room.";
	public const string PAINT_CANNOT_PLACE_AT_YARD = "This item can't be placed in the yard.";
	public const string PHB_FAMILY_HEAD = "Leader";
	public const string PHB_FAMILY_NAME = "Club";
	public const string PRE_PAGE = "Previous Page";
	/// <summary>
	/// LeaveMsgUI puts this on its OK button, which sends the typed message and closes the box.
	/// </summary>
	public const string PUBLISH = "Publish";
	public const string PUT_IN = "Store";
	public const string QUICKLY_HARVEST_BONE = "Harvest your bones before it resets!";
	public const string RECHARGE_BENEFIT = "Recharge Bonus";
	public const string REPEAT_HARVESTED = "You have already harvested this tree.";
	public const string REQUIRE_LEVEL_FOR_BEAUTY_PARK = "You need level {0} to sign up for the contest.";
	public const string SALE_OUT = "Sold Out";
	public const string SHENMIZHUFU = "Mystery Blessing";
	public const string SHOP = "Shop";
	public const string SOME_DAYS_LATER_START = "The event starts in {0} day(s).";
	public const string STORAGE_REACH_MAX = "Storage is at its largest size ({0} pets).";
	public const string STORAGE_USE_LV = "Storage unlocks at level {0}.";
	public const string SUCCESS_VOTE = "Vote cast!";
	public const string SWITCH_ACCOUNT_HINT_HUWEI = "To switch accounts, please use the Huawei account center.";
	public const string TIMELIMIT_ACTIVITY = "Events";
	public const string TIMELIMIT_ACTIVITY_NEW_RECHARGE_TIPS = "Bones recharged during the event: {0}";
	public const string TIMELIMIT_ACTIVITY_RECHARGE = "Recharge {0} bones";
	public const string TIMELIMIT_ACTIVITY_TIME = "Event time";
	public const string TIPS = "Tips";
	/// <summary>
	/// Takes the waterings left ({0}) and the daily limit ({1}), for example (1, 3) gives
	/// "Waterings left today: 1/3".
	/// </summary>
	public const string TODAY_REMAIN_WATER_TIME = "Waterings left today: {0}/{1}";
	public const string TODAY_TOTAL_ONLINE_TIME = "Online today: {0} min";
	public const string TOTAL_DAY_TXT = "Check in on {0} days";
	public const string TREE_WILL_RESET = "The tree resets in {0}";
	/// <summary>
	/// Takes two names in order, for example ("Rex", "Sparkles") gives "Rex already has an effect.
	/// Use Sparkles to replace it?".
	/// </summary>
	public const string USE_PARTICLE_TIP = "{0} already has an effect. Use {1} to replace it?";
	public const string VIP = "VIP";
	public const string WATER = "Water";
	public const string WATER_CNT_ALL = "The tree is already fully watered.";
	public const string WATER_COUNT_ONE_DAY = "You can water only {0} times a day.";

	/// <summary>
	/// Several texts in this group are pieces meant to be joined, not format patterns. They carry
	/// their own leading and trailing spaces, so they join without extra separators.
	/// </summary>
	public static class ACTIVITY {
		public const string ACTIVITY_INTRO = "Event Details";
		public const string ACTIVITY_ISNOT_OPEN = "The event is not open.";
		public const string ACTIVITY_PERIOD = "Event period: ";
		public const string BTN_HAVE_RECEIVE = "Claimed";
		public const string BTN_HAVE_REGISTER = "Checked In";
		public const string BTN_RECEIVE = "Claim";
		public const string BTN_RECHARGE = "Recharge";
		public const string BTN_REGISTER = "Check In";
		/// <summary>
		/// For example, RECHARGE_DIRECTION_1 + RECHARGE_DIRECTION_2 + "120" + RECHARGE_DIRECTION_3
		/// gives "Bones recharged during the event: 120 so far".
		/// </summary>
		public const string RECHARGE_DIRECTION_1 = "Bones recharged";
		public const string RECHARGE_DIRECTION_2 = " during the event: ";
		public const string RECHARGE_DIRECTION_3 = " so far";
		public const string RECHARGE_DIRECTION_4 = " or more";
		/// <summary>
		/// Joined around a count, for example REGISTER_DIRECTION_1 + 3 + REGISTER_DIRECTION_2 gives
		/// "Checked in on 3 day(s)".
		/// </summary>
		public const string REGISTER_DIRECTION_1 = "Checked in on ";
		public const string REGISTER_DIRECTION_2 = " day(s)";
	}

	public static class TaskConst {
		public const string TASK_BALL_CLICK = "Tap the ball!";
		public const string TASK_BALL_CLICK_DOUBLE = "Double-tap the ball!";
		public const string TASK_BALL_MSG = "Double-tap the ball to play with your pet.";
		public const string TASK_BALL_TEACH = "Tap the ball to bounce it back to your pet. Double-tap it again to stop playing.";
		public const string TASK_SETTLE_END_MSG = "Pick a run to start making coins.";
		public const string TASK_SETTLE_MID_MSG = "Coins collected! Tap the machine to start a new run.";
	}

	public static class CommConst {
		/// <summary>
		/// LeaveMsgUI writes this into its "txt_title" label when the box is first built.
		/// </summary>
		public const string GIFT_EMAIL_TITLE = "Leave Message";
		public const string INTER_NEED_1 = "Hunger";
		public const string INTER_NEED_2 = "Water";
		public const string INTER_NEED_3 = "Cleanliness";
		/// <summary>
		/// Starts with a space so it can be appended straight after an item description, for
		/// example description + string.Format(ITEM_DES_ML_PREFIX, 5) ends with " Charm +5".
		/// </summary>
		public const string ITEM_DES_ML_PREFIX = " Charm +{0}";
		public const string NOT_ENOUGH = "Not enough money";
		public const string PACK_BALLOON = "Balloons can only be put away in your own room.";
		/// <summary>
		/// LittleGameMgr.ShowBones writes this text, a space, then boneCount, for example a
		/// boneCount of 25 gives "Bones 25".
		/// </summary>
		public const string STR_BONE = "Bones";
		public const string STR_CLICK_GET_MORE = "Tap to load more";
		public const string STR_EXP = "EXP";
		public const string STR_LEAF = "Color Leaves";
		public const string STR_MONEY = "Coins";
		public const string STR_PROMPT = "Notice";
		public const string STR_TASK = "Tasks";
	}

	public static class Park {
		public const string bFindBg = "Enter an entry No.";
		/// <summary>
		/// Ends in ": " with no placeholder, so the vote count is appended to it; findBg and
		/// bFindBg are the prompts for the two kinds of number lookup.
		/// </summary>
		public const string bTkt = "Votes: ";
		public const string beFrd = "Friend request sent.";
		public const string end = "This is the end of the street.";
		public const string findBg = "Enter a house No.";
		public const string openBox = "Your pet is already on its way to a box.";
	}

	public static class UITxtConst {
		public const string BLACKLIST = "Blacklist";
		public const string BTNABOUTUS = "About Us";
		public const string BTNBUY = "Buy";
		/// <summary>
		/// LeaveMsgUI's cancel button shows this text and closes the box without sending anything.
		/// </summary>
		public const string BTNCANCEL = "Cancel";
		public const string BTNCLOSE = "Close";
		public const string BTNDOWNGAME = "Download Now";
		public const string BTNGOHOME = "Go Home";
		public const string BTNHAOYOU = "Friend";
		public const string BTNLOGOUT = "Log Out";
		public const string BTNMUSIC = "Music";
		public const string BTNOK = "OK";
		public const string BTNRUZHU = "Move In";
		public const string BTNSHARE = "Share";
		public const string BTNSOUND = "Sound";
		public const string BTNTOUPIAO = "Vote";
		public const string BTNVISIT = "Visit";
		public const string BTNWATCH = "View";
		public const string REMINDME = "Don't show again";
	}

	public static class NbInfo {
		public const string close = "Closed";
		public const string salable = "For sale";
	}

	public static class PhbConst {
		/// <summary>
		/// Ends in ": " and the rank is appended to it. MY_PHB_OUT_1000 can be appended in place of
		/// a number, giving "My rank: not in the top 1000".
		/// </summary>
		public const string MY_PHB = "My rank: ";
		public const string MY_PHB_OUT_1000 = "not in the top 1000";
		public const string PHB_BEAUTY_CUP = "Beauty Cups";
		public const string PHB_COINS = "Coins";
		public const string PHB_LEVEL = "Level";
		public const string PHB_LOVE = "Love";
		public const string PHB_NO = "ID";
		public const string PHB_NONE = "None";
		public const string PHB_ORDER = "Rank";
		public const string PHB_RENQI = "Popularity";
		public const string PHB_USER = "Player";
	}

	public static class FixUi {
		public const string tip_action1 = "Water";
		public const string tip_action3 = "Catch Bugs";
		public const string tip_action4 = "Harvest";
		public const string tip_action5 = "Remove";
		public const string tip_action6 = "Seeds";
		public const string tip_bangding = "Bind Account";
		public const string tip_buty = "Styling Contest";
		public const string tip_buty_rank = "Contest Ranking";
		public const string tip_charts = "Rankings";
		public const string tip_downstairs = "Downstairs";
		public const string tip_exitFarm = "Leave Farm";
		public const string tip_find = "Find";
		public const string tip_home = "Go Home";
		public const string tip_lottery = "Lucky Wheel";
		public const string tip_market = "Market";
		public const string tip_opt = "Settings";
		public const string tip_park = "Park";
		public const string tip_room = "Go to Room";
		public const string tip_task = "Tasks";
		public const string tip_upstairs = "Upstairs";
		public const string tip_yard = "Go to Yard";
	}

	public static class BeautyPHBConst {
		public const string APPLYID = "Entry No.";
		public const string MY_PHB = "My rank: ";
		public const string MY_TICKET = "My votes: ";
		public const string ORDER = "Rank";
		public const string TICKET = "Votes";
		public const string TITLE = "Contest Ranking";
		public const string USERNAME = "Player";
	}

	public static class Battle {
		public const string Battle_Buy = "Buy";
		public const string Battle_Bag = "Battle bag";
		public const string Battle_Check = "View";
		public const string Battle_Down = "Unequip";
		public const string Battle_Equip = "Equip";
		public const string Battle_Upgrade = "Enhance";
		public const string Battle_Use = "Use";
		public const string down_load_resource = "Resources are still downloading. Please wait.";
	}

	public static class CHILDREN_ACTIVITY {
		/// <summary>
		/// Uses the same argument order as EXCHANGE_SUCCESS: the count is the first argument and is
		/// shown after "x", the name is the second and shown first.
		/// </summary>
		public const string CHILDREN_SUCC_GET = "You got {1} x{0}!";
		public const string TAB_DUIHUAN = "Exchange";
		public const string TAB_HUODONG = "Event";
	}

	public static class Market {
		public const string ADD = "Sell";
		public const string BUY = "Buy";
		public const string CANCLEADD = "Cancel";
		public const string ITEM = "Items";
		public const string LOCKTIP = "Bound bones can't be used in the market.";
		public const string MYADD = "My Listings";
		public const string MYREMOVE = "Taken Down";
		public const string PET = "Pets";
		public const string SUCC_BUY = "Purchase successful!";
		public const string WILLADD = "Sell an Item";
	}

	public static class TreeConst {
		public const string BONE_NOT_ENOUGH = "Not enough bones.";
		/// <summary>
		/// {0} takes the number of color leaves held.
		/// </summary>
		public const string COLOR_LEAF_COUNT = "Color leaves: {0}";
		public const string DUIHUAN_BTN_TEXT = "Exchange";
		public const string FRUIT_TEXT = "The tree bears fruit. Pick it?";
		public const string GOLD_FRUIT_TEXT = "The tree bears a golden fruit. Pick it?";
		public const string SHAKE_TREE_BY_BONE_BUTTON = "Shake with Bones";
		/// <summary>
		/// Takes shakes used ({0}) and shakes allowed ({1}), for example (2, 5) gives "Shakes:
		/// 2/5". The two watering labels below follow the same "{0}/{1}" pattern.
		/// </summary>
		public const string SHAKE_TREE_TIMES_LABEL = "Shakes: {0}/{1}";
		public const string START_PICK_BTN_TEXT = "Pick Now";
		public const string TREE_FRIEND_WATER_TIME_LABEL = "Friends' waterings: {0}/{1}";
		public const string TREE_MY_WATER_TIME_LABEL = "My waterings: {0}/{1}";
		public const string TREE_STAGE_BIG = "Big Tree";
		public const string TREE_STAGE_MIDDLE = "Young Tree";
		public const string TREE_STAGE_SMALL = "Sapling";
		public const string WAIT_PICK_BTN_TEXT = "Later";
	}

	public static class Farm {
		public const string already_harvest = "This plant has already been harvested.";
		public const string already_water = "It has already been watered.";
		public const string cannot_harvest = "It isn't ready to harvest yet.";
		public const string cannot_harvest_die = "This plant is dead and can't be harvested.";
		public const string fail_bug = "Failed to catch the bugs.";
		public const string fail_changeState = "Failed to update the plant.";
		public const string fail_chargeEarth = "Failed to renew the plot.";
		public const string fail_fert = "Fertilizing failed.";
		public const string fail_getData = "Failed to load the farm.";
		public const string fail_harvest = "Harvest failed.";
		public const string fail_plant = "Planting failed.";
		public const string fail_remove = "Failed to remove the plant.";
		public const string fail_unlockEarth = "Failed to unlock the plot.";
		/// <summary>
		/// The six growth stages are separate constants. grow_state1 to grow_state3 name the
		/// plant's needs (water, bugs, fertilizer), not its stage.
		/// </summary>
		public const string grow_stage1 = "Seedling";
		public const string grow_stage2 = "Half-grown";
		public const string grow_stage3 = "Mature";
		public const string grow_stage4 = "Ready to harvest";
		public const string grow_stage5 = "Growing";
		public const string grow_stage6 = "Ripe";
		public const string grow_state1 = "Needs water";
		public const string grow_state2 = "Has bugs";
		public const string grow_state3 = "Needs fertilizer";
		/// <summary>
		/// {0} takes the harvest list, which goes on the line after the heading because of the
		/// "\n".
		/// </summary>
		public const string harvest_flower = "You harvested:\n{0}";
		public const string lackof_bone = "Not enough bones.";
		public const string lackof_energy = "Not enough energy.";
		public const string lackof_fert = "This plot has lost its fertility. Renew it first.";
		public const string lackof_lvl = "Your level is too low to unlock this plot.";
		public const string lackof_money = "Not enough coins.";
		public const string new_success_bug = "Bugs caught!";
		public const string noneed_bug = "There are no bugs to catch.";
		public const string noneed_fert = "This plant doesn't need fertilizer.";
		public const string noneed_water = "This plant doesn't need water.";
		public const string success_add_power = "Plot renewed!";
		/// <summary>
		/// Takes four arguments as two amount and name pairs, for example (10, "EXP", 5, "Coins")
		/// gives "Fertilized! +10 EXP, +5 Coins".
		/// </summary>
		public const string success_fert = "Fertilized! +{0} {1}, +{2} {3}";
		public const string success_plant = "Planted!";
		public const string success_water1 = "Watered!";
		public const string wait_harvest = "Harvesting, please wait a moment.";
	}

	public static class TipsConst {
		public const string TIPS_BUTY_ADD = "Sign up for the contest";
		public const string TIPS_BUTY_RULE = "Contest Rules";
		public const string TIPS_CAPTURE = "Screenshot";
		public const string TIPS_CARE_MACHIN = "Care Robot";
		public const string TIPS_CITY_MSG = "City News";
		public const string TIPS_GET_BABY = "Puppies";
		public const string TIPS_GIFT_MSG = "Gifts";
		public const string TIPS_INTER_MSG = "Interactions";
		public const string TIPS_MSGS = "Messages";
		public const string TIPS_SPORT_MSG = "Sports";
	}

	public static class Sport {
		public const string myCard = "This is your own card.";
	}

	public static class InterUi {
		public const string BABY = "Ask for a baby";
		public const string CANCEL = "Take the offer back";
		public const string GIFT_GB = "Confession gift";
		public const string GIFT_QH = "Proposal gift";
		public const string INTER = "Interact";
		public const string REMOVE = "End the relation";
	}

	public static class ConfirmUi {
		/// <summary>
		/// Takes the level needed ({0}) and the player's level ({1}), for example (8, 5) gives
		/// "Needs level 8. You are level 5.".
		/// </summary>
		public const string lvTip = "Needs level {0}. You are level {1}.";
		public const string payTip = "Not enough coins.";
		public const string rmbTip = "Not enough bones.";
		public const string vipTip = "Needs VIP {0}.";
	}

	public static class LoadUi {
		/// <summary>
		/// LoadUi fills {0} with Mathf.FloorToInt(progress * 100). Progress is capped at 0.99, so
		/// this shows at most 99%, for example a progress of 0.456 gives "Loading... 45%".
		/// </summary>
		public const string progress = "Loading... {0}%";
	}

	public static class LoginAct {
		public const string bind = "Bind";
		public const string bindOk = "Your account is bound. Log in with your account and password from now on.";
		public const string boy = "Boy";
		public const string device = "Quick Start";
		public const string girl = "Girl";
		public const string id = "Account";
		public const string login = "Log In";
		public const string loginErr = "Login failed. Please try again later.";
		public const string loginFalse = "Wrong account or password.";
		public const string needIdPw = "Please enter your account and password.";
		public const string needNick = "Please enter a nickname.";
		public const string nick = "Nickname";
		public const string pw = "Password";
		public const string reg = "Register";
		public const string regErr = "Registration failed. Please try again later.";
		public const string regFalse = "Registration failed. Try another account name.";
		/// <summary>
		/// Takes the new account ({0}) and password ({1}); the two spaces before "Password" are
		/// part of the text.
		/// </summary>
		public const string regOk = "Registered! Account: {0}  Password: {1}";
		public const string titleBind = "Bind Account";
		public const string titleLogin = "Log In";
		public const string titleReg = "New Account";
	}

	public static class BagUi {
		/// <summary>
		/// {0} takes the name of the item just bought.
		/// </summary>
		public const string buySuccess = "You bought {0}!";
		public const string fullPaint = "There is no free space for this item.";
		public const string loadPic = "The picture is still loading.";
	}

	public static class RMenuUi {
		/// <summary>
		/// Texts of the tool menu: oBan is a refusal message, and the tip_ texts name the menu's
		/// buttons.
		/// </summary>
		public const string oBan = "You can only decorate your own home.";
		public const string tip_dress = "Dress Up";
		public const string tip_feed = "Feed";
		public const string tip_paint = "Decorate";
		public const string tip_shop = "Shop";
	}

} // LocalLang
