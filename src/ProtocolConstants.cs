/// <summary>
/// Collects the string keys, command codes, return codes, flag values and numeric limits the
/// program shares, as nested classes that hold constants and no methods. Most nested classes derive
/// from MsgCmdData, so a name such as DogData.GAME_ID reaches a common key, and a constant
/// redeclared in a derived class hides the inherited one when read through that class. ActType and
/// CacheConst repeat, as separate literals, the MSG_VAL and DATA strings of many other classes, so
/// each pair stays equal only while both literals are edited together. Every member except
/// CookieConst.USE_COOKIE is const, so an assembly that reads one keeps the compiled-in value until
/// it is rebuilt; USE_COOKIE is a static bool, one writable value for the whole process, starting
/// true.
/// </summary>
public class ProtocolConstants {

    //数据
    //--------------------------------------------------------------------------//
    public class MsgCmdData {
        /// <summary>
        /// Common keys that every derived class inherits. C# compares strings with == ordinally and
        /// case-sensitively, so a key that differs from the text here only in case or padding does
        /// not match it.
        /// </summary>
        public const string GAME_ID = "game_id";
        //物品ID  根据PLAT_ID和MSG一同生成物品最终DB唯一标识到服务器的ID
        public const string ITEM_ID_DB = "item_id";
        /// <summary>
        /// CookieConst.PLATFORM is declared as this constant rather than as a copy, so the compiler
        /// keeps the two equal when this literal is edited.
        /// </summary>
        public const string PLATFORM = "plat";
        /// <summary>
        /// The same one-letter string is also MsgConstData.MSG_VAL and ActType.ACTTYPE_MSG, so a
        /// reader must know whether m is being read as this key or as a value.
        /// </summary>
        public const string MSG = "m";
        /// <summary>
        /// GameAttr, AutoCareMachine and OppoUserInfo each declare a MSG_CMD with this same string,
        /// so through those classes CMD and MSG_CMD name one key.
        /// </summary>
        public const string CMD = "cmd";

        //CLIENT NEW FLAG
        public const string CLIENT_NEW = "cnew"; //如果为用NEW 1 没有为OLD

        //FIRST NEW OLD
        public const string GET_TYPE = "gt";
        /// <summary>
        /// GET_TYPE takes one of these three strings; parsed as int they give 1 to 3, while string
        /// comparison needs the exact text, so 01 matches none of them.
        /// </summary>
        public const string GET_TYPE_FIRST = "1";
        public const string GET_TYPE_NEW = "2";
        public const string GET_TYPE_OLD = "3";

        public const string RTN = "rm"; //消息返回类型
        /// <summary>
        /// Success is the string 0; a test against RTN_SUCC treats every other string, the empty
        /// one included, as not successful.
        /// </summary>
        public const string RTN_SUCC = "0";//消息返回类型成功
        /// <summary>
        /// The string c is also CoinData.MSG_VAL, UserData.BOX, DogData.CLEAN and Beauty.CLOTH, so
        /// what a c entry holds depends on which payload it is read from.
        /// </summary>
        public const string RTN_CNT = "c";

        /// <summary>
        /// RR_WELCOME_VAL, LOGOUT_VAL and NO_RET_VAL run 97, 98, 99; all three have two digits, so
        /// string order and numeric order agree for them.
        /// </summary>
        public const string RR_WELCOME_VAL = "97";
        public const string LOGOUT_VAL = "98";

        public const string NO_RET_VAL = "99";
        //server stoped
        public const string STOP_SERVER = "11003";
        public const string STOP_SERVER_MSG = "ssm";
        public const string TRY_CNT = "trycnt";

        //ERR HTTP
        public const string ERR_404 = "404";
        /// <summary>
        /// HTTP status codes held as text: 404 Not Found, 504 Gateway Timeout and 502 Bad Gateway.
        /// An int status must be turned into text before comparing, e.g. 504.ToString() equals
        /// ERR_504.
        /// </summary>
        public const string ERR_504 = "504";
        public const string ERR_502 = "502";
        //CREATE_TIME
        public const string GMT_CREATE = "g_c";
        //MODIFIED_TIME
        public const string GMT_MOIDFIED = "g_m";

        public const string UUID = "uuid";
        public const string COOKIE = "cookie";
        public const string CALL_BACK_FUNC = "call_back";

        // publish message server ip and port string 
        public const string MSG_SERVER = "msg_s";

        public const string CACHE_MSG = "cache_msg";
        /// <summary>
        /// CACHE_MSG uses 0 for false and 1 for true, whereas HandShakeData.USE_CACHE uses 1 for
        /// yes and 2 for no, so each flag must be read with its own pair of values.
        /// </summary>
        public const string CACHE_MSG_FALSE = "0";
        public const string CACHE_MSG_TRUE = "1";

        //同步缓存数据
        public const string SYNC_CACHE_DATA = "s_c_d";
        /// <summary>
        /// Only the true value is declared, so a check against it treats 0, an empty string and any
        /// other value alike as not true.
        /// </summary>
        public const string SYNC_CACHE_DATA_TURE = "1";

        //平台 USED FOR FROM TO PLAT
        public const string FROM_PLAT = "fp";
        /// <summary>
        /// FROM_PLAT codes are strings compared as text; FROM_PLAT_NONE is 0, and none of the codes
        /// is empty.
        /// </summary>
        public const string FROM_PLAT_NONE = "0";
        public const string FROM_PLAT_EDITOR = "3";

        //使用时 一个为 REFER 一个为 PLATFORM
        public const string FROM_PLAT_WEB = "5";
        public const string FROM_PLAT_WEB_RR = "6";
        public const string FROM_PLAT_WEB_SINA = "7";
        public const string FROM_PLAT_MM_SINA = "701";
        public const string FROM_PLAT_WEB_QQ = "201";

        public const string FROM_PLAT_ANDR_360 = "600";
        public const string FROM_PLAT_ANDR_MINU = "700";
        public const string FROM_PLAT_ANDR_HUAWEI = "800";

        /// <summary>
        /// The string 1 is also a command or flag value in many derived classes; it stands for this
        /// platform only when read under FROM_PLAT.
        /// </summary>
        public const string FROM_PLAT_IOS = "1";
        /// <summary>
        /// Because comparison is textual, 12.5 matches only 12.5 itself: 12.50, which parses to the
        /// same number, does not match, and 16.10 does not match FROM_PLAT_IOS_JP_L either.
        /// </summary>
        public const string FROM_PLAT_IOS_TW = "12.5";
        public const string FROM_PLAT_IOS_TW_L = "12.6";
        public const string FROM_PLAT_IOS_JP = "16";
        public const string FROM_PLAT_IOS_JP_L = "16.1";

        public const string FROM_PLAT_ANDR = "2";
        public const string FROM_PLAT_ANDR_MM = "8";
        public const string FROM_PLAT_ANDR_JUZI = "9";
        /// <summary>
        /// Same string as Plat91Data.MSG_VAL, while FROM_PLAT_ANDR_91 below is 11, so a 91 in a
        /// constant's name does not imply 91 as its value.
        /// </summary>
        public const string FROM_PLAT_ANDR_JUZI_TY = "91";
        public const string FROM_PLAT_ANDR_RR = "10";
        public const string FROM_PLAT_ANDR_91 = "11";
        public const string FROM_PLAT_ANDR_OPPO = "13";
        /// <summary>
        /// GG_TW is 15 and GG_JP below is 14; the declaration order does not follow the numbers.
        /// </summary>
        public const string FROM_PLAT_ANDR_GG_TW = "15";
        public const string FROM_PLAT_ANDR_GG_JP = "14";

        public const string FROM_PLAT_ANDR_17VEE = "400";

        /// <summary>
        /// Shares 1401 with FROM_PLAT_BAIDU below: a received 1401 matches both, and the two cannot
        /// stand as separate case labels in one switch, since C# rejects duplicate case labels.
        /// </summary>
        public const string FROM_PLAT_ANDR_BAIDU = "1401";
        public const string FROM_PLAT_ANDR_LENOVO = "1600";

        public const string FROM_PLAT_ANDR_QQ = "2700";

        /// <summary>
        /// The KR codes step by 10 from 200 to 230 and the US codes by 10 from 300 to 320; 200 is
        /// also CLIENT_FLAG_VAL, which sits under a different key.
        /// </summary>
        public const string FROM_PLAT_ANDR_KR = "200";
        public const string FROM_PLAT_IOS_KR = "210";
        public const string FROM_PLAT_IOS_KR_L = "220";
        public const string FROM_PLAT_ANDR_GG_KR = "230";

        public const string FROM_PLAT_ANDR_GG_US = "300";
        public const string FROM_PLAT_IOS_US = "310";
        public const string FROM_PLAT_IOS_US_L = "320";

        /// <summary>
        /// The PLG codes sit in three runs, 101 to 105, 121 to 124 and 161 to 163, with each _L or
        /// _N variant taking the number right after its base entry.
        /// </summary>
        public const string FROM_PLAT_PLG_IOS_DE = "101";
        public const string FROM_PLAT_PLG_IOS_EN = "102";
        public const string FROM_PLAT_PLG_IOS_EN_L = "103";
        public const string FROM_PLAT_PLG_IOS_ES = "104";
        public const string FROM_PLAT_PLG_IOS_ES_L = "105";

        public const string FROM_PLAT_PLG_ANDR_DE = "121";
        public const string FROM_PLAT_PLG_ANDR_DE_N = "122";
        public const string FROM_PLAT_PLG_ANDR_EN = "123";
        public const string FROM_PLAT_PLG_ANDR_ES = "124";

        public const string FROM_PLAT_PLG_WEB_DE = "161";
        public const string FROM_PLAT_PLG_WEB_EN = "162";
        public const string FROM_PLAT_PLG_WEB_ES = "163";

        /// <summary>
        /// BAIDU_YOUXI is 1400, one below the 1401 that FROM_PLAT_BAIDU and FROM_PLAT_ANDR_BAIDU
        /// share.
        /// </summary>
        public const string FROM_PLAT_BAIDU_YOUXI = "1400";
        public const string FROM_PLAT_BAIDU = "1401";

        /// <summary>
        /// Has no FROM_PLAT_ prefix but takes the same numeric-string form as the codes around it.
        /// </summary>
        public const string PLAT_MYCARD = "2500";

        //来自android
        public const string CLIENT_FLAG = "client_flag";
        /// <summary>
        /// Same text as FROM_PLAT_ANDR_KR; the key it is read under is what tells the two apart.
        /// </summary>
        public const string CLIENT_FLAG_VAL = "200";

        public const string NOW_SERVER_TIME = "now_server_time";
        //四种http访问的URL
        public const string HTTP_URL = "http_url";

        //SDK玩家ID
        public const string PLAT_ID = "pt_id";
        //SDK TOKEN
        public const string PLAT_TOKEN = "pt_token";
        //BACK ROOT VER
        public const string CUR_ROOT_VER = "cur_root_ver";

        //中奖后 RET_TYPE
        public const string WEATHER = "weather";
        /// <summary>
        /// WEATHER values are ints, unlike most values in this class, so a WEATHER entry read from
        /// text must be parsed before comparing; 0 is the none case and 1 to 3 the others.
        /// </summary>
        public const int WEATHER_NONE = 0;
        public const int WEATHER_SNOWING = 1;
        public const int WEATHER_RAINING = 2;
        public const int WEATHER_CLOUDY = 3;

        //活动 is showing
        public const string ACT_VIEW = "act_view";
        //show 1 , false 2
        public const int ACT_YES = 1;
        //show 1 , false 2
        public const int ACT_FALSE = 2;
        //活动开始时间
        public const string ACT_START_TIME = "act_start_time";
        //活动结束时间
        public const string ACT_END_TIME = "act_end_time";
        //活动开始时间
        public const string ACT_START_TIME_VAL = "2014-11-16";
        //活动结束时间
        public const string ACT_END_TIME_VAL = "2014-11-26";

        //活动开始时间
        public const string ACT_LIMIT_START_TIME = "act_limit_start";
        //活动结束时间
        public const string ACT_LIMIT_END_TIME = "act_limit_end";
        //活动开始时间
        public const string ACT_LIMIT_START_TIME_VAL = "2015-03-01";
        //活动结束时间
        public const string ACT_LIMIT_END_TIME_VAL = "2015-04-01";

        //活动 is showing
        public const string ACT_LOTTERY = "act_lottery";
        //show 1 , false 0 , but 1,0 ceche in android,so modified string 1 2
        public const string ACT_LOTTERY_YES = "1";

        //礼包 is showing
        public const string ACT_PACKAGE = "act_package";
        /// <summary>
        /// Only the yes value is declared, and it is the string 1, as with ACT_LOTTERY_YES, not the
        /// int 1 that ACT_YES uses.
        /// </summary>
        public const string ACT_PACKAGE_YES = "1";

        //客服电话-1
        //联通
        public const string UNICOM_OPEN = "unicom_open";
        /// <summary>
        /// Here YES is 0 and NO is 1, the reverse of the BTY_NEW and CHARTBOOST_OPEN pairs below,
        /// so a test must name the constant rather than assume 1 means yes.
        /// </summary>
        public const int UNICOM_OPEN_YES = 0;
        public const int UNICOM_OPEN_NO = 1;
        //电信
        public const string TELECOM_OPEN = "telecom_open";
        /// <summary>
        /// Same 0-for-yes, 1-for-no order as UNICOM_OPEN.
        /// </summary>
        public const int TELECOM_OPEN_YES = 0;
        public const int TELECOM_OPEN_NO = 1;
        //移动
        public const string MOBILE_OPEN = "mobile_open";
        /// <summary>
        /// Same order again; the three _OPEN flags in this block share it.
        /// </summary>
        public const int MOBILE_OPEN_YES = 0;
        public const int MOBILE_OPEN_NO = 1;

        //显示最新魅力PK活动空间
        public const string BTY_NEW = "bty_new";
        /// <summary>
        /// BTY_NEW uses 0 for no and 1 for yes, the opposite of the _OPEN flags above.
        /// </summary>
        public const int BTY_NEW_NO = 0;//不显示新魅力PK
        public const int BTY_NEW_YES = 1;

        //Chartboost vars
        public const string CHARTBOOST_OPEN = "cb_open";
        /// <summary>
        /// CHARTBOOST_OPEN also uses 1 for yes and 0 for no.
        /// </summary>
        public const int CHARTBOOST_OPEN_YES = 1;
        public const int CHARTBOOST_OPEN_NO = 0;
        public const string CHARTBOOST_MAX_CNT_DEVICE = "cb_max_cnt_device";
        /// <summary>
        /// Each cap is an int of 20 paired with a string key, so a count held as text must be
        /// parsed before comparing; for example 19 is below the cap and 20 equals it.
        /// </summary>
        public const int CHARTBOOST_MAX_CNT_DEVICE_VAL = 20;
        public const string CHARTBOOST_MAX_CNT_USERID = "cb_max_cnt_userid";
        public const int CHARTBOOST_MAX_CNT_USERID_VAL = 20;
        //Chartboost vars end
    }
    //--------------------------------------------------------------------------//

    //--------------------------------------------------------------------------//
    //数据
    public class PackageConst : MsgCmdData {
        /// <summary>
        /// RET_TYPE here is ret_type, while Beauty, EmailConst, GiftData and others use rt under
        /// the same constant name, so a reply read with another class's RET_TYPE finds no such
        /// entry.
        /// </summary>
        public const string RET_TYPE = "ret_type";
        /// <summary>
        /// Equals ActType.ACTTYPE_PACKAGE, as a separate literal.
        /// </summary>
        public const string MSG_VAL = "package";
        public const string CMD_OPEN = "1";

        public const string ID = "id";

        /// <summary>
        /// RET_TYPE_OPENED is 2 here, 1 in ChestsNewConst and 2 again in ChestsConst, so a return
        /// code has its meaning only within its own class.
        /// </summary>
        public const string RET_TYPE_NO_RECODE = "1";
        public const string RET_TYPE_OPENED = "2";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class PlatformData : MsgCmdData {
        /// <summary>
        /// Readable platform names, in contrast to the numeric FROM_PLAT codes of MsgCmdData; no
        /// code in this class maps one form to the other.
        /// </summary>
        public const string PLATFROM_WEB = "web";
        /// <summary>
        /// rr here and xl next are also RenrenData.MSG_VAL and SinaData.MSG_VAL, and qq below is
        /// QQData.MSG_VAL.
        /// </summary>
        public const string PLATFROM_WEB_RR = "rr";
        public const string PLATFROM_WEB_SINA = "xl";
        public const string PLATFROM_WEB_QQ = "qq";

        public const string PLATFROM_IOS_CN = "ios_cn";
        public const string PLATFROM_IOS_TW = "ios_tw";
        public const string PLATFROM_IOS_TW_L = "ios_tw_l";
        public const string PLATFROM_IOS_JP = "ios_jp";
        public const string PLATFROM_IOS_JP_L = "ios_jp_l";
        public const string PLATFROM_IOS_US = "ios_us";

        /// <summary>
        /// android equals RenrenPlat.ANDROID, and web above equals RenrenPlat.WEB, both as separate
        /// literals.
        /// </summary>
        public const string PLATFROM_ANDR = "android";
        public const string PLATFROM_IOS_KR = "ios_kr";
        public const string PLATFROM_ANDR_MM = "android_mm";
        public const string PLATFROM_ANDR_JUZI = "android_jz";
        public const string PLATFROM_ANDR_RR = "android_rr";
        public const string PLATFROM_ANDR_91 = "android_91";
        /// <summary>
        /// The JP entry is the bare android_GG, while TW, KR and US add a suffix; these values mix
        /// case, so android_gg would not match.
        /// </summary>
        public const string PLATFROM_ANDR_GG_JP = "android_GG";
        public const string PLATFROM_ANDR_GG_TW = "android_GG_TW";
        public const string PLATFROM_ANDR_GG_KR = "android_GG_KR";
        public const string PLATFROM_ANDR_GG_US = "android_GG_US";

        public const string PLATFROM_ANDR_17VEE = "android_17vee";
        /// <summary>
        /// These names use a PLAT_ prefix instead of PLATFROM_ but hold the same kind of value.
        /// </summary>
        public const string PLAT_ANDR_360 = "android_360";
        public const string PLAT_ANDR_MINU = "android_minu";
        public const string PLAT_ANDR_HUAWEI = "android_huawei";

        public const string PLATFROM_ANDR_KR = "android_kr";

        public const string PLATFROM_ANDR_OPPO = "android_oppo";

        public const string PLAT_ANDR_LENOVO = "android_lenovo";

        public const string PLAT_ANDR_BAIDU = "android_baidu";

        public const string PLAT_ANDR_QQ = "android_qq";

        /// <summary>
        /// Values here start with plg_, while PlgData.MSG_VAL is plg alone, so a prefix test for
        /// plg_ does not match that MSG_VAL.
        /// </summary>
        public const string PLATFROM_PLG_IOS_DE = "plg_ios_de";

        public const string PLATFROM_PLG_ANDR_DE = "plg_andr_de";

        public const string PLATFROM_PLG_WEB_DE = "plg_web_de";

        public const string PLATFROM_PLG_IOS_EN = "plg_ios_en";
        public const string PLATFROM_PLG_IOS_EN_L = "plg_ios_en_l";
        public const string PLATFROM_PLG_ANDR_EN = "plg_andr_en";
        public const string PLATFROM_PLG_WEB_EN = "plg_web_en";

        public const string PLATFROM_PLG_IOS_ES = "plg_ios_es";
        public const string PLATFROM_PLG_IOS_ES_L = "plg_ios_es_l";
        public const string PLATFROM_PLG_ANDR_ES = "plg_andr_es";
        public const string PLATFROM_PLG_WEB_ES = "plg_web_es";

        /// <summary>
        /// METHOD is the one key in this class that is not a platform name.
        /// </summary>
        public const string METHOD = "method";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class SinaData : MsgCmdData {
        /// <summary>
        /// Equals PlatformData.PLATFROM_WEB_SINA and ActType.ACTTYPE_SINA, as separate literals.
        /// </summary>
        public const string MSG_VAL = "xl";
        //CMD 
        public const string CMD_GET_SIG = "1";
        /// <summary>
        /// No command 2 is declared in this class, while RenrenData uses 2 for CMD_GET_TOKEN; a 2
        /// read with this class matches none of its commands.
        /// </summary>
        public const string CMD_GET_ORDER_ID = "3";

        public const string SINA_ACCESS_STRING = "as";
        /// <summary>
        /// Its value is this class's MSG_VAL followed by sk, the plain sk that Plat91Data and
        /// RenrenData use for their session keys.
        /// </summary>
        public const string SINA_SESSION_KEY = "xlsk";

        public const string SINA_DATA = "data";
        /// <summary>
        /// openPay in camel case, the same text as BasePlat.SHOP_PAY and RenrenData.RENREN_OPENPAY.
        /// </summary>
        public const string SINA_OPENPAY = "openPay";

        public const string SINA_UID = "uid";


        public const string SINA_FRIEND_COUNT = "count";
        public const string SINA_ACHV_ID = "achv_id"; //成就ID, 非负整数 
        public const string SINA_FRIEND_TRIM = "trim";

        public const string SINA_API_PARAMNAME_RANKID = "rank_id"; //int 是 排行榜ID 1 贵族等级排行榜
        public const string SINA_API_PARAMNAME_RANKVALUE = "value";// 是 等级值

        public const string SINA_API_TOPRANKID_DPGLEVEL = "1"; //排行榜ID 1 贵族等级排行榜 

        #region "common"
        //有效加密数据
        public const string SIG = "signature";
        /// <summary>
        /// Same sg as RenrenData.SIG_GET, while the signature keys differ: signature here, sig in
        /// RenrenData.
        /// </summary>
        public const string SIG_GET = "sg";
        //用户对此支付的描述，此处为支付的道具及其信息。
        //格式为 : 道具名称*道具介绍*道具个数
        //示例: 1000铜钱*额外赠送100 铜钱*1000 
        public const string ITEM_DESC = "desc";
        //商户订单号，用户商户系统的唯一订单编号，15个字符以上
        public const string ORDER_ID = "order_id";
        //用户对此支付的价格，单位：元，精度%.2f
        public const string AMOUNT = "amount";
        //13md5(service + appid + cpOrderId + amount + cmd + appsecret)
        public const string SIGN = "sign";
        /// <summary>
        /// Same token string as RenrenData.TOKEN.
        /// </summary>
        public const string TOKEN = "token";

        #endregion
    }
    //--------------------------------------------------------------------------//
    //数据
    public class Plat91Data : MsgCmdData {
        /// <summary>
        /// Also the text of the inherited MsgCmdData.FROM_PLAT_ANDR_JUZI_TY; the two are told apart
        /// only by the key they sit under.
        /// </summary>
        public const string MSG_VAL = "91";

        /// <summary>
        /// Session key sk, shared with RenrenData.RENREN_SESSION_KEY.
        /// </summary>
        public const string Plat91_SESSIONKEY = "sk";
        public const string DATA = "data";
        public const string UID = "uid";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class Plat17VEEData : MsgCmdData {
        /// <summary>
        /// This class declares no MSG_VAL; its own keys are memo, subject, order_info and rs, and
        /// rs is also PayConst.RET_STATUS.
        /// </summary>
        public const string MEMO = "memo";
        public const string SUBJECT = "subject";
        public const string ORDER_INFO = "order_info";
        public const string RESULT_STR = "rs";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class BasePlat : MsgCmdData {
        public const string LOGIN = "login";//要统一,但是为了容易分辨所以取此值

        /// <summary>
        /// PlgData derives from this class, so it reaches LOGIN, UID, DATA, SHOP_PAY and GET_COOKIE
        /// as well as the MsgCmdData keys.
        /// </summary>
        public const string UID = "uid";
        public const string DATA = "data";

        //Cookie xinxi
        public const string SHOP_PAY = "openPay";
        /// <summary>
        /// GetCookie in Pascal case, the same text as RenrenData.RENREN_GET_COOKIE.
        /// </summary>
        public const string GET_COOKIE = "GetCookie";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class PlgData : BasePlat {
        /// <summary>
        /// Equals ActType.ACTTYPE_PLG.
        /// </summary>
        public const string MSG_VAL = "plg";

        /// <summary>
        /// Pascal-case values, unlike most keys in this file, so CallFrds and BackFrds must be
        /// matched with that exact case.
        /// </summary>
        public const string CALL_FRDS = "CallFrds";
        public const string BACK_FRDS = "BackFrds";

        public const string SECURE = "secure";
        public const string OWNER = "owner";

        public const string S_ID = "session_id";
        /// <summary>
        /// session_key is also RenrenData.SESSION_KEY.
        /// </summary>
        public const string S_KEY = "session_key";

        //形成标准字段
        public const string SEX = "gender";
        /// <summary>
        /// Profile keys gender, birthdate and thumbnailurl, with firstname and lastname below.
        /// </summary>
        public const string BIRTH = "birthdate";
        public const string PIC = "thumbnailurl";

        public const string F_NAME = "firstname";
        public const string L_NAME = "lastname";
        /// <summary>
        /// A gender value must equal this lowercase text to match; Male does not.
        /// </summary>
        public const string MALE = "male"; //male
    }

    //数据
    public class RenrenData : MsgCmdData {
        /// <summary>
        /// Equals PlatformData.PLATFROM_WEB_RR and ActType.ACTTYPE_RENREN.
        /// </summary>
        public const string MSG_VAL = "rr";
        /// <summary>
        /// Commands 1 to 3 here; SinaData reuses 1 and 3 for the same-named commands but has no 2.
        /// </summary>
        public const string CMD_GET_SIG = "1";
        public const string CMD_GET_TOKEN = "2";
        public const string CMD_GET_ORDER_ID = "3";

        /// <summary>
        /// gt is also the inherited GET_TYPE, so through RenrenData both RENREN_GET_TOKEN and
        /// GET_TYPE name one key.
        /// </summary>
        public const string RENREN_GET_TOKEN = "gt";
        public const string RENREN_SESSION_KEY = "sk";
        /// <summary>
        /// at is also TaskConst.MSG_VAL and AutoCareMachine.MSG_ACTION_TYPE; ACCESS_TOKEN below
        /// gives the long access_token form.
        /// </summary>
        public const string RENREN_ACCESS_TOKEN = "at";
        /// <summary>
        /// Same pay text as OppoUserInfo.PAY_CMD_VAL.
        /// </summary>
        public const string RENREN_PAY = "pay";

        public const string RENREN_OPENPAY = "openPay";
        public const string RENREN_BROWSER = "browser";
        public const string RENREN_GET_COOKIE = "GetCookie";

        public const string RENREN_DATA = "data";
        /// <summary>
        /// sig here, unlike SinaData.SIG, which is signature.
        /// </summary>
        public const string SIG = "sig";
        public const string SIG_GET = "sg";
        public const string TOKEN = "token";
        /// <summary>
        /// v is also the value key in ChestsConst, ExpData, CoinData and InterConst.
        /// </summary>
        public const string VER = "v";


        public const string SESSION_KEY = "session_key";
        public const string API_KEY = "api_key";
        public const string APP_ID = "app_id";
        public const string CALL_ID = "call_id";
        public const string FORMAT = "format";
        public const string ORDER_NUMBER = "order_number";
        public const string FIELDS = "fields";
        public const string UID = "uid";
        /// <summary>
        /// uids, with uids1 and uids2 below formed by appending a digit.
        /// </summary>
        public const string UIDS = "uids";

        public const string UIDS_1 = "uids1";
        public const string UIDS_2 = "uids2";

        public const string PAGE = "page";
        public const string COUNT = "count";

        public const string URL = "url";
        public const string ACCESS_TOKEN = "access_token";

        //用户对此支付的描述，此处为支付的道具及其信息。[印尼语]
        //格式为 : 道具名称*道具介绍*道具个数
        //示例: 1000铜钱*额外赠送100 铜钱*1000 
        public const string ITEM_DESC = "desc";
        //商户订单号，用户商户系统的唯一订单编号，15个字符以上
        public const string ORDER_ID = "order_id";
        //用户对此支付的价格，单位：元，精度%.2f
        public const string AMOUNT = "amount";
        public const string NAME = "name";
    }
    /// <summary>
    /// Declares two commands, 1 and 2; PayConst.CMD_PAY_FROM_QQ and PlatformData.PLATFROM_WEB_QQ
    /// reuse this class's qq string.
    /// </summary>
    public class QQData : MsgCmdData {
        public const string MSG_VAL = "qq"; //MSG_PLAT_QQ

        /// <summary>
        /// Each _M value is its web counterpart with _m appended, e.g. qzone and qzone_m, so one
        /// can be built from the other by adding that suffix.
        /// </summary>
        public const string QQ_ZONE = "qzone";  // 抛出QQ空间的登陆框 web
        public const string QQ_ZONE_M = "qzone_m"; //  抛出QQ空间的登陆框 手Q
        public const string QQ_PENGYOU = "pengyou";   // 抛出朋友的登陆框 web
        public const string QQ_PENGYOU_M = "pengyou_m"; //  抛出朋友的登陆框 手Q
        public const string QQ_QPLUS = "qplus";	      // 抛出业务平台的登陆框 web
        public const string QQ_QPLUS_M = "qplus_m";	  // 抛出业务平台的登陆框 手Q
        public const string QQ_TAPP = "tapp";	      // 抛出游戏大厅的登陆框（旧版本） web
        public const string QQ_TAPP_M = "tapp_m";	  // 抛出游戏大厅的登陆框 （旧版本）手Q
        public const string QQ_QQGAME = "qqgame";	  // 抛出游戏中心的登陆框 web
        public const string QQ_QQGAME_M = "qqgame_m";	  // 抛出游戏中心的登陆框 手Q

        /// <summary>
        /// lg, not the login text that QiHooData, MinuData and HuaWeiData use.
        /// </summary>
        public const string QQ_LOGON = "lg";
        public const string QQ_BUYOK = "buyok";
        public const string QQ_DATA = "data";   //call_back or tag
        public const string QQ_OPENID = "openid";
        public const string QQ_OPENKEY = "openkey";
        public const string QQ_PF = "pf";
        public const string QQ_PFKEY = "pfkey";
        public const string QQ_PAY_TOKEN = "pay_token";
        /// <summary>
        /// The only two CMD_ values in this class.
        /// </summary>
        public const string CMD_CHECK_WORD = "1";
        public const string CMD_BUYGOODS = "2";
        //回复内容可为纯文本、链接、图片等。cmd "0"，"1"时返回
        public const string CONTENT = "content";
    }

    /// <summary>
    /// Like MinuData and HuaWeiData this class derives from MsgCmdData rather than BasePlat, so it
    /// declares its own MSG_LOGIN and does not reach BasePlat.LOGIN, which holds the same login
    /// text.
    /// </summary>
    public class QiHooData : MsgCmdData {
        public const string MSG_VAL = "360"; //MSG_PLAT_QI_HOO
        public const string MSG_LOGIN = "login";
        /// <summary>
        /// qihoo_data is not built from MSG_VAL 360, unlike minu_data and huawei_data in the next
        /// two classes.
        /// </summary>
        public const string DATA = "qihoo_data";
        public const string AUTHOR_CODE = "author_code";
    }

    /// <summary>
    /// DATA is MSG_VAL followed by _data, the same pattern as HuaWeiData.
    /// </summary>
    public class MinuData : MsgCmdData {
        public const string MSG_VAL = "minu";
        public const string MSG_LOGIN = "login";
        /// <summary>
        /// SwitchAccount in Pascal case.
        /// </summary>
        public const string MSG_SWITCH_ACCOUNT = "SwitchAccount";
        public const string DATA = "minu_data";
    }

    public class HuaWeiData : MsgCmdData {
        /// <summary>
        /// Also the text of LoginData.HUAWEI_NEW and ActType.ACTTYPE_HUAWEI.
        /// </summary>
        public const string MSG_VAL = "huawei";
        public const string MSG_LOGIN = "login";
        public const string DATA = "huawei_data";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class HandShakeData : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_HAND_SHAKE, as a separate literal.
        /// </summary>
        public const string MSG_VAL = "h";
        public const string VERSION = "ver";
        public const string DOWN_ADDR = "da";
        public const string UPD_MSG = "um";
        /// <summary>
        /// msgid, distinct from InterConst.MSG_ID, which is mi.
        /// </summary>
        public const string MSG_ID = "msgid";

        public const string USE_COOKIE = "use_cookie";
        public const string USE_CACHE = "use_cache";
        /// <summary>
        /// USE_COOKIE and USE_CACHE use 1 for yes and 2 for no, so 0 or an empty string matches
        /// neither value.
        /// </summary>
        public const string USE_COOKIE_YES = "1";
        public const string USE_COOKIE_NO = "2";
        public const string USE_CACHE_YES = "1";
        public const string USE_CACHE_NO = "2";
        public const string AMAZON_PAY = "amozon_pay";
        /// <summary>
        /// AMAZON_PAY keeps the same 1-for-yes, 2-for-no pair.
        /// </summary>
        public const string AMAZON_PAY_YES = "1";
        public const string AMAZON_PAY_NO = "2";

        /// <summary>
        /// IGNORE_ONLINE follows the 1-and-2 pattern as well.
        /// </summary>
        public const string IGNORE_ONLINE = "ignore_online";
        public const string IGNORE_ONLINE_YES = "1";  //忽略在线人数。1 
        public const string IGNORE_ONLINE_NO = "2";  //统计在线人数。2

        //CDN
        public const string CDN_SERVER_URL_KEY = "cdn_server_url";
        /// <summary>
        /// The stored base ends with a slash, so a relative path can be appended directly without
        /// adding a separator.
        /// </summary>
        public const string CDN_SERVER_URL_VAL = "http://cdn.example/";

        //活动 is showing
        public const string ACT_SPIRNG_VIEW = "act_spring_view";
        //show 1 , false 2
        public const int ACT_SPIRNG_YES = 1;
        //show 1 , false 2
        public const int ACT_SPIRNG_FALSE = 2;
        //活动开始时间
        public const string ACT_SPRING_START_TIME = "act_spring_start_time";
        //活动结束时间
        public const string ACT_SPRING_END_TIME = "act_spring_end_time";
        //活动开始时间
        public const string ACT_SPRING_START_TIME_VAL = "2015-01-01";
        //活动结束时间
        public const string ACT_SPRING_END_TIME_VAL = "2015-02-15";

        //show world msg
        public const string SHOW_WORLD_MSG = "show_world_msg";
        public const int SHOW_WORLD_MSG_NO = 0; //hide
        public const int SHOW_WORLD_MSG_YES = 1; //show

        //活动开始时间
        public const string SALE_START_TIME = "sale_start_time";
        //活动结束时间
        public const string SALE_END_TIME = "sale_end_time";
        //活动开始时间
        public const string SALE_START_TIME_VAL = "2015-01-15";
        //活动结束时间
        public const string SALE_END_TIME_VAL = "2015-01-17";
    }

    //数据
    public class LogoutData : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_LOGOUT_CMD; this class adds no other constant of its own.
        /// </summary>
        public const string MSG_VAL = "lo";

    }
    //数据
    public class LoginData : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_LOGIN_CMD and OppoUserInfo.SEND_MSG_VAL.
        /// </summary>
        public const string MSG_VAL = "l";
        public const string ID = "u"; //ID = USER_NAME
        public const string PW = "p"; //P = PASSWORD
        /// <summary>
        /// ui is also DogData.USER_ID, while UserData.ID is i.
        /// </summary>
        public const string USER_ID = "ui";
        public const string NICK = "n";
        /// <summary>
        /// us is also UserData.SEX.
        /// </summary>
        public const string SEX = "us";
        public const string NUM = "i";
        public const string GAIN = "g";
        public const string RWD = "r";
        public const string TODAY_RWD = "t_r";
        public const string LOGIN_DAYS = "l_d";
        public const string LOGIN_RAND = "login_rand";
        public const string RENREN_SESSION_KEY = "rsk";
        /// <summary>
        /// sat is also DogData.STOP_ALL_TIME, read from a different payload.
        /// </summary>
        public const string SINA_ACCESS_TOKEN = "sat";
        public const string LOGIN_ADD_BONE = "lab";
        /// <summary>
        /// labc is LOGIN_ADD_BONE followed by c, and its int partner below is 2.
        /// </summary>
        public const string LOGIN_ADD_BONE_CNT = "labc";
        /// <summary>
        /// An int, while the two outcome values after it are the strings 0 and 1.
        /// </summary>
        public const int LOGIN_ADD_BONE_CNT_VAL = 2;
        public const string LOGIN_ADD_BONE_NONE = "0";//add bone none
        public const string LOGIN_ADD_BONE_OK = "1";//add bone ok
        public const string LAST_LOGIN_TIME = "last_login_time";
        public const string MEID = "uqr";
        public const string BIND_SUCC = "bs";
        /// <summary>
        /// lt is also UserData.LONGIN_TIME, UserData.LIVE_TYPE and LotteryData.LOT_TYPE.
        /// </summary>
        public const string LOGIN_TYPE = "lt";

        public const string REG_TYPE = "regt";

        //not meid login
        public const string TYPE_NONE = "0";
        //meid login
        public const string TYPE_MEID = "1";
        //BIND MEID AND ID
        public const string TYPE_BIND = "2";
        //CMD 
        public const string CMD_LOGIN = "1";
        public const string CMD_REG = "2";
        //下面为登陆/注册失败的原因
        public const string LOGIN_FALSE = "lf";
        /// <summary>
        /// Failure keys come in pairs: lf and le for login, rf and re for registration, plus lmf.
        /// </summary>
        public const string LOGIN_ERR = "le";
        public const string LOGIN_MEID_F = "lmf";
        public const string REG_FALSE = "rf";
        public const string REG_ERR = "re";
        //登录号活动条件之是否有某些条件限制
        public const string HAS_ACT = "h_a";
        /// <summary>
        /// h_a_c is HAS_ACT followed by _c.
        /// </summary>
        public const string HAS_ACT_CONTENT = "h_a_c";

        /// <summary>
        /// HAS_ACT values run 1 to 5 as strings.
        /// </summary>
        public const string HAS_ACT_ALL = "1";
        public const string HAS_ACT_AND = "2";
        public const string HAS_ACT_IPHONE = "3";
        public const string HAS_ACT_MOBILE = "4";
        public const string HAS_ACT_RR = "5";
        /// <summary>
        /// Same huawei text as HuaWeiData.MSG_VAL.
        /// </summary>
        public const string HUAWEI_NEW = "huawei";

    }
    //数据
    public class VivoData : MsgCmdData {
        /// <summary>
        /// Declares no MSG_VAL; vivo_data follows the name_data pattern of MinuData.DATA and
        /// HuaWeiData.DATA, and the two keys after it are camel case.
        /// </summary>
        public const string DATA = "vivo_data";

        public const string VIVO_ORDER = "vivoOrder";
        public const string VIVO_SIGNATURE = "vivoSignature";
    }
    //数据
    public class CookieConst {
        
        /// <summary>
        /// CookieConst does not derive from MsgCmdData, so it names MsgCmdData explicitly for the
        /// two keys it takes from there.
        /// </summary>
        public const string DATA = "cookiedata";

        /// <summary>
        /// user_id is also FamilyPeople.USER_ID, FamilyMsg.USER_ID and Family.LEADER_USERID.
        /// </summary>
        public const string USER_ID = "user_id";

        public const string COOKIE_USER_ID = "cookie_user_id";
        /// <summary>
        /// Defined from another constant, so it follows MsgCmdData.PLATFORM at compile time.
        /// </summary>
        public const string PLATFORM = MsgCmdData.PLATFORM;
        /// <summary>
        /// fp, taken from MsgCmdData.FROM_PLAT in the same way.
        /// </summary>
        public const string FROM_PLATFORM = MsgCmdData.FROM_PLAT;
        //HTTP PLATFORM DETAIL NAME
        public const string USER_NAME = "nick_name";
        /// <summary>
        /// Ends in an underscore, so appending a suffix gives a key such as dog_name_0; DOG_SEX
        /// below ends the same way.
        /// </summary>
        public const string DOG_NAME = "dog_name_";
        public const string DOG_SEX = "dog_sex_";
        public const string MAIN_DOG = "main_dog";
        public const string COOKIE_LOGIN_RAND = "cookie_login_rand";

        /// <summary>
        /// RENREN in upper case, the same text as RenrenPlat.NAME but a separate literal.
        /// </summary>
        public const string RENREN_NAME = "RENREN";
        public const string VERNUM = "ver_num";
        //USE OR NOT
        public static bool USE_COOKIE = true;

    }

    //renren platform
    public class RenrenPlat {
        /// <summary>
        /// Upper-case RENREN, unlike RenrenData.MSG_VAL, which is rr.
        /// </summary>
        public const string NAME = "RENREN";
        /// <summary>
        /// web and android equal PlatformData.PLATFROM_WEB and PLATFROM_ANDR; ios has no bare match
        /// there.
        /// </summary>
        public const string WEB = "web";
        public const string ANDROID = "android";
        public const string IOS = "ios";
    }

    //数据
    public class Beauty : MsgCmdData {

        public const string DATA = "btd";

        public const string NUM = "num";
        //new
        public const string TICKET = "t";
        public const string CLOTH = "c";
        public const string ORDER = "o";
        public const string USERID = "uid";
        public const string DOGID = "did";
        public const string NICKNAME = "n";
        //cmd
        public const string CMD_AKS_PAGE_INDEX = "p";

        /// <summary>
        /// mphb, the same text as PhbConst.MY_PHB.
        /// </summary>
        public const string MY_PHB = "mphb";

        /// <summary>
        /// rt, with two codes, 1 and 2.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_NO_OPEN = "1";
        public const string RET_TYPE_TOO_MANY = "2";

        public const string OPEN_DATE = "od";

        /// <summary>
        /// A yyyy-MM-dd string; its zero-padded fields make ordinal string order agree with date
        /// order, so such values sort by date as text.
        /// </summary>
        public const string OPEN_DATE_VAL = "2012-06-21";
    }

    //数据
    public class UserData : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_USER and NAME below. This class redeclares PLAT_ID as pi, hiding
        /// MsgCmdData.PLAT_ID: UserData.PLAT_ID yields pi while MsgCmdData.PLAT_ID still yields
        /// pt_id.
        /// </summary>
        public const string MSG_VAL = "u";

        /// <summary>
        /// d is also CacheConst.USER_DATA and DogData.MSG_VAL.
        /// </summary>
        public const string DATA = "d";

        public const string REQ_CNT = "rc";

        public const string ID = "i";    //ID = USER_ID
        public const string NAME = "u";  //NAME = USER_NAME
        public const string NICK = "n";
        public const string REAL_NAME = "rn";
        public const string SRC = "src";    //来源
        /// <summary>
        /// us is also LoginData.SEX.
        /// </summary>
        public const string SEX = "us";
        public const string PHONE = "p";
        //EMAIL
        public const string EMAIL = "e";
        public const string ROOM = "r";
        public const string ICON = "img";
        public const string ICON_VER = "iv";
        //七宝箱存储
        public const string BOX = "c";
        //ID = USER_ID
        public const string PLAT_ID = "pi";
        //记录用户拥有的物品
        public const string POPU = "pp";
        public const string NOTICE = "ntc"; //留言 公告
        //INTERACT VAR BEDGIN
        public const string INTER = "it";

        //记录用户签名等
        public const string SIGN = "s";
        public const string BIRTHDAY = "b";
        public const string ADDRESS = "a";
        public const string CONSTELLATION = "cn";
        /// <summary>
        /// lt is also LIVE_TYPE in this class, so both constants read the same entry.
        /// </summary>
        public const string LONGIN_TIME = "lt";

        //CMD
        public const string CMD_VST = "1";
        /// <summary>
        /// Commands run 1 through 28 with no gap, CMD_VST being 1.
        /// </summary>
        public const string CMD_FRD = "2";
        public const string CMD_NB = "3";
        public const string CMD_ATTR = "4";

        public const string CMD_BE_FRD = "5";

        public const string CMD_UPLOAD = "6";


        public const string CMD_CHK_FRD = "7";

        public const string CMD_DEL_FRD = "8";

        public const string CMD_BASE_INFO = "9";

        public const string CMD_ACCEPT_FRD = "10";

        public const string CMD_NB_INFO = "11";
        public const string CMD_NB_NEW = "12";
        public const string CMD_UPLOAD_PIC = "13";

        public const string CMD_LIVE = "14";
        public const string CMD_USER = "15";
        public const string CMD_FRD_LIVE = "16";

        public const string CMD_CARE_SWIT = "17";
        public const string CMD_CARE_DOG = "18";

        public const string CMD_BUTY_PY = "19";
        public const string CMD_BUTY_VOTE = "20"; //vote - use ticket
        public const string CMD_BUTY_ADD = "21"; //send click ad

        public const string CMD_BUY_VOTE = "22"; //vote - use rmb

        public const string CMD_GET_BLACKLIST = "23"; //get black list
        public const string CMD_ADD_BLACKLIST = "24"; //add black list
        public const string CMD_DEL_BLACKLIST = "25"; //del black list

        public const string CMD_UPLOAD_FAMILY = "26"; //upload family

        public const string CMD_BTY_NEW_VOTE_TICKETS = "27"; //新魅力PK活动 选中任一只宠物发送助力
        public const string CMD_BTY_NEW_VOTE_BONE = "28"; //新魅力PK活动 选中任一只宠物发送助力

        //属性
        //loda attr
        public const string NB_TYPE = "nt";
        public const string NB_CURR = "nc";
        public const string NB_PREV = "np";
        public const string NB_NEXT = "nn";
        //end
        public const string END_DIR = "dir";
        public const string END_MIN = "l";
        public const string END_MAX = "r";
        /// <summary>
        /// lr is END_MIN followed by END_MAX.
        /// </summary>
        public const string END_BOTH = "lr";
        public const string UID_MIN = "idi";
        public const string UID_MAX = "idm";
        //first
        public const string FIRST_VST = "vr";

        public const string PASSER = "ps";
        //LIVE TYPE
        public const string LIVE_TYPE = "lt";

        public const string FRD_LIVE = "f_live";

        public const string BASE_CALL = "bcall";
        //最后一次更新列表的时间
        public const string LAST_FRESH_TIME = "lft";
        //care绑定关系开关
        public const string CARE_SWIT = "c_swit";
        /// <summary>
        /// None, Friend and Lover are capitalised words; == is case-sensitive, so friend does not
        /// equal CARE_FRD.
        /// </summary>
        public const string CARE_NO = "None";
        public const string CARE_FRD = "Friend";
        public const string CARE_LOVE = "Lover";
        public const string CARE_DOG = "c_dog";

        //to
        public const string CARE_ON = "c_on";
        /// <summary>
        /// c_on, c_off and c_all share the c_ prefix with CARE_SWIT and CARE_DOG.
        /// </summary>
        public const string CARE_OFF = "c_off";
        public const string CARE_ALL = "c_all";
        //new bty key
        public const string CARE_ONLY_ONE = "c_o_o";

        /// <summary>
        /// b_k, b_n and b_t share a b_ prefix.
        /// </summary>
        public const string BUTY_KEY = "b_k";
        public const string BUTY_NUM = "b_n";
        public const string BUTY_TKT = "b_t";
        //给美容院的狗使用的属性，判断是否有顶置
        public const string BTY_TOP = "bty_t";
        /// <summary>
        /// 1 and 0 as strings here, while BLACK below uses 1 and 2.
        /// </summary>
        public const string BTY_TOP_YES = "1";
        public const string BTY_TOP_NO = "0";
        //black list
        public const string BLACK = "black";
        public const string BLACK_YES = "1"; //not black
        public const string BLACK_NO = "2"; //black
    }

    //数据
    public class MoneyData : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_MONEY.
        /// </summary>
        public const string MSG_VAL = "am";

        public const string CMD_GET = "1";

        /// <summary>
        /// md is also CacheConst.MONEY_DATA and UserPropAttr.MAIN_DOG.
        /// </summary>
        public const string DATA = "md";

        public const string GAME_MONEY = "gm";

        public const string RMB_MONEY = "rmb";
        //角色绑定物品的可以交易的NEWRMB,但不计入统计值
        public const string ADD_BIND_RMB = "add_bind_rmb";
        //角色绑定RMB,不可转让,不可交易,不可计入统计值
        public const string BIND_RMB = "bind_rmb";
        //beauty ver num
        public const string VER = "mv";

        /// <summary>
        /// sgm and agm are GAME_MONEY's gm with s or a in front.
        /// </summary>
        public const string SYNC_GAME_MONEY = "sgm";
        public const string ADD_GAME_MONEY = "agm";
        public const string ADD_RMB_MONEY = "arm";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class WorldMsgConst : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_WORLD_MSG, and DATA below is this value followed by _data.
        /// </summary>
        public const string MSG_VAL = "world_msg";
        public const string DATA = "world_msg_data";

        public const string CMD_GET = "1";

        public const string ID = "id";
        /// <summary>
        /// content is also QQData.CONTENT and FamilyMsg.CONTENT.
        /// </summary>
        public const string CONTENT = "content";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class EmailConst : MsgCmdData {
        //MSG
        public const string MSG_VAL = "em";

        /// <summary>
        /// ed for data, while em serves as both MSG_VAL and EMAIL_MSG, so one string is used as a
        /// value and as a key.
        /// </summary>
        public const string DATA = "ed";
        /// <summary>
        /// Commands 1 to 4.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_ADD = "2";
        public const string CMD_DEL = "3";
        public const string CMD_DEL_ALL = "4";

        /// <summary>
        /// rt with one code, 1.
        /// </summary>
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_FULL = "1"; //邮箱满

        /// <summary>
        /// st is also MsgConstData.START_TIME, NoticeUserConst.START_TIME, PollerConst.START_TIME
        /// and SettleData.MSG_VAL.
        /// </summary>
        public const string START_TIME = "st";
        public const string ALL_CNT = "ac";

        /// <summary>
        /// States are ints 1 and 2 with no 0 declared, so an int left at its default of 0 matches
        /// neither.
        /// </summary>
        public const int STATE_EMAIL_NEW = 1;//NEW
        public const int STATE_EMAIL_BACK = 2;//BACK -HAS READED

        //HAS NEW EMAIL
        public const string HAS_NEW_EMAIL = "hne";

        /// <summary>
        /// u, the user key that many classes here share.
        /// </summary>
        public const string USER_ID = "u";
        //FRD
        public const string T_USER_ID = "tu";
        public const string T_USER_NAME = "tn";

        //state 1 new 2 back - has readed
        public const string STATE = "s";
        /// <summary>
        /// Same em as MSG_VAL.
        /// </summary>
        public const string EMAIL_MSG = "em";
    }

    //--------------------------------------------------------------------------//

    //数据
    public class RwdConst : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_RWD.
        /// </summary>
        public const string MSG_VAL = "rwd";
        public const string CMD_OPEN = "1";

        //USE_RWD_ID
        public const string RWD_ID = "r_i";

        //choose idx
        public const string SLT_IDX = "si";

        /// <summary>
        /// Reward types are ints 1 to 4; ChestsConst uses strings for similar names in another
        /// order, e.g. game money is 1 here and 2 there.
        /// </summary>
        public const int TYPE_GAME_MONEY = 1;
        public const int TYPE_RMB_MONEY = 2;
        public const int TYPE_EXP = 3;
        public const int TYPE_ITEM = 4;
    }
    //--------------------------------------------------------------------------//
    //数据
    public class GiftData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "g";

        /// <summary>
        /// Commands run 1 to 11 as strings with no gap.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_SEND = "2";


        public const string CMD_REC = "3";

        public const string CMD_THKS = "4";
        public const string CMD_THKS_OPEN = "5";

        public const string CMD_ACCEPT = "6";
        public const string CMD_REFUSE = "7";
        //礼物索要结束
        public const string CMD_END = "8";
        public const string CMD_CANCEL = "9";

        public const string CMD_SEND_INTER_GB = "10";
        public const string CMD_SEND_INTER_QH = "11";


        /// <summary>
        /// Each GIFT_CON_ value equals the number in its name; no constants exist for 9 to 14.
        /// </summary>
        public const int GIFT_CON_0 = 0;
        public const int GIFT_CON_1 = 1;
        public const int GIFT_CON_2 = 2;
        public const int GIFT_CON_3 = 3;
        public const int GIFT_CON_4 = 4;
        public const int GIFT_CON_5 = 5;
        public const int GIFT_CON_6 = 6;
        public const int GIFT_CON_7 = 7;
        public const int GIFT_CON_8 = 8;
        public const int GIFT_CON_15 = 15;
        public const int GIFT_CON_16 = 16;

        //送一半礼物了
        public const string RET_TYPE = "rt";
        /// <summary>
        /// RET_TYPE codes 1 to 3.
        /// </summary>
        public const string RET_TYPE_CANCEL = "1";
        //送礼物的时候，对方拒绝
        public const string RET_TYPE_ACCEPT_OTHER = "2";
        public const string RET_TYPE_TAR_FQ = "3";


        /// <summary>
        /// gd, distinct from this class's MSG_VAL g.
        /// </summary>
        public const string DATA = "gd";

        //GIFT_STATE
        public const int STATE_NONE = 0; //拖买
        public const int STATE_GIVE = 1; //送了 没被查收
        public const int STATE_RECEVIED = 2; //宠物已经查收
        public const int STATE_THKS = 3; //送出了谢礼 没查收谢礼
        public const int STATE_THKS_ED = 4; //送出了谢礼 被查收谢礼
        /// <summary>
        /// 5, the step after STATE_THKS_ED.
        /// </summary>
        public const int STATE_THKS_ED_OPEN = 5;

        //素要
        public const int STATE_DONT_OPT = 6; //拒绝团度 放入垃圾邮箱
        public const int STATE_ACCEPT = 7; //接受
        public const int STATE_REFUSE = 8; //拒绝
        public const int STATE_END = 9;//礼物索要结束



        /// <summary>
        /// States run 0 to 11 with no gap; 10 and 11 match the numbers of CMD_SEND_INTER_GB and
        /// CMD_SEND_INTER_QH, though the states are ints and the commands strings.
        /// </summary>
        public const int STATE_INTER_GIFT = 10;
        public const int STATE_INTER_GIFT_QH = 11;

        //FROM USERID
        public const string USER_ID = "u";

        /// <summary>
        /// fu and fn put f in front of the user and name keys.
        /// </summary>
        public const string FROM_USER_ID = "fu";
        public const string FROM_USER_NAME = "fn";

        //ITEM_ID
        public const string ITEM_ID = "i";

        //ITEM NAME
        public const string ITEM_NAME = "in";
        //SEND_MSG
        public const string SEND_MSG = "sm";
        //STATE
        public const string STATE = "s";

        //PARAM APPEND
        public const string PARAM = "gp";

    }
    //--------------------------------------------------------------------------//
    public class DogCardAttr : MsgCmdData {
        //数据
        public const string DATA = "dcd";

        /// <summary>
        /// u, i and e are short keys reused with other meanings in other classes; this class also
        /// declares no MSG_VAL.
        /// </summary>
        public const string USER_ID = "u";
        public const string ITEM_ID = "i";
        public const string EXPIRE = "e";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class CareAttrName : MsgCmdData {
        /// <summary>
        /// cared; DogData.CARE_DATA is d followed by this same text.
        /// </summary>
        public const string DATA = "cared";

        /// <summary>
        /// Commands 1 to 4.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_CARE = "2";
        public const string CMD_GET_BACK = "3";
        public const string CMD_SEND_BACK = "4";

        public const string USER_ID = "u";

        /// <summary>
        /// tu and tdi match BabyAttrName and InterConst, while DogData uses t_u and t_d for its
        /// target keys.
        /// </summary>
        public const string T_USER_ID = "tu";
        public const string T_DOG_ID = "tdi";

        public const string CLOTHES = "clothes";
    }
    //数据
    public class DogData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "d";

        /// <summary>
        /// Commands 1 to 4 here, then 9 to 20 below; no command 5 to 8 is declared in this class.
        /// </summary>
        public const string CMD_ADOPT = "1";
        public const string CMD_UPD = "2";
        public const string CMD_ADD = "3";
        public const string CMD_UPD_TIMES = "4";

        //新增命令 CHK_HEALTH = 健康状况检测
        public const string CMD_CHK_HEALTH_START = "9";
        public const string CMD_CHK_HEALTH_UPDATE = "10";
        public const string CMD_CHK_HEALTH_END = "11";

        //新增道具用
        public const string CMD_CHK_PROPS = "12";
        //获取失踪宠物
        public const string CMD_GET_DOG = "13";
        //失踪人口
        public const string CMD_LOST_BABY = "14";
        //更改性别
        public const string CMD_CHG_SEX = "15";
        //更改名字
        public const string CMD_CHG_NAME = "16";
        //get sendcode
        public const string CMD_GET_SEND_CODE = "17";

        //add new
        public const string CMD_ADD_NEW = "18";

        //storage
        public const string CMD_STORAGE = "19";
        public const string CMD_STORE_GET = "20";

        /// <summary>
        /// ut is also BagData.USE_TARGET.
        /// </summary>
        public const string UPD_TIMES = "ut";

        //dog_key
        public const string DOG_KEY = "dk";

        //request target id
        public const string T_USER_ID = "t_u";
        /// <summary>
        /// t_d and t_n follow T_USER_ID's t_u pattern; TreeAttr.WATER_TARGET_ID also holds t_u.
        /// </summary>
        public const string T_DOG_ID = "t_d";
        public const string T_DOG_NAME = "t_n";

        /// <summary>
        /// Store places: floors 1 and 2 here, then 100 and 200 below, so a test such as value &gt;=
        /// 100 splits the two floor values from the other two.
        /// </summary>
        public const int STORE_FLOOR_1 = 1;
        public const int STORE_FLOOR_2 = 2;
        //在玩, 在仓库
        public const int STORE_STORE = 100;
        //在玩, 在族内庄园
        public const int STORE_FAMILY = 200;

        //ALL DATA
        public const string DATA = "dd";
        //Target dog data
        public const string T_DATA = "t_dd";
        //使用用于守护的DOG DATA
        public const string CARE_DATA = "dcared";
        //id
        public const string ID = "id";

        //USER_ID
        public const string USER_ID = "ui";
        //DOG_ID
        public const string DOG_ID = "di";
        //store idx
        public const string STORE = "store";
        //name
        public const string NAME = "name";
        //type
        public const string TYPE = "t";
        //level
        public const string LEVEL = "lv";
        //exp
        public const string EXP = "e";
        //sex
        public const string SEX = "s";
        //joy
        public const string JOY = "j";
        //healthy
        public const string HEALTH = "h";
        //hunger
        public const string HUNGER = "hu";
        //water
        public const string WATER = "w";
        //clean
        public const string CLEAN = "c";

        //ADD
        //joy
        public const string ADD_JOY = "aj";
        //healthy
        public const string ADD_HEALTH = "ah";
        //hunger
        public const string ADD_HUNGER = "ahu";
        //water
        public const string ADD_WATER = "aw";
        //clean
        public const string ADD_CLEAN = "ac";

        //SUB
        //healthy
        public const string SUB_HEALTH = "subh";
        //hunger
        public const string SUB_HUNGER = "subhu";
        //water
        public const string SUB_WATER = "subw";
        //clean
        public const string SUB_CLEAN = "subc";
        //joy
        public const string SUB_JOY = "subj";

        //using props 属性变更时
        public const string UPD_PROP = "up";
        //firest sick
        public const string FIRST_SICK = "fs";

        //new in 1035 2013-09-03
        //hungry times
        public const string TIMES_HUNGER = "th";
        //water times
        public const string TIMES_WATER = "tw";
        //clean times
        public const string TIMES_CLEAN = "tc";

        //max money
        public const string MAX_MONEY = "mm";
        //max lvl exp
        public const string MAX_EXP = "me";
        //max cache exp
        public const string MAX_CACHE_EXP = "mce";

        //max power
        public const string MAX_POWER = "mp";
        //power
        public const string POWER = "p";
        //last time has calculated power with date
        public const string DATE_SLEEP = "ds";

        //baobao specity
        public const string BABY_TIME = "bt";

        //stop all time
        public const string STOP_ALL_TIME = "sat";

        //偷工减料也不能超过这个值
        public const int STOP_MAX_VAL = 1500;
        //全部加起来不能小于这个值
        public const int BABY_ALL_MIN_VAL = 4320;
        //少于这个值就是宝宝了 4321
        public const int BABY_NONE_VAL = BABY_ALL_MIN_VAL + 1;

        /// <summary>
        /// Three bounds 10 apart, 9, 19 and 29; for example 15 is above DOG_FIRST_MAX and not above
        /// DOG_SEC_MAX.
        /// </summary>
        public const int DOG_FIRST_MAX = 9;
        public const int DOG_SEC_MAX = 19;
        public const int DOG_THREE_MAX = 29;

        //夫妻关系
        public const string RELATION = "rela";

        //relation name prefix
        public const string RELATION_NAME_PREFIX = "rela_";

        //xxoo time
        public const string XO_TIME = "xxoot";

        public const string SEND_CODE = "sc";


        //被拉黑的宠物信息
        public const string BANLV_USER_ID = "blu";
        /// <summary>
        /// blu, bldi and blnm share a bl prefix.
        /// </summary>
        public const string BANLV_DOG_ID = "bldi";
        public const string BANLV_NAME = "blnm";

        //dx 血统家族
        public const string DX = "dx";

        //皮肤
        public const string SKIN = "skin";

        //拴留时间
        public const string XT = "xt";

        //红血种
        public const string HUNXUE = "hx";



        //对应的哥们= care id
        public const string CARE_ID = "c_i";

        //care数据中care.id
        public const string CARE_NM = "c_n";

        //被care设置的时间
        public const string CARE_TIME = "care_time";

        //使用宠物相关道具时
        public const string USE_ITEM = "use_item";

        /// <summary>
        /// An int amount, not a key.
        /// </summary>
        public const int CHG_SEX_MONEY = 50;


        //结拜关系user_id
        public const string BROTHER_USER_ID = "brother_user_id";
        //结拜关系user_id
        public const string BROTHER_DOG_ID = "brother_dog_id";
        //结拜关系user_id
        public const string BROTHER_DOG_NAME = "brother_dog_name";

        //new battle
        public const string BATTLE_PROP = "battle_prop";
        public const string BATTLE_STRENGTH = "strength";//力量
        public const string BATTLE_AGILE = "agile";//敏捷
        public const string BATTLE_STAMINA = "stamina";//体力
        //技能
        public const string SKILLS = "skills";
        /// <summary>
        /// skills_field extends the skills text of SKILLS.
        /// </summary>
        public const string SKILLS_FIELD = "skills_field";
        //小弟 帮派职位
        public const string XIAODI_LIST = "xiaodi_list";
        //主奴，竞技场总次数
        public const string TODAY_PK_NOTES = "pk_notes";

        //dog json data
        public const string DATA_JSON = "dog_data_json";

        //成长类型
        public const string GROW = "grow";
        /// <summary>
        /// GROW ints: 0 none, 1 yes, 2 no, so a test for no must use 2, not 0.
        /// </summary>
        public const int GROW_NONE = 0;
        public const int GROW_YES = 1;
        public const int GROW_NO = 2;

        //粒子编号，影响毛发样式
        public const string PARTICLE = "particle";

        //打胎拆散标记
        public const string FIRST_SEX = "first_sex";
        /// <summary>
        /// FIRST_SEX uses 1 and 2 with no 0 declared.
        /// </summary>
        public const int FIRST_SEX_YES = 1;
        public const int FIRST_SEX_NO = 2;
    }
    //数据
    public class UserPropAttr : MsgCmdData {
        //MSG
        public const string MSG_VAL = "up";

        /// <summary>
        /// upda is also CacheConst.USER_PROP_DATA. POWER p, MAX_POWER mp, MAX_MONEY mm and MAX_EXP
        /// me in this class repeat the DogData keys of the same names.
        /// </summary>
        public const string DATA = "upda";
        /// <summary>
        /// data_json is also the DATA_JSON of MarketMsg, BattleRecdMsg, RegisterMsg, RechargeMsg
        /// and ChildrenRegisterMsg.
        /// </summary>
        public const string DATA_JSON = "data_json";
        public const string FRESH_DATA = "fresh_data";

        //CMD
        public const string CMD_UPD_POWER = "1";
        /// <summary>
        /// Commands run 1 to 9 and then 11, with CMD_UPD_POWER at 1.
        /// </summary>
        public const string CMD_CHG_MAIN = "2";
        public const string CMD_STAR_GETBONE = "3";
        public const string CMD_ADD_LOVE = "4";
        public const string CMD_STAR_SHOW = "5";
        public const string CMD_M_PK = "6";
        public const string CMD_BEAUTY_BUY = "7";
        public const string CMD_FRESH_DATA = "8";//刷新fresh数据用的

        public const string CMD_BAINIAN = "9"; //续费百年

        /// <summary>
        /// No command 10 is declared between CMD_BAINIAN and this one.
        /// </summary>
        public const string CMD_SET_LV_MSG = "11"; //升级设置升级留言
        //必要好友留言
        public const string MUST_FRD_LEAVE_MSG = "mfrdlmsg";
        /// <summary>
        /// Ints 0 and 1.
        /// </summary>
        public const int MUST_FRD_LEAVE_MSG_NO = 0;
        public const int MUST_FRD_LEAVE_MSG_YES = 1;//show

        //fresh type
        public const string FRESH_DATA_TYPE = "fresh_type";
        /// <summary>
        /// The only FRESH_DATA_TYPE value declared.
        /// </summary>
        public const string FRESH_DATA_TYPE_FAMILY = "1";

        //CACHE ADD COUNT
        public const string CHARTBOOST_CNT = "cb_cnt"; //chartboost 次数

        //m pk
        public const string M_PK = "mpk";
        public const string M_PK_WIN = "1";//胜利
        public const string M_PK_FAIL = "2";//失败
        public const string M_PK_EQU = "3";//打平

        //ID
        public const string USER_ID = "u";

        //使用的盘名
        public const string PLATE = "p_n";

        public const string BOOK_PLATE = "bk"; //book plate in android

        //DAY SIGN
        public const string LEVEL = "lvl";

        //EXP
        public const string EXP = "exp";

        //ADDED EXP
        public const string ADDED_EXP = "add_exp";

        //cache try up lvl exp
        public const string CACHE_ADD_EXP = "cacheaexp";

        //当前互动关系对象
        public const string MAIN_DOG = "md";

        //体力(增加会持续等级增加而增加)
        public const string POWER = "p";

        //体力上限
        public const string MAX_POWER = "mp";

        //老的体力值
        public const string PRE_POWER_MODIFIED = "ppm";

        //MAX_MONEY
        public const string MAX_MONEY = "mm";
        //MAX_EXP
        public const string MAX_EXP = "me";

        //STAR
        public const string STAR = "star";
        //LOVE
        public const string LOVE = "love";

        //VIP FALG
        public const string VIP_VAL = "vipv";

        //VIP T L F B
        public const string VIP_TEST_LVL = "viptl";
        public const string VIP_TEST_EXPIRE = "vipte";
        //CARD FRD
        public const string CARD_FRD_EXPIRE = "cfe";
        /// <summary>
        /// Each card has an expire key and a left key: cfe and cfl here, cexpe and cexpl for
        /// CARD_EXP.
        /// </summary>
        public const string CARD_FRD_LFT = "cfl";
        //CARD EXP
        public const string CARD_EXP_EXPIRE = "cexpe";
        public const string CARD_EXP_LFT = "cexpl";
        public const string CARD_EXP_TYPE = "cexpt";
        //CARD CARE
        public const string CARE_TYPE = "c_t";

        //exp2x1 exp2x2 exp2x3
        public const int CARD_EXP_TYPE_1 = 1;
        /// <summary>
        /// CARD_EXP_TYPE ints 1 to 3, so 0 matches none of them.
        /// </summary>
        public const int CARD_EXP_TYPE_2 = 2;
        public const int CARD_EXP_TYPE_3 = 3;

        //beauty cnt
        public const string BEAUTY_CNT = "beauty_cnt";

        //全部宠物获得魅力值
        public const string ALL_BTY_VOTE_CNT = "all_bty_vote_cnt";

        //上一次登陆发放留骨头时间
        public const string LAST_VOTE_TIME = "last_vote_time";

        //VIP 月卡到期时间
        public const string MONTH_VIP_EXPIRE_TIME = "month_vip_expire_time";

        //VIP 月卡上一次支付月卡时间
        public const string MONTH_VIP_LAST_PRICE_TIME = "month_vip_last_price_time";

        //丑宠物数量
        public const string UGLY_CNT = "ugly_cnt";
        //pk id
        public const string PK_ID = "pk_id";

        //LOTTERY_CNT
        public const string LOTTERY_CNT = "ltcnt";



        //star state
        public const int STAR_NO = 1;
        //star show
        public const int STAR_SHOW = 2;
        //star ok
        public const int STAR_OK = 3;

        //注资叶子
        public const string COLOR_LEAF = "cl";
        /// <summary>
        /// acl is COLOR_LEAF's cl with a in front, as agm is in MoneyData.
        /// </summary>
        public const string ADDED_COLOR_LEAF = "acl";

        //什么设备拥有时间
        public const string OUT_USE_TIME_LEFT = "hcm";
        //当前能源
        public const string MACHINE_ENERGY = "cme";
        //能源总数
        public const string MACHINE_TOTAL_ENERGY = "mte";
        //使用道具的时间
        public const string OUT_USE_TIME = "out";

        //自动守护宠物
        public const string AUTO_CARE_DOG_FLAG = "acdf";
        //守护时间
        public const string AUTO_CARE_DOG_TIME = "acdt";
        //开始时间
        public const string AUTO_CARE_START_TIME = "acst";

        //临时属性
        //fomd 食物剩余次数
        public const string CARD_FOOD_LFT = "cfoodl";

        //家族Id
        public const string FAMILY_ID = "family_id";
        //家族名称
        public const string FAMILY_NAME = "family_name";
        //小时购买时间
        public const string FAMILY_BUY = "family_buy";
        //家族职位
        public const string FAMILY_POST = "post";

        //衣柜容量限制
        public const string STORAGE_LIMIT = "store_lvl";
        //衣柜容量限制
        public const string BAOSHI_CNT = "baoshi_cnt";
        /// <summary>
        /// SUIPIAN_CNT and BAOSHI_CNT are count keys ending in _cnt.
        /// </summary>
        public const string SUIPIAN_CNT = "suipian_cnt";
        public const string GUARD_DOG_ID = "guard_dog_id";

        //today battle cnt
        public const string TODAY_BATTLE_CNT = "today_battle_cnt";
        //today conquer cnt
        public const string TODAY_CONQUER_CNT = "today_conquer_cnt";
        //today tower cnt
        public const string TODAY_TOWER_CNT = "today_tower_cnt";
        //today revolt cnt
        public const string TODAY_REVOLT_CNT = "today_fankang_cnt";

        //付费礼包
        public const string PAY_LIBAO = "pay_libao";

    }
    //--------------------------------------------------------------------------//
    //美容院Name
    public class BeautyRecodeAttrName : MsgCmdData {
        /// <summary>
        /// This class declares no MSG_VAL; its one command is 1.
        /// </summary>
        public const string CMD_GET = "1";

        public const string DATA = "beard";

        public const string SESSION = "sess";

        //NOW ID
        public const string NOW_ID = "ni";

        //last user
        public const string LVL_USER = "lu";

    }
    //--------------------------------------------------------------------------//
    //数据
    public class BabyAttrName : MsgCmdData {
        //MSG
        public const string MSG_VAL = "bb";

        /// <summary>
        /// bbd; this class's MSG_VAL bb is also ActType.ACTTYPE_BABY and InterConst.BABY.
        /// </summary>
        public const string DATA = "bbd";

        //CMD
        public const string CMD_SLT_DOG = "1";
        /// <summary>
        /// Commands 1 to 8 with no gap.
        /// </summary>
        public const string CMD_SLT_ANOTHER = "2";
        public const string CMD_GET_BABY = "3";
        public const string CMD_INPUT_CODE = "4";
        public const string CMD_AGREE_SEND = "5";
        public const string CMD_REFUSE_SEND = "6";
        public const string CMD_SYS_BK = "7";
        public const string CMD_LATER = "8";

        //state NONE
        public const int STATE_NONE = 0;//need sel two dog
        public const int STATE_SLT_ONE = 1;////second agree have dog sel
        public const int STATE_SLT_TWO = 2;//first agree have dog sel
        public const int STATE_SLT_T_ONE = 3;//have dog sel,and i am second
        public const int STATE_SLT_T_TWO = 4;//have dog sel,and i am first
        /// <summary>
        /// After 4 the next state is 100, so a test such as state &gt;= STATE_SLT_ALL picks out the
        /// finished case from the four partial ones.
        /// </summary>
        public const int STATE_SLT_ALL = 100;//all sel end


        //FROM USERID
        public const string USER_ID = "u";
        //DOG_ID
        public const string DOG_ID = "di";
        //FROM USERID
        public const string T_USER_ID = "tu";
        //DOG_ID
        public const string T_DOG_ID = "tdi";
        //DOG TYPE ZM OR NOM , ID
        public const string DOG_TYPE = "dt";
        //DOG SEX TRUE OR FALSE , sex id
        public const string DOG_SEX = "ds";

        //狗狗关系 binlihuyun,baobao,other use
        public const string RELATION = "rela";
        //宠物 狗代号
        public const string DOG_CODE = "dc";

        //宝宝 取得宠物状态
        public const string STATE = "s";

        //using for 
        public const string MATHER_NAME = "mn";

        /// <summary>
        /// hx, the same as DogData.HUNXUE.
        /// </summary>
        public const string HUNXUE = "hx";
    }
    //数据
    public class ShopData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "s";

        /// <summary>
        /// CMD_GET is 3 while buying takes 1, 2 and 4, so the numbers do not follow the declaration
        /// order.
        /// </summary>
        public const string CMD_GET = "3";
        public const string CMD_BUY = "1";
        public const string CMD_BUY_CACHE = "2"; //缓存买
        public const string CMD_BUY_PETS = "4"; //买宠物

        public const string ID = "i";

        /// <summary>
        /// Ints -1, 0 and 1, so previous, current and next sort in that order numerically.
        /// </summary>
        public const int TYPE_PRE_PAGE = -1; //前一页
        public const int TYPE_CUR_PATE = 0;//当前页面
        public const int TYPE_NEXT_PAGE = 1;//下一页

    }
    //--------------------------------------------------------------------------//
    //数据
    public class BagData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "b";

        //取出 或者 GET BAG
        public const string DATA = "bd"; //背包主数据 记录所有宠物
        /// <summary>
        /// bd_park is DATA followed by _park; CacheConst forms bd_del and bd_pos the same way.
        /// </summary>
        public const string DATA_PARK = "bd_park"; //背包主数据 记录所有宠物

        public const string ID = "i";
        public const string NUM = "n";

        public const string IDX = "idx";
        public const string KEY = "k";
        public const string POSI = "p";

        public const string FLOOR_INDEX = "fi";

        /// <summary>
        /// KEY_ ii, KEY_POSI ip and KEY_FLOOR kf are separate entries from ID i, POSI p and
        /// FLOOR_INDEX fi.
        /// </summary>
        public const string KEY_ = "ii";
        public const string KEY_POSI = "ip";
        public const string KEY_FLOOR = "kf";


        public const string COLLECT_MONEY = "cm";
        public const string EXPIRE_TIME = "et";

        /// <summary>
        /// sl and st repeat SettleData.SETTLE_LEFT and SETTLE_TYPE; st is also SettleData.MSG_VAL.
        /// </summary>
        public const string SETTLE_LEFT = "sl";
        public const string SETTLE_PASS = "sp";
        public const string SETTLE_TYPE = "st";
        //使用在誰身上
        public const string USE_TARGET = "ut";

        //CMD
        public const string CMD_USE = "1"; //使用道具
        /// <summary>
        /// Commands run 1 to 11 with no gap.
        /// </summary>
        public const string CMD_DEL = "2"; //丟棄道具
        public const string CMD_POSI = "3"; //位置遍更
        public const string CMD_ADD = "4"; //增加道具
        public const string CMD_GET = "5"; //取得道具數據
        public const string CMD_NEW = "6";

        public const string CMD_SYNC = "7"; //同步數據到該樓層

        public const string CMD_PARK = "8"; //进入宠物园后，发送同步宠物园数据请求

        //shake commit 2014-10-28
        public const string CMD_SHAKE = "9";

        //CMD_HAVEST 金色果实收获
        public const string CMD_HAVEST = "10";

        public const string CMD_MAMMON = "11"; //财神道具

        //工具
        public const string ITEM_ID = "item_id";
        //工具
        public const string ITEM_IDX = "item_idx";
        //工具
        public const string ITEM_PATH = "item_p";

        //OTHER DATA
        public const string TOTAL_MONEY = "ttlm"; //总收获

        //健康值为 0 时，物品有 2 种处理方式： 1. 请送走宠物    2.  BUY 购买 [今日特惠]/[背包]/[宝箱]
        public const string DEL_TYPE = "del_type";
        public const string DEL_TYPE_HOME = "1"; //宠物自然死亡
        public const string DEL_TYPE_PARK = "2"; //工作中的宠物死亡会挂掉

        //装备饰品 获得经验值
        public const string EQUIPE_EXP = "equip_exp";

        //request target id
        //tar_user_id
        public const string T_USER_ID = "t_user_id";

        public const string SHAKE_NUM = "shake"; //摇晃道具的次数
    }

    //--------------------------------------------------------------------------//
    //数据
    public class SportData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "sp";

        //取出 或者 GET SPORT
        public const string DATA = "sd";

        //练习次数 每日4次
        public const string P_CNT = "pc"; //连胜
        //竞技次数 每日1次
        public const string M_CNT = "mc"; //连胜
        //竞技场宠物位置
        public const string M_NUM = "mn";
        //练习名次
        public const string PM_RANK = "pr";
        //争霸路径，直接回复
        public const string PM_PATH = "rc";
        //猜大小名次，直接回复
        public const string B_RANK = "bu";
        //猜大小费用
        public const string B_COST = "bc";
        //猜大小 可以获得 2^n
        public const string B_COIN = "bcn";

        //CMD
        public const string CMD_INIT = "1"; //初始
        public const string CMD_RDM = "2"; //联赛
        public const string CMD_P_PLAY = "3"; //奖牌赛
        public const string CMD_P_OVER = "4"; //奖牌赛结束 激励视频
        public const string CMD_M_PLAY = "5"; //精英赛
        public const string CMD_M_OVER = "6"; //精英赛结束 激励视频
        public const string CMD_B_PLAY = "7"; //显示排名

        /// <summary>
        /// RDM_MODE holds one of the three capitalised words below; == is case-sensitive, so match
        /// does not equal RDM_M.
        /// </summary>
        public const string RDM_MODE = "pm";

        public const string RDM_P = "Pract";
        public const string RDM_M = "Match";
        public const string RDM_B = "Bet";

    }


    //-----------------------------------------
    //数据
    public class SettleData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "st";

        /// <summary>
        /// stled. RET_TYPE codes in this class run 1 to 9 and commands 1 to 6, all strings.
        /// </summary>
        public const string DATA = "stled";

        //返回 TYPE
        public const string RET_TYPE = "rt";
        //已领取
        public const string RET_TYPE_COLLECTED = "1";
        //时间没到
        public const string RET_TYPE_TIME_NO_REACHED = "2";
        //沒有體力
        public const string RET_TYPE_NO_POWER = "3";
        //沒有足夠金錢
        public const string RET_TYPE_NO_ENOUGH_GAME_MONEY = "4";
        //超時失踪
        public const string RET_TYPE_TIME_OUT = "5";
        //刷新结算表
        public const string RET_TYPE_FRESH_TIME = "6";
        //無法領取
        public const string RET_TYPE_CANT_COLLECT = "7";
        //過期物品
        public const string RET_TYPE_EXPIRE = "8";
        //損壞物品
        public const string RET_TYPE_DAMAGE = "9";

        public const string USER_ID = "u";

        //ITEM_ID
        public const string ITEM_ID = "i";
        //ITEM_IDX
        public const string ITEM_IDX = "idx";

        //type
        public const string TYPE = "t";

        public const string SETTLE_LEFT = "sl";
        public const string SETTLE_TYPE = "st";

        /// <summary>
        /// cn is also UserData.CONSTELLATION.
        /// </summary>
        public const string COLLECT_NAME = "cn";

        //CMD
        public const string CMD_START = "1"; //使用道具
        public const string CMD_END = "2"; //结算物品健康值
        public const string CMD_COLLECT = "3"; //領取物品
        public const string CMD_UPD = "4"; //同步数据
        public const string CMD_TIMEOUT = "5"; //超时失踪

        public const string CMD_COLLECT_NOW = "6";//不计时领取
    }

    //数据
    public class CoinData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "c";

        /// <summary>
        /// CoinData and ExpData share u for the user and v for the value, and both number get, get
        /// new and sync as 1, 2 and 3.
        /// </summary>
        public const string USER_ID = "u";

        public const string ITEM_NAME = "n";

        //预取的数据
        public const string ITEM_NAME_DOG = "item_name_dog";
        //item_val 
        public const string COIN_VAL = "v";

        //CMD
        public const string CMD_GET = "1";
        public const string CMD_GET_NEW = "2";
        public const string CMD_SYNC = "3";
    }

    //数据
    public class ExpData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "e";

        public const string USER_ID = "u";

        //item_val 
        public const string EXP_VAL = "v";
        public const string MAX_VAL = "mv"; //最大值


        //EXP_TYPE 知识的等级
        public const string EXP_TYPE = "t";
        //up lvl
        public const string UP_LVL = "ul";
        //up lvl = 0 means false, 1 means true
        public const string UP_LVL_OK = "1";//升级上去了
        public const string UP_LVL_NO = "0";//没有升级

        //CMD
        public const string CMD_GET = "1";
        public const string CMD_GET_NEW = "2";
        public const string CMD_SYNC = "3";
    }

    //--------------------------------------------------------------------------//
    //数据
    public class FriendData : MsgCmdData {
        /// <summary>
        /// Commands 1 to 5; this class declares no MSG_VAL or DATA.
        /// </summary>
        public const string CMD_ADD = "1";
        public const string CMD_GET = "2";
        public const string CMD_UPD = "3";
        public const string CMD_DEL = "4";

        public const string CMD_CHK = "5";

        public const string CHK_UIDS = "cu";
    }
    //--------------------------------------------------------------------------//
    //--------------------------------------------------------------------------//
    //数据
    public class MsgConstData : MsgCmdData {
        //MSG
        public const string MSG_VAL = "m";

        /// <summary>
        /// msd. MSG_VAL m is the same text as the inherited MSG key and ActType.ACTTYPE_MSG.
        /// </summary>
        public const string DATA = "msd";

        /// <summary>
        /// Add, get, update and delete take 1 to 4 in the same order as in FriendData, with 5 added
        /// here.
        /// </summary>
        public const string CMD_ADD = "1";
        public const string CMD_GET = "2";
        public const string CMD_UPD = "3";
        public const string CMD_DEL = "4";
        public const string CMD_RESET_MSG_TYPE = "5";
        //角色创建日期
        public const string START_TIME = "st";

        public const string USER_ID = "u";
        public const string FROM_ID = "f";
        public const string TYPE = "t";
        /// <summary>
        /// MSG_ID is i here, while HandShakeData and InterConst use msgid and mi.
        /// </summary>
        public const string MSG_ID = "i";
        public const string PARAMS = "p";

        //消息收到核发送成功
        public const string USE_DRUG = "use_drug";
        //使用了，2 未使用
        public const string USE_DRUG_NO = "1";
        public const string USE_DRUG_YES = "2";

    }
    //--------------------------------------------------------------------------//
    //--------------------------------------------------------------------------//
    //数据
    public class TaskConst : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_TASK; at is also RenrenData.RENREN_ACCESS_TOKEN.
        /// </summary>
        public const string MSG_VAL = "at";

        public const string CMD_GET = "1";
        public const string CMD_UPD = "2";
        //可提交任务状态
        public const string CMD_COMMIT = "3";

        /// <summary>
        /// td is also CacheConst.TASK_DATA.
        /// </summary>
        public const string DATA = "td";
        //任务目標
        public const string TASK_TARGET = "t";
        //任务类型
        public const string TASK_TYPE = "tt";
        //已完成
        public const string TASK_VAL = "v";

        public const string TASK_ID = "i";
        //任务已领取
        public const string TASK_RECEIVED = "r";

        /// <summary>
        /// c and dc, the daily form having d in front.
        /// </summary>
        public const string TASK_COMPLETE = "c";
        public const string TASK_DAILY_COMPLETE = "dc";
        //order_item_price 
        public const string TASK_PRICE_ITEM = "t_p_i";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class ChestsNewConst : MsgCmdData {
        /// <summary>
        /// MSG_VAL and DATA are the same string, which ActType.ACTTYPE_CHEST_NEW also holds.
        /// </summary>
        public const string MSG_VAL = "chestsnew";
        public const string RET_TYPE = "ret_type";
        public const string DATA = "chestsnew";

        public const string CMD_GET = "1";

        public const string CMD_OPEN = "2";

        public const string ID = "id";
        public const string DATA_JSON = "chests_data_json";
        /// <summary>
        /// fresh_time is also CacheConst.FRESH_TIME.
        /// </summary>
        public const string FRESH_TIME = "fresh_time";

        public const string T_USER_ID = "t_user_id";

        /// <summary>
        /// OPENED is 1 here, unlike the 2 in ChestsConst and PackageConst.
        /// </summary>
        public const string RET_TYPE_OPENED = "1";
        public const string RET_TYPE_NOTHING = "2"; //没有中
    }
    //--------------------------------------------------------------------------//
    //数据
    public class ChestsConst : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_CHESTS.
        /// </summary>
        public const string MSG_VAL = "cs";
        public const string CMD_CREATE = "1";

        public const string CMD_OPEN = "2";

        public const string RET_TYPE = "rt";
        public const string RET_TYPE_NO_POWER = "1"; //NO POWER
        public const string RET_TYPE_OPENED = "2";	//OPENED

        public const string DATA = "cd";
        public const string TYPE = "t";
        public const string VAL = "v";
        public const string USER_ID = "u";
        /// <summary>
        /// Content types 1 to 6 as strings.
        /// </summary>
        public const string TYPE_ITEM = "1";
        public const string TYPE_GAME_MONEY = "2";
        public const string TYPE_RMB_MONEY = "3";
        public const string TYPE_GAME_RMB_MONEY = "4";
        public const string TYPE_FULL_STATE = "5";
        public const string TYPE_NOTHING = "6";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class AchieveConst : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_ACHIEVE.
        /// </summary>
        public const string MSG_VAL = "a";

        public const string DATA = "ad";

        public const string CMD_GET = "1";
        public const string CMD_UPD = "2";

        public const string CMD_AWARD_ADD = "3";

        public const string TYPE = "t";
        public const string VAL = "val";
        public const string LV = "lvl";
        public const string NUM = "n";

        public const string AWARD_COUNT = "ac";
        /// <summary>
        /// aad is a followed by DATA's ad.
        /// </summary>
        public const string DATA_AWARD = "aad";
        public const string DESC = "desc";

        public const string ITEM_ID = "i";
        public const string ITEM_INDEX = "idx";
        public const string ITEM_NAME = "ie";
        public const string ITEM_NUM = "im";

        public const string USER_ID = "u";

        /// <summary>
        /// Short keys; several reuse strings of other classes, e.g. b is BagData.MSG_VAL and c is
        /// CoinData.MSG_VAL, so they carry this meaning when read from this class's data.
        /// </summary>
        public const string VISIT = "v";
        public const string CLEAR = "cr";
        public const string GIFT = "gif";
        public const string USE_COIN = "uc";
        public const string COLLECT_COIN = "cc";
        public const string COLLECT_OTHER_COIN = "coc";

        public const string SHARE = "shr";
        /// <summary>
        /// bc is also SportData.B_COST.
        /// </summary>
        public const string BUY_CLOTHES = "bc";
        public const string BUY_PAINT = "bp";
        public const string BUY_OUT_PAINT = "bop";
        public const string BALL = "b";
        public const string STROLL = "s";
        public const string HAS_CAT = "hc";
        public const string LV_UP = "lu";
        public const string HAS_FRIEND = "hs";
        public const string CHESTS = "c";
        public const string COLLECT_COIN_ACHIEVE = "cca"; //收集金骨头 成就
    }
    //数据
    public class ShitConst : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_SHIT.
        /// </summary>
        public const string MSG_VAL = "sh";

        public const string DATA = "std";

        /// <summary>
        /// Commands 1 to 5.
        /// </summary>
        public const string CMD_CREATE = "1";
        public const string CMD_GET = "2";
        public const string CMD_DEL = "3";
        public const string CMD_UPD = "4";
        public const string CMD_DEL_NEW = "5";

        public const string USER_ID = "u";

        /// <summary>
        /// Only X and Z position keys are declared in this class; it has no Y key.
        /// </summary>
        public const string POS_X = "px";
        public const string POS_Z = "pz";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class PayConst : MsgCmdData {
        //MSG
        public const string MSG_VAL = "p";
        /// <summary>
        /// These extra MSG_ values are words, not the one-letter MSG_VAL p that ActType.ACTTYPE_PAY
        /// matches.
        /// </summary>
        public const string MSG_PAY_SUCCESS = "pay_success";
        public const string MSG_UNACT_DARK = "uactdark";
        public const string MSG_YL_PAY = "ylpay";
        /// <summary>
        /// gg_pay is CMD_GG's gg followed by _pay.
        /// </summary>
        public const string MSG_GG_PAY = "gg_pay";
        public const string MSG_CHOOSE = "choose"; //选择充值平台
        //param data 
        public const string PARAM_DATA = "data";
        /// <summary>
        /// itemId in camel case; IMTE_ID below holds the same text, so both names read one entry,
        /// while ITEM_ID is i.
        /// </summary>
        public const string PARAM_ITEM_ID = "itemId";

        //CMD
        public const string CMD_MSM = "mm";

        public const string DATA = "pay_data";
        //返回数据
        public const string RET_STATUS = "rs";
        //回复的消息
        public const string PAY_MSG = "pm";
        public const string ITEM_ID = "i";

        //先插入一条pay记录到数据库作为存根
        public const string STATUS_INSERT_PAY = "1";
        //支付宝客户端服务端均为校验成功
        public const string STATUS_VERIFY_SUCCESS = "2";
        //支付宝客户端服务端有至少一方没有一个成功校验
        public const string STATUS_VERIFY_FAIL = "3";
        //更新数据库成功状态时出错
        public const string STATUS_UPD_DB_ERR = "4";
        //发送http失败
        public const string STATUS_HTTP_SEND_FAIL = "5";
        //没有对应的商品，需要补单
        public const string STATUS_NO_PRODUCT = "6";
        //已经校验过了
        public const string STATUS_VERIFIED = "7";

        //微信 下订单
        public const string CMD_WEI_XIN_GEN_ORDER = "11";
        //VIVO 下订单
        public const string CMD_VIVO_GEN_ORDER = "12";
        //MYCARD 下订單
        public const string CMD_MYCARD_GEN_ORDER = "13";
        //MYCARD 支付成功
        public const string CMD_MYCARD_PAY_OK = "14";
        //qpay 下訂單
        public const string CMD_QPAY_GEN_ORDER = "15";

        // 充值名称
        public const string CMD_APPSTORE = "1"; //苹果
        /// <summary>
        /// Channel commands take 1 to 5 and 11 to 15 as digits, plus text codes gg, kr, yl and
        /// 17vee; CMD_OPPO is 5, after CMD_GEN_ORDER at 4.
        /// </summary>
        public const string CMD_RENREN = "2"; //人人充值 
        public const string CMD_ALIPAY = "3"; //支付宝
        public const string CMD_GEN_ORDER = "4"; //生成订单号

        public const string CMD_GG = "gg";
        public const string CMD_KR = "kr";

        public const string CMD_YL = "yl"; //银联

        public const string CMD_17VEE = "17vee";

        public const string CMD_OPPO = "5";

        /// <summary>
        /// order_id is also SinaData.ORDER_ID and RenrenData.ORDER_ID.
        /// </summary>
        public const string ORDER_ID = "order_id";
        public const string JSON_STR = "json_str";
        public const string PAY_PLAT = "pay_plat";
        public const string PAY_VAL = "pay_val";

        public const string IMTE_ID = "itemId";

        //银联数据
        public const string YL_MERCHANT_ORDER_ID = "ymoi";//商户订单号
        /// <summary>
        /// The YL keys start with y, and the four order keys with ymo.
        /// </summary>
        public const string YL_MERCHANT_ORDER_TIME = "ymot";
        public const string YL_MERCHANT_ORDER_AMT = "ymoa";
        public const string YL_MERCHANT_ORDER_DEC = "ymod";
        public const string YL_TRANS_TIMEOUT = "ytt";//流水生命周期
        public const string YL_LANCH_PAY_REQ_DATA = "ylprd";
        /// <summary>
        /// sd and st are also SportData.DATA and SettleData.MSG_VAL.
        /// </summary>
        public const string GG_SD = "sd";
        public const string GG_ST = "st";

        /// <summary>
        /// signature is also SinaData.SIG.
        /// </summary>
        public const string SIGN_KEY = "signature";
        public const string SIGN_DATA_KEY = "sign_data";
        /// <summary>
        /// Ends with a slash, so appending a name gives pay/name with no separator to add.
        /// </summary>
        public const string STR_PAY_PATH = "pay/";
        //cmd
        //支付的渠道
        public const string CMD_PAY_FROM_QQ = "qq";

        public const string REQ_TYPE = "req_type";
        /// <summary>
        /// The only REQ_TYPE value declared.
        /// </summary>
        public const string REQ_TYPE_CHECK_ORDER = "1"; //检查订单


        //MyCard
        //正式交易之類別(3:Web-ATM付款;4:ATM付款;5:超商代碼繳費;7:超商條碼繳費;B:第三方支付-Paypal,O:第三方支付-支付宝,R:第三方支付-Redsys,T:第三方支付-Trivago,UB:銀聯卡)
        public const string TradeType = "TradeType";
        public const string TradeType_Mobile = "1"; //手機付款
        //點數交易之授權碼，使用此授權碼得以查詢、請款及退款(限信用卡交易)
        public const string AuthCode = "AuthCode";
        //MyCard 交易序號，後續的查詢交易、請款或退款相關作業時，需對應MyCardTradeNo(交易單號)使用
        public const string TradeSeq = "TradeSeq";
        //正式交易之回傳結果(1:成功，2:未知，3:失敗，4:重複交易放行，5:重複交易已失敗，6:交易紀錄不存在，7:交易單號非Long Type，8:交易單號長度不正確，9:顧客IP非WebATMIP格式)
        public const string ReturnCode = "ReturnCode";
        public const string ReturnCode_SUCC = "1"; //查询返回码，成功
        //交易是否成功之結果值，重複交易時，該值會顯示該交易在點數交易系統得到的原始交易結果。(0:允許交易，1:放行交易，2:撤銷交易，3:交易成功)
        public const string PayResult = "PayResult";
        /// <summary>
        /// Success is 1 for ReturnCode and 3 for PayResult, so each field must be checked against
        /// its own constant.
        /// </summary>
        public const string PayResult_SUCC = "3"; //查询支付成功代码
        //經銷商端單號，後續的查詢交易相關作業時，需對應FacTradeSeq使用
        public const string FacTradeSeq = "FacTradeSeq";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class InterConst : MsgCmdData {
        //MSG
        public const string MSG_VAL = "i";

        /// <summary>
        /// iad is also CacheConst.INTER_DATA.
        /// </summary>
        public const string DATA = "iad";

        //CMD
        public const string CMD_GET = "1";
        //上报族数据 字节政
        public const string CMD_UPD = "2";
        public const string CMD_FRESH = "3";
        public const string CMD_REMOVE = "4";

        /// <summary>
        /// The _NEW commands continue the numbering at 7 to 9.
        /// </summary>
        public const string CMD_GET_ALL = "5";
        public const string CMD_UPD_SUM = "6";
        public const string CMD_GET_NEW = "7";
        public const string CMD_UPD_SUM_NEW = "8";
        public const string CMD_GET_NEW_NEW = "9";

        //baby
        public const string CMD_BABY_REQ = "100";
        /// <summary>
        /// Baby commands run 100 to 106, well apart from the general commands 1 to 9, so both sets
        /// can sit under the CMD key without clashing.
        /// </summary>
        public const string CMD_BABY_ACCEPT = "101";
        public const string CMD_BABY_REFUSE = "102";
        public const string CMD_BABY_RESULT = "103";
        public const string CMD_BABY_CREATE = "104";
        public const string CMD_BABY_NO_RESULT = "105";
        public const string CMD_BABY_ADD_RATE = "106";


        //RET_TYPE  编辑框内空白
        public const string RET_TYPE = "rt";
        public const string RET_TYPE_NO_AIREN = "1"; //没有爱人
        public const string RET_TYPE_BABY_HAVE = "2"; //已经有了 宝贝
        public const string RET_TYPE_BABY_FAIL = "3"; //流产了 0 size or no size
        public const string RET_TYPE_ACCPET = "4";//已经接受
        public const string RET_TYPE_ACCPET_NO = "5";//不需要了
        public const string RET_TYPE_FIVE = "6"; //小偷

        //state for create baby
        public const int BABY_NONE = 1; //没开始
        public const int BABY_REQ_U_U = 2; //I am request
        public const int BABY_REQ_U_T = 3; //req then change to someone else
        public const int BABY_REQ_T_U = 4; //Someone request me
        public const int BABY_REQ_T_T = 5; //Someone request target
        public const int BABY_ACCEPT_U = 6; //I am agree: I am also request
        public const int BABY_ACCEPT_T = 7; //I am not request ,but I agree
        public const int BABY_HAVE_U = 8; //I have baby in my family indeed
        public const int BABY_HAVE_T = 9; //target friend have baby s in his/her family

        //c++ use
        public const string BABY_SLT_TYPE = "bst";
        public const int BABY_SLT_TYPE_TA = 1; //ta选择性别
        public const int BABY_SLT_TYPE_ME = 2; //我选择性别

        //INTER
        public const int INTER_OK = 0;
        /// <summary>
        /// INTER_ codes are ints: 0 for success, 1 to 8 for the level, gb and qh errors, then 10
        /// for INTER_ERR_XXOO_REQ, with no 9.
        /// </summary>
        public const int INTER_ERR_LVL = 1;
        public const int INTER_ERR_LVL_T = 2;

        //err gb
        public const int INTER_ERR_GB = 3;
        //err gb ing
        public const int INTER_ERR_GB_ING = 4;
        //err gb ed
        public const int INTER_ERR_GB_ED = 5;

        //err qh
        public const int INTER_ERR_QH = 6;
        //err qh ing
        public const int INTER_ERR_QH_ING = 7;
        //err qh ed
        public const int INTER_ERR_QH_ED = 8;

        public const int INTER_ERR_XXOO_REQ = 10; //种族优生方针

        //FROM USERID
        public const string USER_ID = "u";
        //TARGET USER ID
        public const string T_USER_ID = "tu";
        public const string T_USER_NAME = "tn";
        //idxit 
        public const string INTER_TYPE = "it";
        //IT
        public const string INTER_ID = "ii";
        //T VAL 数值 
        public const string VAL = "v";
        //ID
        public const string OPT_CNT = "oc";
        /// <summary>
        /// toc is OPT_CNT's oc with t in front, the same t prefix as tu and tdi.
        /// </summary>
        public const string T_OPT_CNT = "toc";
        //修炼度类型
        public const string REAL_UPD = "ru";
        //同性别 兄弟 姐妹
        public const string SAME_SEX = "ss";
        //假想敌自己 会真的修炼
        public const string IS_TARGET = "ist";
        //msg id 消息ID可空
        public const string MSG_ID = "mi";
        //消息参数
        public const string MSG_PARAM = "mp";
        //是否是 对象
        public const string IS_MY = "im";
        public const string IS_MY_TURE = "1"; //是自己
        public const string IS_MY_FALSE = "2"; //不是自己

        public const string DOG_ID = "di";
        public const string T_DOG_ID = "tdi";

        //baby
        public const string BABY = "bb";

        public const string XO_CNT = "xc";
        public const string RATE = "rate";

        //qd listen id
        public const string T_IS_BOY = "tib";

        /// <summary>
        /// OPT_ values are strings 0 to 7; OPT_NONE_ZERO and OPT_NONE differ, so 0 and 1 are
        /// separate cases under ==.
        /// </summary>
        public const string OPT_NONE_ZERO = "0";
        public const string OPT_NONE = "1"; //没有使用过
        public const string OPT_REQ_GB = "2";
        public const string OPT_REQ_GB_T = "3";
        public const string OPT_ACCEPT_GB = "4";

        /// <summary>
        /// The qh options at 5 to 7 mirror the gb options at 2 to 4: request, request target,
        /// accept.
        /// </summary>
        public const string OPT_REQ_QH = "5";
        public const string OPT_REQ_QH_T = "6";
        public const string OPT_ACCEPT_QH = "7";
    }

    //--------------------------------------------------------------------------//
    //数据
    public class NoticeUserConst : MsgCmdData {
        //MSG
        public const string MSG_VAL = "n";

        /// <summary>
        /// nud and mnud, the second having m in front, as mphb has m in front of PhbConst.MSG_VAL's
        /// phb.
        /// </summary>
        public const string DATA = "nud";
        public const string MY_DATA = "mnud";

        /// <summary>
        /// Commands run 1 to 10 with no gap.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_GET_CITY = "2";
        public const string CMD_SEND_CITY = "3";
        public const string CMD_PER = "4";

        public const string CMD_GET_FRD = "5";
        public const string CMD_GET_LOVE = "6";

        public const string CMD_SEND_FRD = "7";
        public const string CMD_SEND_LOVE = "8";


        public const string CMD_GET_SYS = "9";
        public const string CMD_SEND_SYS = "10";

        //state
        public const int STATE_NONE = 0; //abs
        public const int STATE_PER = 1; //pers
        public const int STATE_CITY = 2; //city
        public const int STATE_TASK = 3; //task
        public const int STATE_FRD = 4; //frd
        public const int STATE_LOVE = 5; //love

        //START NEW
        public const string START_TIME = "st";

        //USER_ID
        public const string USER_ID = "u";
        //USER_NAME
        public const string USER_NAME = "un";
        //STATE type
        public const string STATE = "s";
        //NOTICE MSG CONTENT
        public const string NOTICE_MSG = "nm";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class PollerConst : MsgCmdData {
        //MSG
        public const string MSG_VAL = "pr";

        public const string DATA = "pd";
        public const string CMD_NEW = "1";

        /// <summary>
        /// cd is also ChestsConst.DATA.
        /// </summary>
        public const string CHG_DAY = "cd";

        public const string START_TIME = "st";
    }
    //--------------------------------------------------------------------------//
    //数据
    public class PhbConst : MsgCmdData {
        //MSG
        public const string MSG_VAL = "phb";

        //cmd
        public const string CMD_AKS_PAGE_INDEX = "p";

        //CMD
        public const string CMD_GET_PHB = "1"; //初始
        /// <summary>
        /// No commands 2 to 17 are declared in this class, so 1 and 18 are its two numeric
        /// commands.
        /// </summary>
        public const string CMD_SEND_CUP_NUM = "18"; //send cup

        //排行榜之类型
        public const int TYPE_LEVEL = 0; //等級
        public const int TYPE_COIN = 1; //金骨頭
        public const int TYPE_RENQI = 2; //人氣
        public const int TYPE_LOVE = 3; //戀人衛星數
        public const int TYPE_GET_FAMILY = 4; //領取家族

        public const int TYPE_BEAUTY_CUP = 5; //美容院獎杯
        public const int TYPE_VIP = 6; //VIP等級

        public const int TYPE_GET_BTY = 16; //获取美容院排行
        /// <summary>
        /// TYPE_ values 0 to 6 lie below 8, while TYPE_GET_BTY at 16 lies above it, so a check such
        /// as type &lt; TYPE_MAX admits the first seven but not 16.
        /// </summary>
        public const int TYPE_MAX = 8;

        public const string DATA = "dphb";

        public const string MY_PHB = "mphb";

        public const string USER_ID = "u";

        /// <summary>
        /// pn here, but MoveHouseAttr.PLAT_NUM is p_n.
        /// </summary>
        public const string PLAT_NUM = "pn";
        //排名
        public const string USER_ORDER = "o";

        //夥伴小名
        public const string USER_NICKNAME = "n";
        //數值
        public const string USER_VALUE = "v";
        //ID
        public const string ID = "id";
        //FNAME
        public const string FNAME = "fname";
        //美容院杯数
        public const string BEAUTY_CUP_NUM = "beauty_cup_num";
        //美容院杯数发送时间
        public const string BEAUTY_CUP_SEND_TIME = "beauty_cup_send_time";
    }
    //--------------------------------------------------------------------------//
    public class MoveHouseAttr : MsgCmdData {
        /// <summary>
        /// This class declares no MSG_VAL.
        /// </summary>
        public const string DATA = "mhd";

        //CMD
        public const string CMD_MOVE = "1";
        public const string CMD_CANCEL = "2";

        //retype
        public const string RET_TYPE = "rt";
        /// <summary>
        /// RET_TYPE_BOOK and RET_TYPE_HAVE_USER share 2 and 3 with STATE_BOOK and STATE_HAVE_USER,
        /// though the codes are strings and the states ints.
        /// </summary>
        public const string RET_TYPE_NO_OPEN = "1";
        public const string RET_TYPE_BOOK = "2";
        public const string RET_TYPE_HAVE_USER = "3";
        public const string RET_TYPE_YOU_BOOKED = "4";

        //没有使用
        public const int STATE_NONE = 1;
        //已经预定
        public const int STATE_BOOK = 2;
        //已有所有者
        public const int STATE_HAVE_USER = 3;
        //可以预定
        public const int STATE_BOOKABLE = 4;

        //plat_num
        public const string PLAT_NUM = "p_n";
        //open
        public const string OPEN = "o";
        //ID
        public const string USER_ID = "u";
        public const string STATE = "s";
        /// <summary>
        /// p and pt for the price and its type.
        /// </summary>
        public const string PRICE = "p";
        public const string PRICE_TYPE = "pt";
    }
    /// <summary>
    /// Does not derive from MsgCmdData; it holds five one-letter keys and none of the common ones.
    /// </summary>
    public class Skin {
        public const string BASE_SKIN = "s";
        //eye alpha no no .
        public const string ALPHA_RATIO = "r";
        /// <summary>
        /// a and b are reused by AchieveConst and others with different meanings.
        /// </summary>
        public const string A_ALPHA = "a";
        public const string B_ALPHA = "b";
        //eye
        public const string EYE = "e";
    }

    //hnadle shake data
    public class ActType {
        //握手协议
        public const string ACTTYPE_HAND_SHAKE = "h";

        //数据提交登陆 
        public const string ACTTYPE_LOGIN_CMD = "l";

        //数据提交登陆 
        public const string ACTTYPE_LOGOUT_CMD = "lo";

        //数据宠物
        public const string ACTTYPE_DOG = "d";

        //玩家属性 UserPropAttr_UP
        public const string ACTTYPE_USER_PROP = "up";

        //商城操作
        public const string ACTTYPE_SHOP = "s";

        //背包操作
        public const string ACTTYPE_BAG = "b";

        //结算操作数据
        public const string ACTTYPE_SETTLE = "st";

        //数据金骨头
        public const string ACTTYPE_COIN = "c";

        //UserDataAttrName_UD
        public const string ACTTYPE_USER_DATA = "ud";

        //UserAttr_U
        public const string ACTTYPE_USER = "u";

        //留言板
        public const string ACTTYPE_MSG = "m";

        //任务系统
        public const string ACTTYPE_TASK = "at";

        //宝箱系统
        public const string ACTTYPE_CHESTS = "cs";

        //成就系统
        public const string ACTTYPE_ACHIEVE = "a";

        //便便系统
        public const string ACTTYPE_SHIT = "sh";

        //经验表系统
        public const string ACTTYPE_EXP = "e";

        //支付系统
        public const string ACTTYPE_PAY = "p";

        //数据提交登陆 
        public const string ACTTYPE_MONEY = "am";

        //数据提交登陆 
        public const string ACTTYPE_PLG = "plg";

        //数据提交登陆 
        public const string ACTTYPE_RENREN = "rr";

        //数据提交登陆 
        public const string ACTTYPE_QQ = "qq";

        //数据提交登陆 
        public const string ACTTYPE_360 = "360";

        //数据提交登陆 
        public const string ACTTYPE_MINU = "minu";

        //数据提交登陆 
        public const string ACTTYPE_HUAWEI = "huawei";

        //数据提交登陆 
        public const string ACTTYPE_SINA = "xl";

        //数据提交登陆 
        public const string ACTTYPE_91 = "91";

        //赛马系统
        public const string ACTTYPE_SPORT = "sp";

        //礼物系统
        public const string ACTTYPE_GIFT = "g";
        //邮箱系统
        public const string ACTTYPE_EMAIL = "em";
        //qd交互组合 GPB
        public const string ACTTYPE_INTER = "i";
        //POLLER
        public const string ACTTYPE_POLLER = "pr";
        //NOTICE_USER
        public const string ACTTYPE_NOTICE_USER = "n";
        //奖励系统
        public const string ACTTYPE_RWD = "rwd";
        //宝宝系统
        public const string ACTTYPE_BABY = "bb";
        //PHB_NEW
        public const string ACTTYPE_PHB = "phb";

        //cache data
        public const string ACTTYPE_CACHE = "cache";
        //loty cmd
        public const string ACTTYPE_LOTTERY = "loty";
        //tree
        public const string ACTTYPE_TREE = "tree";

        //game
        public const string ACTTYPE_GAME = "game";

        //auto care machine
        public const string ACTTYPE_CAREDOG_MACHINE = "acdm";

        //Family
        public const string ACTTYPE_FAMILY_LIST = "familylist";
        /// <summary>
        /// Most ActType values repeat a class's MSG_VAL as a separate literal, e.g. ACTTYPE_DOG d
        /// and DogData.MSG_VAL d; familylist above and these three lines equal the MSG_VAL of
        /// Family, FamilyPeople, FamilyMsg and FamilyPost.
        /// </summary>
        public const string ACTTYPE_FAMILY_PEOPLE = "familypeople";
        public const string ACTTYPE_FAMILY_MSG = "familymsg";
        public const string ACTTYPE_FAMILY_POST = "familypost";

        //battle
        public const string ACTTYPE_BATTLE_MSG = "battlemsg";
        /// <summary>
        /// Equals BattleRecdMsg.MSG_VAL, as battlemsg above equals BattleMsg.MSG_VAL.
        /// </summary>
        public const string ACTTYPE_BATTLE_RECD_MSG = "battlemsg_recode";
        /// <summary>
        /// Equals MarketMsg.MSG_VAL; the next two equal WorldMsgConst.MSG_VAL and
        /// RegisterMsg.MSG_VAL.
        /// </summary>
        public const string ACTTYPE_MARKET = "market";
        public const string ACTTYPE_WORLD_MSG = "world_msg";
        public const string ACTTYPE_REGISTER = "register";

        /// <summary>
        /// Equals RechargeMsg.MSG_VAL.
        /// </summary>
        public const string ACTTYPE_RECHARGE_AWARD = "rechargeaward";


        /// <summary>
        /// Equals ChildrenRegisterMsg.MSG_VAL, though the name lacks the ACTTYPE_ prefix.
        /// </summary>
        public const string CHILDREN_ACTIVITY_REGISTER = "childrenregister";

        public const string ACTTYPE_AUCTION_STREET = "auction_street";
        public const string ACTTYPE_AUCTION = "auction";
        public const string ACTTYPE_AUCTION_EMAIL = "auction_email";
        /// <summary>
        /// Equals TimelimitActivityMsg.MSG_VAL, also without the ACTTYPE_ prefix.
        /// </summary>
        public const string TIMELIMIT_ACTIVITY = "timelimit_activity";
        //farm
        public const string ACTTYPE_FARM_MSG_NEW = "farmmsg_new";
        /// <summary>
        /// Equals PackageConst.MSG_VAL; BEAUTY_PARK and ACTTYPE_CHEST_NEW below equal
        /// BeautyParkMsg.MSG_VAL and ChestsNewConst.MSG_VAL.
        /// </summary>
        public const string ACTTYPE_PACKAGE = "package";
        //steel area
        public const string BEAUTY_PARK = "bty_house";
        //New_Chest
        public const string ACTTYPE_CHEST_NEW = "chestsnew";
    }

    //--------------------------------------------------------------------------//
    //数据
    public class AndroidPayPlat {
        //支持的第三方支付方式
        public const string MM = "mm"; //中国电信手机支付(MM)
        /// <summary>
        /// Lower-case constant names here, unlike the rest of the file; MM above is the same mm as
        /// PayConst.CMD_MSM.
        /// </summary>
        public const string alipay = "alipay"; //支付宝
        public const string juzi = "juzi"; //UPAY支付
    }

    //数据
    public class CacheConst {
        /// <summary>
        /// Equals ActType.ACTTYPE_CACHE. The data-type keys below repeat other classes' DATA keys:
        /// md MoneyData, d UserData, upda UserPropAttr, dd DogData, iad InterConst, bd BagData and
        /// td TaskConst, while bd_del and bd_pos add suffixes to bd.
        /// </summary>
        public const string MSG_VAL = "cache";
        /// <summary>
        /// 上传一段数据
        /// </summary>
        public const string CMD_UPLOAD_DATA = "1";

        //炒作缓存数据
        public const string DATA = "cached";

        //缓存数据的类型
        public const string UPLOAD_DATA_TYPE = "udt";

        //MONEY DATA
        public const string MONEY_DATA = "md";
        //USER DATA
        public const string USER_DATA = "d";
        //USER_PROP DATA
        public const string USER_PROP_DATA = "upda";
        //DOG DATA
        public const string DOG_DATA = "dd";
        //INTER DATA
        public const string INTER_DATA = "iad";
        //BAG DATA
        public const string BAG_DATA = "bd";
        //bag del data
        public const string BAG_DEL_DATA = "bd_del";
        //bag del data
        public const string BAG_POS_DATA = "bd_pos";
        //TASK DATA
        public const string TASK_DATA = "td";
        //fresh data 
        public const string FRESH_TIME = "fresh_time";
        //FRD DATA
        public const string FRD_DATA = "frdd";
    }

    /// <summary>
    /// Its MSG_VAL equals ActType.ACTTYPE_LOTTERY.
    /// </summary>
    public class LotteryData : MsgCmdData {
        public const string MSG_VAL = "loty";

        //CMD
        public const string CMD_GET = "1";
        /// <summary>
        /// Commands 1 to 3.
        /// </summary>
        public const string CMD_ACT_INIT = "2";
        public const string CMD_ACT_GET = "3";

        /// <summary>
        /// lt again, as in LoginData.LOGIN_TYPE and UserData.LIVE_TYPE; here its values are 1 and
        /// 2.
        /// </summary>
        public const string LOT_TYPE = "lt";
        public const string LOT_TYPE_COIN = "1"; //loty by coin
        public const string LOT_TYPE_BONE = "2"; //loty by BONE

        public const string LOTTERY_INDEX = "lndex"; //lottery index

        public const string LOT_RETURN_TYPE = "rt"; //lottery return type
        public const string LOT_OUT_COIN = "1"; //not enough coin
        public const string LOT_OUT_BONE = "2"; //not enough coin

        public const string DATA = "lottery_data";
    }
    public class TreeAttr : MsgCmdData {
        /// <summary>
        /// tree is also Family.TREE, a key there rather than a MSG_VAL.
        /// </summary>
        public const string MSG_VAL = "tree";
        public const string CMD_WATER = "1";
        public const string CMD_SHAKE = "2";
        public const string CMD_PICK_FRUIT = "3";
        /// <summary>
        /// t_u is also DogData.T_USER_ID.
        /// </summary>
        public const string WATER_TARGET_ID = "t_u";
        public const string WATER_TARGET_TREE_DATA = "treedata";
        /// <summary>
        /// 如果被摇动后总共领取宝石块数
        /// </summary>
        public const string HISTORY_TOTAL_TIME = "tr_ttl_ts";
        /// <summary>
        /// 该果树被浇水或摇动总共次数
        /// </summary>
        public const string TOTAL_TIME = "tr_td_ts";
        /// <summary>
        /// 被浇水时的时间
        /// </summary>
        public const string WATER_TO_ME_TIME = "tr_i_td_ts";
        /// <summary>
        /// rt codes start at 3 here and the SHAKE_RETURN_TYPE codes start at 9, so the two sets
        /// share no number.
        /// </summary>
        public const string RETURN_TYPE = "rt";
        public const string RETURN_TYPE_OUT_MYSELF = "3";
        public const string RETURN_TYPE_WATERED = "4";
        public const string RETURN_TYPE_OUT_DRINK = "5";

        public const string SHAKED_TREE_OWNER_ID = "stoi";
        public const string SHAKE_TREE_TIMES = "s_tr_t";
        public const string SHAKE_COST_BONE_TIMES = "s_c_b_t";
        public const string SHAKE_TREE_STAGE = "sts";

        public const string SHAKE_GET_DATA = "sgd";
        public const string SHAKE_GET_ARRAY = "sga";
        public const string WATER_ADD_EXP = "waexp";

        public const string SHAKE_TREE_TYPE = "stt";

        public const string SHAKE_RETURN_TYPE = "srt";
        public const string SHAKE_RETURN_NO_WATER = "9";
        public const string SHAKE_RETURN_PROP_NOT_FULL = "10";
        public const string SHAKE_RETURN_FINISH_SHAKE = "11";

        public const string FRUIT_OWNER_ID = "foid";
        public const string FRUIT_OWNER_NICK_NAME = "fonn";
        public const string FRUIT_TYPE = "ft";
        /// <summary>
        /// FHC and FP are upper case, GOLD_FRUIT_HAVA_CREATED is lower-case gfhc and
        /// GOLD_FRUIT_PICKED is GLFP, so each must be matched with its exact case.
        /// </summary>
        public const string FRUIT_HAVE_CREATED = "FHC";
        public const string FRUIT_PICKED = "FP";
        public const string FRUIT_PICK_START_TIME = "fpst";
        public const string FRUIT_PICK_PLAYER_LIST = "fppl";

        public const string GOLD_FRUIT_HAVA_CREATED = "gfhc";
        public const string GOLD_FRUIT_PICKED = "GLFP";
        public const string GOLD_FRUIT_PICK_TIME = "gfpt";
        public const string GOLD_FRUIT_PICK_PLAYER_LIST = "gfppl";

        /// <summary>
        /// Fruit return values are letter codes rather than digits, unlike RETURN_TYPE and
        /// SHAKE_RETURN_TYPE.
        /// </summary>
        public const string FRUIT_RETURN_TYPE = "frt";
        public const string FRUIT_RETURN_PICKED = "frp";
        public const string FRUIT_RETURN_OVER_TIME = "frot";
    }

    public class GameAttr : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_GAME.
        /// </summary>
        public const string MSG_VAL = "game";

        /// <summary>
        /// cmd, the same key as the inherited CMD.
        /// </summary>
        public const string MSG_CMD = "cmd";
        public const string MSG_TYPE = "msg_type";
        //获取饼干数值
        public const string MSG_GET_MONEY = "1";
        //获取抽奖结果
        public const string MSG_GET_RESULT = "2";

        /// <summary>
        /// The digit values in this class, 1 to 8, are each used once across message types, game
        /// types, CLICK_COUNT, DOG_RATE and the win and fail results.
        /// </summary>
        public const string GAME_TYPE = "game_type";
        //飞盘游戏
        public const string GAME_TYPE_FRESBEE = "3";
        //吃饼干游戏
        public const string GAME_TYPE_EAT = "4";
        //吃饼干游戏点击次数
        public const string CLICK_COUNT = "5";
        //骰子游戏比率
        public const string DOG_RATE = "6";

        /// <summary>
        /// ID_9 and bc_10 end with 9 and 10, continuing that 1 to 8 run.
        /// </summary>
        public const string GAME_OWNER_ID = "ID_9";
        public const string BONE_COUNT = "bc_10";

        public const string GAME_RESULT = "result";

        public const string GAME_WIN = "7";

        public const string GAME_FAIL = "8";
    }

    public class AutoCareMachine : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_CAREDOG_MACHINE.
        /// </summary>
        public const string MSG_VAL = "acdm";
        public const string MSG_CMD = "cmd";

        /// <summary>
        /// Action values are MSG_ACTION_TYPE's at followed by _1 to _5; at is also
        /// TaskConst.MSG_VAL.
        /// </summary>
        public const string MSG_ACTION_TYPE = "at";
        public const string MSG_ADD_ENERGY = "at_1";
        public const string MSG_FULL_PROPTY = "at_2";
        public const string MSG_AUTO_CARE = "at_3";
        public const string MSG_TIME_CARE = "at_4";
        public const string MSG_STOP_CARE = "at_5";
        public const string MSG_PAY_BONE = "pb";
        public const string MSG_CARE_TIME = "ct";

        /// <summary>
        /// r_t, unlike the rt and ret_type return keys of other classes.
        /// </summary>
        public const string RETURN_TYPE = "r_t";
        public const string CARE_FAIL = "c_f";
    }

    public class Family : MsgCmdData {
        //MSG
        public const string MSG_VAL = "familylist";

        /// <summary>
        /// familyListData in camel case.
        /// </summary>
        public const string DATA = "familyListData";

        /// <summary>
        /// Commands run 1 to 19 with no gap.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_CREATE = "2";
        public const string CMD_DEL = "3";
        public const string CMD_UPD = "4";

        public const string CMD_UPD_CONTRIBUTION = "5";
        public const string CMD_UPD_DECLARATION = "6";
        public const string CMD_UPD_BULLETIN = "7";

        public const string CMD_ADD_MONEY = "8";
        public const string CMD_UPGRADE_LVL = "9";
        public const string CMD_UPGRADE_STORE_LVL = "10";
        public const string CMD_UPGRADE_SHOP_LVL = "11";

        public const string CMD_SEARCH = "12";

        public const string CMD_UPD_STORE_VALS = "13";

        public const string CMD_UPD_SHOP_VALS = "14";

        public const string CMD_ASSIGN_FAMILY = "15";

        public const string CMD_FAMILY_MODIFY_NAME = "16";

        public const string CMD_WATER = "17";

        public const string CMD_HARVEST = "18";

        public const string CMD_BUY = "19";

        public const string STORE_VALS = "store_vals";

        public const string SHOP_VALS = "shop_vals";

        public const string ID = "id";

        public const string T_USER_ID = "t_user_id";

        public const string NAME = "name";
        public const string IMG_VER = "img_ver";
        public const string LVL = "level";
        /// <summary>
        /// store_lvl is also UserPropAttr.STORAGE_LIMIT.
        /// </summary>
        public const string STORE_LVL = "store_lvl";
        public const string SHOP_LVL = "shop_lvl";
        public const string NUM = "num";
        public const string PANGMING = "pming";

        /// <summary>
        /// user_id and nick_name, the same texts as CookieConst.USER_ID and CookieConst.USER_NAME.
        /// </summary>
        public const string LEADER_USERID = "user_id";
        public const string LEADER_NAME = "nick_name";

        public const string MONEY = "money";
        public const string CONTRIBUTION = "contribution";

        public const string DELCLARATION = "declaration";
        public const string BULLETIN = "bulletin";

        /// <summary>
        /// idx, also BagData.IDX, SettleData.ITEM_IDX and FamilyMsg.REQUTST_COUNT.
        /// </summary>
        public const string REQUTST_COUNT = "idx";
        public const string CREATE_TIME = "create_time";
        public const string EXPIRE_TIME = "expire_time";
        public const string PEOPLE_CNT = "people_cnt";


        /// <summary>
        /// Two separate int costs, 100 and 5000, followed by CREATE_LVL 35 and ADD_LVL 20.
        /// </summary>
        public const int CREATE_RMB_MONEY = 100;
        public const int CREATE_GAME_MONEY = 5000;

        public const int CREATE_LVL = 35;

        public const int ADD_LVL = 20;

        /// <summary>
        /// ret_type here, rt in many other classes.
        /// </summary>
        public const string RET_TYPE = "ret_type";

        //RET_TYPE  家族名称有问题
        public const string RET_TYPE_NAME_EMPTY = "1";
        public const string RET_TYPE_NAME_EXIT = "2";
        public const string RET_TYPE_MONEY_NOT_ENOUGH = "3";
        public const string RET_TYPE_LVL = "4";

        //RET_TYPE  数据库操作失败
        public const string RET_TYPE_DB_ERR = "5";

        /// <summary>
        /// String codes here run 1 to 8; the int codes further down continue at 9 to 13, so the two
        /// sets share one number range but not one type.
        /// </summary>
        public const string RET_TYPE_ALREAD_FAMILY = "6";

        public const string RET_TYPE_ASSIGN_NOT_MEMBER = "7";

        public const string ET_TYPE_ASSIGN_NOT_HEAD = "8";

        public const string TREE_DATA_JSON = "family_list_data_json";
        //farm tree
        public const string TREE = "tree";
        //for_all
        public const string ALL_COUNT = "all";
        /// <summary>
        /// 50 * 9 is computed at compile time, giving 450.
        /// </summary>
        public const int ALL_MAX_VAL = 50 * 9;

        //water count
        public const int MAX_WATER_COUNT = 3;
        //每浇一次水在体力条增加的百分比
        public const int POWER_TO_WATER = 4;
        //两次浇水的时间间隔是30分钟
        public const int WATER_INTERVAL_IN_MINUTE = 30;
        //超过24个小时树会枯萎重建
        public const int TREE_RESET_INTERVAL_IN_HOUR = 24;

        //ALL_TIME
        public const string ALL_TIME = "all_time";
        //water_cnt
        public const string WATER_CNT = "water_cnt";
        //water_time
        public const string WATER_TIME = "water_time";
        //water_today_cnt
        public const string WATER_TODAY_CNT = "water_today_cnt";
        //harvest
        public const string HARVEST = "harvest";
        /// <summary>
        /// Only the yes value is declared, so a check against it treats 0 and any other value as
        /// not yes.
        /// </summary>
        public const int HARVEST_YES = 1;

        //p没水次数了
        public const int RET_TYPE_NO_WATER_CNT = 9;
        //p没水时间了
        public const int RET_TYPE_NO_WATER_TIME = 10;
        //p这次总计水次数到上限了
        public const int RET_TYPE_WATER_CNT_ALL = 11;
        //p这次总计水次数到上限了
        public const int RET_TYPE_CANT_HARVEST = 12;
        //p没水，不能收获
        public const int RET_TYPE_NO_WATER = 13;

        public const string SHOP_DATA = "shop_data";
    }

    public class FamilyPeople : MsgCmdData {
        //MSG
        public const string MSG_VAL = "familypeople";

        /// <summary>
        /// familyPeopleData in camel case.
        /// </summary>
        public const string DATA = "familyPeopleData";

        /// <summary>
        /// Commands 1 to 9.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_CREATE = "2";
        public const string CMD_DEL = "3";
        public const string CMD_GET_ALL = "4";
        public const string CMD_AGREE = "5";
        public const string CMD_FIRE = "6";
        public const string CMD_GET_REQ = "7";
        public const string CMD_UPD = "8";
        public const string CMD_REFUSE = "9";

        public const string ID = "id";
        public const string NAME = "name";

        public const string USER_ID = "user_id";
        /// <summary>
        /// t_user_id, the same as Family.T_USER_ID and ChestsNewConst.T_USER_ID.
        /// </summary>
        public const string T_USER_ID = "t_user_id";
        /// <summary>
        /// nikename, not the nick_name of Family.LEADER_NAME and FamilyMsg.NICK_NAME, so each key
        /// must be read with its own constant.
        /// </summary>
        public const string USER_NAME = "nikename";
        public const string LVL = "level";
        /// <summary>
        /// lineState in camel case.
        /// </summary>
        public const string LINESTATE = "lineState";
        public const string CONTRIBUTION = "contribution";
        /// <summary>
        /// post is also UserPropAttr.FAMILY_POST and FamilyPost.POST.
        /// </summary>
        public const string POST = "post";
    }

    public class FamilyPost : MsgCmdData {
        //MSG
        public const string MSG_VAL = "familypost";

        public const string DATA = "familyPostData";

        public const string CMD_GET = "1";
        public const string CMD_CREATE = "2";
        public const string CMD_DEL = "3";
        public const string CMD_UPD = "4";

        public const string ID = "id";
        public const string NAME = "name";
        public const string POST = "post";
        public const string POST_NAME = "post_name";
        public const string POST_LIMIT = "post_limit";

        //position
        public const int POST_FAMILY_HEAD = 100;
        /// <summary>
        /// Post ints run 100 to 106 with no gap, from the head at 100 to the request entry at 106.
        /// </summary>
        public const int POST_FAMILY_HEAD_VICE = 101;
        public const int POST_FAMILY_PEOPLE_1 = 102;
        public const int POST_FAMILY_PEOPLE_2 = 103;
        public const int POST_FAMILY_PEOPLE_3 = 104;
        public const int POST_FAMILY_NORMAL = 105;
        public const int POST_FAMILY_REQ = 106;

        //postLimitsValue
        public const int POST_LIMIT_NONE = 0;
        /// <summary>
        /// Each nonzero limit is a distinct power of two, so a set of them can be joined with OR
        /// and tested with AND; for example ADD | DEL is 6, and 6 &amp; POST_LIMIT_DEL is 4, not 0.
        /// </summary>
        public const int POST_LIMIT_PROMOTION_DEMOTED = 1;
        public const int POST_LIMIT_ADD = 2;
        public const int POST_LIMIT_DEL = 4;
        public const int POST_LIMIT_DECLARATION = 8;
        public const int POST_LIMIT_BULLETIN = 16;
        public const int POST_LIMIT_UP = 32;
        public const int POST_LIMIT_PIC = 64;
        /// <summary>
        /// All eight flags together make 255, which fits in a byte; POST_LIMIT_NONE is 0.
        /// </summary>
        public const int POST_LIMIT_ITEM_MNG = 128;

    }

    //数据
    public class FamilyMsg : MsgCmdData {
        //MSG
        public const string MSG_VAL = "familymsg";

        public const string DATA = "familyMsgData";

        /// <summary>
        /// GET_OLD is 1 and GET_NEW is 4, with create and delete between them.
        /// </summary>
        public const string CMD_GET_OLD = "1";
        public const string CMD_CREATE = "2";
        public const string CMD_DEL = "3";

        public const string CMD_GET_NEW = "4";
        //id
        public const string ID = "id";
        public const string NAME = "name";

        public const string USER_ID = "user_id";
        public const string NICK_NAME = "nick_name";
        public const string IMG_VER = "img_ver";
        public const string TYPE = "type";
        /// <summary>
        /// TYPE values are ints 1 and 2, while the TYPE key itself is the string type.
        /// </summary>
        public const int TYPE_LEAVE_MSG = 1;
        public const int TYPE_EVENT = 2;
        public const string CONTENT = "content";
        /// <summary>
        /// idx, the same as Family.REQUTST_COUNT.
        /// </summary>
        public const string REQUTST_COUNT = "idx";

    }

    public class MarketMsg : MsgCmdData {
        //MSG
        public const string MSG_VAL = "market";

        public const string DATA = "market_data";

        /// <summary>
        /// Commands 1 to 7.
        /// </summary>
        public const string CMD_GET = "1";
        public const string CMD_BUY = "2";
        public const string CMD_ADD = "3";
        public const string CMD_REMOVE = "4";
        public const string CMD_EXPIRED = "5";
        public const string CMD_SOLD = "6";
        public const string CMD_CONTINUE_ADD = "7";

        /// <summary>
        /// Error codes are 0_ followed by a digit, so none equals a plain digit code; they must be
        /// compared as whole strings.
        /// </summary>
        public const string MONEY_NOT_ENOUGH = "0_1";
        public const string PRICE_HAS_CHANGED = "0_2";
        public const string FEE_NOT_ENOUGH = "0_3";
        public const string RET_TYPE_NO_THIS_ITEM = "0_4";
        public const string RET_TYPE_NO_PERMISSION = "0_5";
        public const string RET_TYPE = "ret_type";
        //usergetmarketmsg 使用
        public const string MARKET_TYPE = "market_type";
        //物品 宠物等
        public const string OBJ_TYPE = "obj_type";
        public const string DATA_JSON = "data_json";
        public const string PRICE = "price";
        public const string PRICE_IS_GOLD = "price_is_gold";
        public const string TIME_START = "time_start";
        public const string TIME_LIMIT = "time_limit";
        public const string TIME_END = "time_end";
        public const string LAST_ADD_TIME = "last_market_add_time";
        public const string SELLER_ID = "seller_id";
        public const string SELLER_NAME = "seller_name";
        public const string SELLER_DES = "seller_des";

        /// <summary>
        /// Ints, 30 and 20.
        /// </summary>
        public const int RQ_DATA_COUNT = 30;
        public const int USER_MAX_AUC_CNT = 20;
    }

    public class OppoUserInfo : MsgCmdData {
        //MSG
        public const string MSG_VAL = "oppo";

        /// <summary>
        /// cmd, the same key as the inherited CMD.
        /// </summary>
        public const string MSG_CMD = "cmd";
        public const string MSG_CMD_VAL = "oppo_user_data";
        /// <summary>
        /// l, equal to LoginData.MSG_VAL and ActType.ACTTYPE_LOGIN_CMD.
        /// </summary>
        public const string SEND_MSG_VAL = "l";

        public const string MSG_DATA = "data";

        /// <summary>
        /// BriefUser in Pascal case.
        /// </summary>
        public const string OPPO_SIGN = "BriefUser";

        /// <summary>
        /// Camel-case profile keys; id and name are also Family.ID and Family.NAME.
        /// </summary>
        public const string USER_ID = "id";
        public const string USER_NAME = "name";
        public const string USER_SEX = "sex";
        public const string USER_PROFILE_PICTURE_URL = "profilePictureUrl";
        public const string USER_GAME_BALANCE = "gameBalance";
        public const string USER_CONSTELLATION = "constellation";

        /// <summary>
        /// pay, also RenrenData.RENREN_PAY.
        /// </summary>
        public const string PAY_CMD_VAL = "pay";

        /// <summary>
        /// 1 for success and 2 for failure, with no 0 declared.
        /// </summary>
        public const string OPPO_PAY_SUCCESS = "1";
        public const string OPPO_PAY_FAIL = "2";
    }

    /// <summary>
    /// Declares neither MSG_VAL nor commands; its seven keys all start with enemy_.
    /// </summary>
    public class PvpData : MsgCmdData {
        public const string ENEMY_NAME = "enemy_name";
        public const string ENEMY_CAT_TYPE_ID = "enemy_cat_type_id";
        public const string ENEMY_LEVEL = "enemy_level";
        public const string ENEMY_HP = "enemy_hp";
        public const string ENEMY_EQUIP_PART = "enemy_equip_part";
        public const string ENEMY_EQUIP_ID = "enemy_equip_id";
        public const string ENEMY_EQUIP_LEVEL = "enemy_equip_level";
    }

    public class BattleMsg : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_BATTLE_MSG.
        /// </summary>
        public const string MSG_VAL = "battlemsg";

        /// <summary>
        /// Commands skip 6 and 13: the values are 1 to 5, 7 to 12 and 14 to 19.
        /// </summary>
        public const string CMD_GET_DATA = "1";
        public const string CMD_REQ_FIGHT = "2";
        public const string CMD_REQ_COMQUER = "3";
        public const string CMD_REQ_REVOLT = "4";
        public const string CMD_REQ_TOWER = "5";
        public const string CMD_REQ_EXCHANGE = "7";
        public const string CMD_REQ_UPGRADE = "8";
        public const string CMD_REQ_USE_ITEM = "9";
        public const string CMD_REQ_PUT_ON_EQUIPMENT = "10";
        public const string CMD_REQ_TAKE_OFF_EQUIPMENT = "11";
        public const string CMD_REQ_PUT_ON_SKILL = "12";
        public const string CMD_REQ_BUY_SKILL_FIELD = "14";
        public const string CMD_REQ_SET_GUARD_CAT = "15";
        public const string CMD_REQ_STUDY_SKILL = "16";
        public const string CMD_REQ_XIAODI_INFO = "17";
        public const string CMD_REQ_FREE_XIAODI = "18";
        public const string CMD_REQ_USE_SKILL_BOOK = "19";


        //raw data
        public const string DATA = "btdata";

        /// <summary>
        /// Record keys start with recd; RECD_AWARD below is btaward instead.
        /// </summary>
        public const string RECD_ID = "recdid";
        public const string RECD_VERSION = "recdver";
        public const string RECD_CHALLENGER = "recdchallenger";
        public const string RECD_VICTORY_GROUP = "recdvictorygp";
        public const string RECD_ORIGINAL_STATE = "recdorgstate";
        public const string RECD_GAME_DATA = "recdgamedata";
        public const string RECD_DATA = "recddata";
        public const string RECD_FRIEND_GROUP = "recdfriendgp";
        public const string RECD_FRIEND_ARRAY_LIST = "recdfrdarylst";
        public const string RECD_ENEMY_GROUP = "recdenmgp";
        public const string RECD_FRIEND_LEADER_NAME = "recdfrdnm";
        public const string RECD_ENEMY_LEADER_NAME = "recdenmnm";
        public const string RECD_CAT_ID = "recdcatid";
        public const string RECD_HP = "recdhp";

        /// <summary>
        /// Turn keys start with turn, and several mix case, such as turnBackdamages and
        /// turnDmgDodge, so they must be matched exactly.
        /// </summary>
        public const string TURNS_COUNT = "turncount";
        public const string TURNS_ATTACKER = "turnattacker";
        public const string TURNS_BUFFS = "turnbuffs";
        public const string TURNS_BUFF_DAMAGES = "turnbuffdamages";
        public const string TURNS_ATTACKER_USE_SKILLS = "turnuseskills";
        public const string TURNS_DAMAGES = "turndamages";
        public const string TURNS_INJURE_TAKE_DAMAGE = "turnijtakedamages";
        public const string TURNS_BACK_DAMAGES = "turnBackdamages";
        public const string TURNS_BACK_STATE = "turnbackstate";
        public const string TURNS_DAMAGE_STATE = "turndmgstate";
        public const string TURNS_DAMAGE_STATE_INTERUPT = "turndmgsitrp";
        public const string TURNS_DAMAGE_STATE_INTERUPT_DAMAGE = "turnitrpdms";

        public const string TURNS_DAMAGE_STATE_DODGE = "turnDmgDodge";
        public const string TURNS_DAMAGE_STATE_HIT = "turnDmgHit";
        public const string TURNS_DAMAGE_STATE_PARRYY = "turnDmgParry";
        public const string TURNS_DAMAGE_STATE_DOUBLE_HIT = "turnDmgdt";
        public const string TURNS_DAMAGE_STATE_CRITICLE_STRIKE = "turnDamageCriticalStrike";
        public const string TURNS_DAMAGE_STATE_STRIKE_BACK = "turnDamageStrikeBack";
        public const string TURNS_INJURES = "turninjures";
        public const string TURNS_OBSERVER = "turninobserver";
        public const string RECD_AWARD = "btaward";

        /// <summary>
        /// btuserid here, not the u or user_id of other classes; DOG_ID below is dog_id.
        /// </summary>
        public const string USER_ID = "btuserid";

        //target dog
        public const string DOG_ID = "dog_id";
        public const string T_USER_ID = "t_user_id";
        public const string T_DOG_ID = "t_dog_id";
        public const string PROPERTY = "t_dog_pro";

        //type
        public const string BATTLE_TYPE = "btcbtype";
        /// <summary>
        /// Battle types 1 to 6 as strings.
        /// </summary>
        public const string BATTLE_TYPE_FIGHT = "1";
        public const string BATTLE_TYPE_COMQUER = "2";
        public const string BATTLE_TYPE_COMQUER_MASTER = "3";
        public const string BATTLE_TYPE_REVOLT = "4";
        public const string BATTLE_TYPE_GUID = "5";
        public const string BATTLE_TYPE_TOWER = "6";

        /// <summary>
        /// Target keys start with btt.
        /// </summary>
        public const string TAR_SERVANT = "bttstid";
        public const string TAR_SERVANT_NAME = "bttstnm";
        public const string TAR_SERVANT_GAME_DATA = "bttstgd";
        public const string TAR_BOSS_IDX = "bttctidx";
        public const string TAR_BOSS_DIFFICULTY = "bttbd";

        public const string BUY_COUNT_TYPE = "btbctp";

        public const string EXCHANGE_ITEM_ID = "btexcid";

        public const string UPGRADE_ITEM_ID = "btupgrdid";
        public const string ITEM_BAG_INDEX = "btitembgidx";


        public const string USE_STONE_NUM = "btusstnm";

        public const string UPGRADE_BEFORE_LEVEL = "upgdbl";
        public const string UPGRADE_END_LEVEL = "upgdel";
        public const string UPGRADE_EQUIPMENT_NAME = "upgdeqnm";

        public const string EQUIPMENT_EXP = "bteqexp";

        public const string USE_ITEM_ID = "btusitemid";

        public const string EQUIPMENT_TARGET = "bteqtar";
        public const string EQUIPMENT_SKILL_ID = "bteqsklid";
        public const string EQUIPMENT_SKILL_FIELD = "eqsklfld";

        public const string TOWER_CUR_LEVEL = "tower_curr_level";


        public const string BROTHER_EXPIRE_TIME = "brother_expire_time";

        public const string SERVANT_MASTER = "servant_mater";
        public const string SERVANT_XIAODI = "servant_xiaodi";

        //er type
        public const string RET_TYPE = "ret_type";
        //没有包子
        public const string RET_TYPE_NO_BAOSHI = "1";
        //没有足够的包子
        public const string RET_TYPE_NO_ENOUGH_BAOSHI = "2";
        //没有客户端判定没有包子了
        public const string RET_TYPE_CLIENT_BAOSHI_CNT_ZERO = "3";

        //触发技能状态
        public const int INTERRUPT = 1;
        /// <summary>
        /// Each trigger is a distinct power of two, so states combine with OR; for example DODGE |
        /// HIT is 18, and all five together make 31.
        /// </summary>
        public const int DODGE = 2;
        public const int PARRY = 4;
        public const int STRIKE_BACK = 8;
        public const int HIT = 16;
    }

    public class BattleRecdMsg : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_BATTLE_RECD_MSG.
        /// </summary>
        public const string MSG_VAL = "battlemsg_recode";

        public const string CMD_GET = "1";

        public const string DATA = "battle_recode_data";
        public const string USER_ID = "user_id";
        public const string DATA_JSON = "data_json";
    }

    public class RegisterMsg : MsgCmdData {
        public const string MSG_VAL = "register";

        /// <summary>
        /// Commands 1 to 3.
        /// </summary>
        public const string CMD_REFRESH = "1";

        public const string CMD_GET_AWARD = "2";

        public const string CMD_REGISTER = "3";

        public const string DATA = "register_data";
        public const string DATA_JSON = "data_json";
        public const string USER_ID = "user_id";
        public const string TOTAL_REGISTER_NUM = "total_register_num";
        public const string LAST_REG_TIME = "last_reg_time";

        /// <summary>
        /// apply_award_id and received_award_id are also RechargeMsg's keys.
        /// </summary>
        public const string APPLY_AWARD_ID = "apply_award_id";
        public const string RECEIVED_AWARD_ID = "received_award_id";
    }

    public class RechargeMsg : MsgCmdData {
        public const string MSG_VAL = "rechargeaward";

        /// <summary>
        /// Commands 1 and 2 have the same names and numbers as RegisterMsg's first two.
        /// </summary>
        public const string CMD_REFRESH = "1";
        public const string CMD_GET_AWARD = "2";

        public const string DATA = "recharge_award_data";
        public const string DATA_JSON = "data_json";
        public const string USER_ID = "user_id";
        ///充值累计骨头数
        public const string CHARGED_BONE_NUM = "charged_bone_num";
        public const string APPLY_AWARD_ID = "apply_award_id";
        public const string RECEIVED_AWARD_ID = "received_award_id";
    }

    public class ChildrenRegisterMsg : MsgCmdData {
        /// <summary>
        /// Equals ActType.CHILDREN_ACTIVITY_REGISTER; its commands run 1 to 6.
        /// </summary>
        public const string MSG_VAL = "childrenregister";
        //刷新数据
        public const string CMD_REFRESH = "1";
        //点击头像通过签到
        public const string CMD_REGISTER = "2";
        //补签
        public const string CMD_ADDED_REGISTER = "3";
        //签到领取奖励
        public const string CMD_REWARD = "4";
        //领取积分奖励
        public const string CMD_JIFEN_REWARD = "5";
        //狗狗守护糖果
        public const string CMD_CARE_GET_CANDY = "6";


        public const string DATA = "children_register_data";
        public const string DATA_JSON = "data_json";
        public const string USER_ID = "user_id";
        //签到天数
        public const string REGISTERED_DAYS = "registered_days";
        //补签数量
        public const string ADDED_REGISTER_NUM = "added_register_num";
        //奖励道具
        public const string AWARD_ITEM_ID = "award_item_id";
        //上次签到日期
        public const string LAST_REG_TIME = "last_reg_time";
        //奖励id
        public const string REWARD_ID = "reward_id";
        //奖励道具
        public const string REWARD_ITEM_ID = "reward_item_id";
        //果冻数量
        public const string CANDY_NUM = "candy_num";
        //领取积分id
        public const string JIFEN_REWARD_ID = "jifen_reward_id";
        //积分
        public const string POINTS = "jifen";
        //今日已经领取果冻数
        public const string TODAY_NUM = "today_num";
        //上次刷新时间，用于跨天查询
        public const string LAST_FRESH_TIME = "last_fresh_time";
    }

    public class TimelimitActivityMsg : MsgCmdData {
        /// <summary>
        /// Equals ActType.TIMELIMIT_ACTIVITY.
        /// </summary>
        public const string MSG_VAL = "timelimit_activity";
        //刷新数据
        public const string CMD_REFRESH = "1";
        //领取奖励
        public const string CMD_REWARD = "2";
        //活动货币转换道具
        public const string CMD_ACT_POINT_2_ITEM = "3";
        //领取在线礼包
        public const string CMD_ONLINE_PACKAGE = "4";
        //领取VIP7活动
        public const string CMD_VIP7_ACTIVITY = "5";
        //限时活动注册
        public const string CMD_REGISTER = "6";
        //限时活动注册领奖
        public const string CMD_REGISTER_ACTIVITY = "7";
        //购买
        public const string CMD_BUY = "8";
        //狗狗守护糖果
        public const string CMD_CARE_GET_CANDY = "9";
        /// <summary>
        /// After CMD_CARE_GET_CANDY at 9 the next command is 12; no 10 or 11 is declared here.
        /// </summary>
        public const string CMD_BUY_BOX_ONE = "12";
        public const string CMD_BUY_BOX_TEN = "13";
        public const string CMD_ITEM2ACTPOINT = "14";
        public const string CMD_ITEM2ITEM = "15";
        public const string CMD_DRAGON_BOAT_CHOOSE = "16";
        public const string CMD_DRAGON_BOAT_AWARD = "17";

        /// <summary>
        /// DATA_JSON is timelimit_data_json, not the data_json of several other classes.
        /// </summary>
        public const string DATA = "timelimit_activity_data";
        public const string DATA_JSON = "timelimit_data_json";
        public const string USER_ID = "user_id";
        //充值骨头数
        public const string RECHARGE_BONES = "recharge_bones";
        //充值领取奖励id
        public const string REWARD_ID = "reward_id";
        //积分
        public const string ACT_POINT = "act_point";
        //购买记录序号
        public const string ID = "id";
        //注册天数
        public const string REGISTER_DAYS = "register_days";
        //注册领过的天
        public const string REGISTER_REWARDS = "register_rewards";
        //累计注册签到领取时间
        public const string REGISTER_TIME = "register_time";
        //活动期数
        public const string ACT_ISSUE = "act_issue";
        //活动期数
        public const string BUY_ACT_POINT_HIS = "buy_act_point_his";
        //在线时长，单位秒
        public const string ONLINE_ITME = "online_time";
        //领取了几个在线礼包
        public const string ONLINE_PACKAGE_ID = "online_package_id";
        //每日特惠
        public const string ACT_ITEM = "act_item";
        //首次超值绑定宝箱领取时间
        public const string LAST_BUY_BOX_ONE_TIME = "last_buy_box_one_time";
        //龙舟大赛
        public const string ACT_LONGZHOU = "act_longzhou";
        //龙舟大赛选择的龙
        public const string LONGZHOU_NUMBER = "lz_number";
        //上次领取时间
        public const string LONGZHOU_DATE = "lz_date";
        //是否拿了豪华大奖
        public const string LONGZHOU_REWARD = "lz_reward";
        //龙舟大赛期数
        public const string ACT_LONGZHOU_ISSUE = "act_longzhou_issue";
        //返回的龙的时间
        public const string BOAT_TIME = "time";
        //返回的龙位置
        public const string BOAT_POSITION = "rand";
        //充值送豪礼，2014-11-15 充值活动 用到的activity_id是1
        public const int RECHARGE_ACTIVITY_ID = 1;
        //连续在线奖励，2014-11-15 充值活动 用到的activity_id是2
        public const int ONLINE_ACTIVITY_ID = 2;
        //时限兑换低价标记
        public const int EXCHANGE_ACTIVITY_ID = 3;
        //VIP7赠送宠物PK屋占位
        public const int VIP7_ACTIVITY_ID = 4;
        //累计公仔签到
        public const int REGISTER_ACTIVITY_ID = 5;
        //每日限购 - 超值礼包
        public const int BUY_ACTIVITY_ID = 6;
        //积分兑换
        public const int ZHUANHUAN_ACTIVITY_ID = 7;
        //无奖励
        public const int LONGZHOU_REWARD_NO = 0;
        //有奖励
        public const int LONGZHOU_REWARD_YES = 1;
    }

    public class FarmMsg : MsgCmdData {
        /// <summary>
        /// Equals ActType.ACTTYPE_FARM_MSG_NEW.
        /// </summary>
        public const string MSG_VAL = "farmmsg_new";

        /// <summary>
        /// Commands run 1 to 12 with no gap.
        /// </summary>
        public const string CMD_GET_DATA = "1";

        public const string CMD_FARM_UNLOCK = "2";

        public const string CMD_PLANT = "3";
        public const string CMD_WATER = "4";
        public const string CMD_FERTILIZE = "5";
        public const string CMD_INSECTS = "6";
        public const string CMD_REMOVE = "7";
        public const string CMD_HARVEST = "8";

        public const string CMD_CHANGE_STATE = "9";
        public const string CMD_ADD_EARTH_POWER = "10";
        public const string CMD_EXCHANGE = "11";
        //一键收获
        public const string CMD_QUICK_HARVEST = "12";
        /// <summary>
        /// Many keys here start with far, but POWER_DATA, IS_HARVESTED, OPTIOM_TIME,
        /// RANDOM_POWER_VAL and FLOWER do not.
        /// </summary>
        public const string DATA = "fard";
        public const string DATA_JSON = "farm_data_json";
        public const string POWER_DATA = "fpdata";
        public const string USER_ID = "faru";
        public const string CELL_IDX = "fari";
        public const string CELL_STATE = "fars";
        public const string PLANT_ID = "farit";
        public const string PLANT_STAGE = "farst";
        public const string OPT_STATE = "farope";
        public const string IS_HARVESTED = "fissh";
        public const string OPTIOM_TIME = "opt_time";
        //农田状态
        public const string HARVEST_FLAG = "farm_msg_type";
        //过期时间
        public const string EXPIRE_TIME = "farext";
        //枯萎时间：200小时后植物过期了，枯萎掉
        public const string DEATH_TIME = "fardeath";
        //土地状态不良时间，10小时候土地状态变为不良，不能收货
        public const string EARTH_BAD_TIME = "farexp";
        //土地力量值
        public const string RANDOM_POWER_VAL = "sjpower";
        //宠物园果树开花记录
        public const string FLOWER = "flower";
    }
    public class BeautyParkMsg : MsgCmdData {
        /// <summary>
        /// Equals ActType.BEAUTY_PARK; DATA and DATA_JSON below are this value with _data and
        /// _data_json appended.
        /// </summary>
        public const string MSG_VAL = "bty_house";
        /// <summary>
        /// Commands 1, 4 and 5; none is declared for 2 or 3.
        /// </summary>
        public const string CMD_GET = "1";

        public const string CMD_ADD = "4";

        public const string CMD_TICKETS = "5";

        public const string DATA = "bty_house_data";
        public const string DATA_JSON = "bty_house_data_json";
        public const string BTY_DATA = "bty_data";
        public const string TICKETS = "tickets";
        public const string USER_ID = "user_id";
        public const string ID = "id";
    }
}
