/*
 * Collects the string keys a character rig uses: slash-separated bone paths under the Bip01
 * skeleton, the names and full paths of attachment cubes hung on those bones, and resource paths
 * for dress and body meshes grouped by kind. Skeleton paths are built by concatenation so each
 * extends its parent, and body paths share one prefix. Two 18-entry arrays list head and eyeball
 * resource paths side by side. Being const, the strings are inlined into calling code at compile
 * time, so assemblies that use them need rebuilding after a change.
 */
using UnityEngine;

/// <summary>
/// Has only const and static members, so nothing needs an instance of it.
/// </summary>
public class PartConstants
{
	// 骨骼名称部分
	
	public const string SKELETON_RIG = "Bip01";
	/// <summary>
	/// Each skeleton constant appends child names to its parent, so SKELETON_ROOT_SPINE expands to
	/// "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1". Renaming a segment here changes every path
	/// built on it. Unity's Transform.Find accepts such slash-separated paths relative to the
	/// object it is called on.
	/// </summary>
	public const string SKELETON_RIG_ROOT = SKELETON_RIG + "/Bip01 Pelvis";
	public const string SKELETON_ROOT_SPINE = SKELETON_RIG_ROOT + "/Bip01 Spine/Bip01 Spine1";
	/// <summary>
	/// Same text as PATH further down; the neck is where the head and both arm chains branch off in
	/// the PATH_ constants.
	/// </summary>
	public const string SKELETON_SPINE_CHEST = SKELETON_ROOT_SPINE + "/Bip01 Neck";
	/// <summary>
	/// Differs from SKELETON_CHEST_HEAD only in its last segment, "/head" against "/Bip01 Head".
	/// SKELETON_FACE and SKELETON_HEAD_FRISBEE_CUBE are built from the second one.
	/// </summary>
	public const string _SKELETON_CHEST_HEAD = SKELETON_SPINE_CHEST + "/head";
	public const string SKELETON_CHEST_HEAD = SKELETON_SPINE_CHEST + "/Bip01 Head";
	public const string SKELETON_FACE = SKELETON_CHEST_HEAD + "/face";
	/// <summary>
	/// Expands to exactly the same text as PATH_FRISBEE, whose last segment is CUBE_FRISBEE.
	/// </summary>
	public const string SKELETON_HEAD_FRISBEE_CUBE = SKELETON_CHEST_HEAD + "/FrisbeeCube";
	/// <summary>
	/// The tail chain branches from the pelvis rather than the spine; SKELETON_ROOT_TAIL1 plus
	/// "/TailCube" gives PATH_TAIL.
	/// </summary>
	public const string SKELETON_ROOT_TAIL1 = SKELETON_RIG_ROOT + "/Bip01 Tail/Bip01 Tail1";
	public const string SKELETON_ROOT_TAIL2 = SKELETON_ROOT_TAIL1 + "/Bip01 Tail2";
	
	// 绑点名称部分
	
	public const string CUBE_HEAD = "HeadCube";
	/// <summary>
	/// Each cube name equals the last segment of one PATH_ constant below, eleven names for eleven
	/// paths. A cube can therefore be found by its name under its bone, or by full path from the
	/// rig root.
	/// </summary>
	public const string CUBE_LHAND = "LHandCube";
	public const string CUBE_RHAND = "RHandCube";
	public const string CUBE_LLEG = "LLegCube";
	public const string CUBE_RLEG = "RLegCube";
	public const string CUBE_BODY_CUBE = "BodyCube";
	public const string CUBE_FUBU = "FubuCube";
	public const string CUBE_ASS = "AssCube";
	public const string CUBE_TAIL = "TailCube";
	public const string CUBE_REQ = "ReqCube";
	public const string CUBE_FRISBEE = "FrisbeeCube";
	
	// 绑点路径部分
	public const string PATH = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck";
	
	/// <summary>
	/// These paths are written out as literals rather than built from the skeleton constants, so
	/// renaming a bone above leaves them unchanged. PATH_HEAD, PATH_REQ and PATH_FRISBEE share the
	/// Bip01 Head parent.
	/// </summary>
	public const string PATH_HEAD = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/HeadCube";
	public const string PATH_LHAND = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/Bip01 L Hand/LHandCube";
	/// <summary>
	/// Both leg cubes hang from a forearm bone of the arm chains, one level above the Bip01 L Hand
	/// or Bip01 R Hand that holds the matching hand cube.
	/// </summary>
	public const string PATH_LLEG = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 L Clavicle/Bip01 L UpperArm/Bip01 L Forearm/LLegCube";
	public const string PATH_RHAND = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/Bip01 R Hand/RHandCube";
	public const string PATH_RLEG = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 R Clavicle/Bip01 R UpperArm/Bip01 R Forearm/RLegCube";
	/// <summary>
	/// FubuCube and AssCube are both direct children of Bip01 Spine1.
	/// </summary>
	public const string PATH_FUBU = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/FubuCube";
	public const string PATH_ASS = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/AssCube";
	public const string PATH_TAIL = "Bip01/Bip01 Pelvis/Bip01 Tail/Bip01 Tail1/TailCube";
	public const string PATH_REQ = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/ReqCube";
	public const string PATH_FRISBEE = "Bip01/Bip01 Pelvis/Bip01 Spine/Bip01 Spine1/Bip01 Neck/Bip01 Head/FrisbeeCube";
	/// <summary>
	/// A bare name with no bone path, so Transform.Find resolves it only as a direct child of the
	/// transform it is called on.
	/// </summary>
	public const string PATH_BODY = "BodyCube";
	
	// 资源基本路径部分
	
	public const string PARTS_DRESS_PREFIX = "dress/";
	/// <summary>
	/// Every PARTS_DRESS_ value starts with "dress/", the text of PARTS_DRESS_PREFIX, though most
	/// are written as full literals instead of being built from it.
	/// </summary>
	public const string PARTS_DRESS_BACK_FLY = "dress/back_fly";
	
	/// <summary>
	/// The value, not the constant name, decides which asset loads. The SHIRT_B and SHIRT_G groups
	/// point at dress/boy_01 to boy_05 and dress/girl_01 to girl_05.
	/// </summary>
	public const string PARTS_DRESS_TOP_01 = "dress/lujiao";
	public const string PARTS_DRESS_SHIRT_B01 = "dress/boy_01";
	public const string PARTS_DRESS_SHIRT_B02 = "dress/boy_02";
	public const string PARTS_DRESS_SHIRT_B03 = "dress/boy_03";
	public const string PARTS_DRESS_SHIRT_B04 = "dress/boy_04";
	public const string PARTS_DRESS_SHIRT_B05 = "dress/boy_05";
	public const string PARTS_DRESS_SHIRT_G01 = "dress/girl_01";
	public const string PARTS_DRESS_SHIRT_G02 = "dress/girl_02";
	public const string PARTS_DRESS_SHIRT_G03 = "dress/girl_03";
	public const string PARTS_DRESS_SHIRT_G04 = "dress/girl_04";
	public const string PARTS_DRESS_SHIRT_G05 = "dress/girl_05";
	public const string PARTS_DRESS_SHIRT_K01 = "dress/kimono_clothe";
	public const string PARTS_DRESS_SHIRT_S01 = "dress/samurai_clothe";
	public const string PARTS_DRESS_SHIRT_S8 = "dress/s8_clothe";
	public const string PARTS_DRESS_SHIRT_SP01 = "dress/sweetpink_clothe";
	public const string PARTS_DRESS_SHIRT_L01 = "dress/lion";
	public const string PARTS_DRESS_SHIRT_XIFU01 = "dress/boy_xifu01";
	public const string PARTS_DRESS_SHIRT_XIFU02 = "dress/girl_xifu01";
	public const string PARTS_DRESS_SHIRT_TSHIRT01 = "dress/Tshirt01";
	public const string PARTS_DRESS_SHIRT_QINGLVZHUANG = "dress/qinglvzhuang";
	public const string PARTS_DRESS_SHIRT_LSSCQ = "dress/LianShenShaungCengQun";
	public const string PARTS_DRESS_SHIRT_DOUPENG = "dress/NPC_DouPeng";
	
	/// <summary>
	/// Private, so callers reach it only through the constants built on it.
	/// PARTS_DRESS_SHIRT_LOUKONG uses it too though its name has no EXT, expanding to
	/// "dress/baoguo/dress_loukong".
	/// </summary>
	private const string PARTS_DRESS_SHIRT_EXT_PREFIX = "dress/baoguo/"; // 全身部分
	public const string PARTS_DRESS_SHIRT_EXT_LIFU01 = PARTS_DRESS_SHIRT_EXT_PREFIX + "girl_lifu01";
	public const string PARTS_DRESS_SHIRT_EXT_QIPAO01 = PARTS_DRESS_SHIRT_EXT_PREFIX + "girl_qipao01";
	public const string PARTS_DRESS_SHIRT_EXT_BAOWENQUN = PARTS_DRESS_SHIRT_EXT_PREFIX + "BaoWenQun";
	public const string PARTS_DRESS_SHIRT_LOUKONG = PARTS_DRESS_SHIRT_EXT_PREFIX + "dress_loukong";	
	
	public const string PARTS_DRESS_HAT_BCATMAOZI_01 = "dress/Bcatmaozi_01";
	public const string PARTS_DRESS_HAT_BCATMAOZI_JIERI = "dress/Bcatmaozi_jieri";
	public const string PARTS_DRESS_HAT_NANMAOMAOZI_03 = "dress/nanmaomaozi_03";
	public const string PARTS_DRESS_HAT_NANMAOTOUJI_02 = "dress/nanmaotouji_02";
	
	public const string PARTS_DRESS_NECKLACE_BCATWEIJING_JIERI = "dress/Bcatweijing_jieri";
	
	public const string PARTS_DRESS_SHOSE_BCATXIEZI_01 = "dress/Bcatxiezi_01";
	public const string PARTS_DRESS_SHOSE_BCATXIEZI_JIERI = "dress/Bcatxiezi_jieri";
	public const string PARTS_DRESS_SHOSE_NANMAOXIEZI_02 = "dress/nanmaoxiezi_02";
	public const string PARTS_DRESS_SHOSE_NANMAOXIEZI_03 = "dress/nanmaoxiezi_04";
	
	public const string PARTS_DRESS_GLASS_BCATYANJING_JIERI = "dress/Bcatyanjing_jieri";
	
	public const string PARTS_DRESS_SHIRT_BCATYIFU_01 = "dress/Bcatyifu_01";
	public const string PARTS_DRESS_SHIRT_BCATYIFU_JIERI = "dress/Bcatyifu_jieri";
	public const string PARTS_DRESS_SHIRT_NANMAOYIFU_02 = "dress/nanmaoyifu_02";
	public const string PARTS_DRESS_SHIRT_NANMAOYIFU_03 = "dress/nanmaoyifu_04";
	
	public const string PARTS_DRESS_HAT_GCATMAOZI_01 = "dress/Gcatmaozi_01";
	public const string PARTS_DRESS_HAT_GCATMAOZI_02 = "dress/Gcatmaozi_03";
	public const string PARTS_DRESS_HAT_GCATMAOZI_JIERI = "dress/Gcatmaozi_jieri";
	public const string PARTS_DRESS_HAT_NVMAOMAOZI_03 = "dress/nvmaomaozi_03";
	public const string PARTS_DRESS_HAT_CALOTTE = "dress/calotte";
	public const string PARTS_DRESS_HAT_MICKEY = "dress/hat_mickey";
	public const string PARTS_DRESS_HAT_RABBIT = "dress/rabbitHat";
	public const string PARTS_DRESS_HAT_JIANKE = "dress/hat_jianke";
	
	public const string PARTS_DRESS_NECKLACE_GCATXIANGLIAN_JIERI = "dress/Gcatxianglian_jieri";
	public const string PARTS_DRESS_NECKLACE_RIBAND = "dress/riband";
	
	public const string PARTS_DRESS_SHOSE_GCATXIEZI_01 = "dress/Gcatxiezi_01";
	public const string PARTS_DRESS_SHOSE_GCATXIEZI_02 = "dress/Gcatxiezi_03";
	public const string PARTS_DRESS_SHOSE_GCATXIEZI_JIERI = "dress/Gcatxiezi_jieri";
	public const string PARTS_DRESS_SHOSE_NVMAOXIEZI_03 = "dress/nvmaoxiezi_03";
	public const string PARTS_DRESS_SHOSE_BOOTS = "dress/boots";
	public const string PARTS_DRESS_SHOSE_JIAOPU = "dress/jiaopu";
	
	public const string PARTS_DRESS_GLASS_GCATYANJING_JIERI = "dress/Gcatyanjing_jieri";
	public const string PARTS_DRESS_GLASS_NVMAOYANJING_03 = "dress/nvmaoyanjing_03";
	
	public const string PARTS_DRESS_SHIRT_GCATYIFU_01 = "dress/Gcatyifu_01";
	public const string PARTS_DRESS_SHIRT_GCATYIFU_02 = "dress/Gcatyifu_03";
	public const string PARTS_DRESS_SHIRT_GCATYIFU_JIERI = "dress/Gcatyifu_01_jieri";
	public const string PARTS_DRESS_SHIRT_NVMAOYIFU_03 = "dress/nvmaoyifu_03";
	public const string PARTS_DRESS_SHIRT_COSTUME = "dress/costume";
	
	public const string PARTS_DRESS_HAT_S01 = "dress/samurai_hat01";
	public const string PARTS_DRESS_HAT_S02 = "dress/samurai_hat02";
	public const string PARTS_DRESS_HAT_S03 = "dress/samurai_hat03";
	
	/// <summary>
	/// The B and G hat series use unpadded numbers, hat_b1 to hat_b7 and hat_g1 to hat_g6, while
	/// the plain series below uses hat01 to hat07.
	/// </summary>
	public const string PARTS_DRESS_HAT_B01 = "dress/hat_b1";
	public const string PARTS_DRESS_HAT_B02 = "dress/hat_b2";
	public const string PARTS_DRESS_HAT_B03 = "dress/hat_b3";
	public const string PARTS_DRESS_HAT_B04 = "dress/hat_b4";
	public const string PARTS_DRESS_HAT_B05 = "dress/hat_b5";
	public const string PARTS_DRESS_HAT_B06 = "dress/hat_b6";
	public const string PARTS_DRESS_HAT_B07 = "dress/hat_b7";
	
	public const string PARTS_DRESS_HAT_G01 = "dress/hat_g1";
	public const string PARTS_DRESS_HAT_G02 = "dress/hat_g2";
	public const string PARTS_DRESS_HAT_G03 = "dress/hat_g3";
	public const string PARTS_DRESS_HAT_G04 = "dress/hat_g4";
	public const string PARTS_DRESS_HAT_G05 = "dress/hat_g5";
	public const string PARTS_DRESS_HAT_G06 = "dress/hat_g6";
	
	/// <summary>
	/// Hat, shirt and shoe constants of one set share a file stem across groups, such as s8_hat,
	/// s8_clothe and s8_shose, or sweetpink_hat, sweetpink_clothe and sweetpink_shoes.
	/// </summary>
	public const string PARTS_DRESS_HAT_S8 = "dress/s8_hat";
	public const string PARTS_DRESS_HAT_SP01 = "dress/sweetpink_hat";
	
	public const string PARTS_DRESS_HAT_01 = "dress/hat01";
	public const string PARTS_DRESS_HAT_02 = "dress/hat02";
	public const string PARTS_DRESS_HAT_03 = "dress/hat03";
	public const string PARTS_DRESS_HAT_04 = "dress/hat04";
	public const string PARTS_DRESS_HAT_05 = "dress/hat05";
	public const string PARTS_DRESS_HAT_06 = "dress/hat06";
	public const string PARTS_DRESS_HAT_07 = "dress/hat07";
	
	public const string PARTS_DRESS_HAT_HUANGGUAN = "dress/huangguan";
	public const string PARTS_DRESS_HAT_LEIFANGMAO = "dress/leifangmao";
	public const string PARTS_DRESS_HAT_MOSHUMAO = "dress/moshumao";
	public const string PARTS_DRESS_HAT_SHATANMAO = "dress/shatanmao";
	public const string PARTS_DRESS_HAT_SHAYUMAO = "dress/shayumao";
	public const string PARTS_DRESS_HAT_RED = "dress/Hat_red";
	public const string PARTS_DRESS_HAT_JINGU = "dress/Hat_JinGu";
	public const string PARTS_DRESS_HAT_TOUJIE = "dress/Hat_TouJie";
	public const string PARTS_DRESS_HAT_0F = "dress/OKbeng";
	
	/// <summary>
	/// One constant per foot, back and front, left and right, each naming a distinct asset, unlike
	/// the skin foot constants further down.
	/// </summary>
	public const string PARTS_DRESS_SHOE_BACK_LEFT = "dress/foot_shoe_back_L";
	public const string PARTS_DRESS_SHOE_BACK_RIGHT = "dress/foot_shoe_back_R";
	public const string PARTS_DRESS_SHOE_FRONT_LEFT = "dress/foot_shoe_front_L";
	public const string PARTS_DRESS_SHOE_FRONT_RIGHT = "dress/foot_shoe_front_R";
	
	public const string PARTS_DRESS_SHOE_S8 = "dress/s8_shose";
	public const string PARTS_DRESS_SHOE_FANBUXIE = "dress/shoes_fanbuxie";
	public const string PARTS_DRESS_SHOE_GAOGENLIANGXIE = "dress/shoes_gaogenliangxie";
	public const string PARTS_DRESS_SHOE_PIXIE = "dress/shoes_pixie";
	public const string PARTS_DRESS_SHOE_XUEDIXIE = "dress/shoes_xuedixue";
	public const string PARTS_DRESS_SHOE_YUZUIXIE = "dress/shoes_yuzuixie";
	public const string PARTS_DRESS_SHOE_SP01 = "dress/sweetpink_shoes";
	
	public const string PARTS_DRESS_GLASS_01 = "dress/glass01";
	public const string PARTS_DRESS_GLASS_02 = "dress/YanZhao";
	
	public const string PARTS_DRESS_TAG_01 = "dress/tag01";
	public const string PARTS_DRESS_TAG_02 = "dress/tag02";
	/// <summary>
	/// PARTS_DRESS_TAG_03 to _06 load necklace_ assets, so a search by file name for tag assets
	/// does not find them.
	/// </summary>
	public const string PARTS_DRESS_TAG_03 = "dress/necklace_Qing";
	public const string PARTS_DRESS_TAG_04 = "dress/necklace_Tian";
	public const string PARTS_DRESS_TAG_05 = "dress/necklace_Xiao";
	public const string PARTS_DRESS_TAG_06 = "dress/necklace_Gou";
	
	public const string PARTS_DRESS_NECKLACE_01 = "dress/necklace01";
	public const string PARTS_DRESS_NECKLACE_HULU = "dress/necklace_HuLu";
	public const string PARTS_DRESS_NECKLACE_WEIJIN = "dress/weijin";
	public const string PARTS_DRESS_NECKLACE_WEIBO = "dress/weibo";
	public const string PARTS_DRESS_NECKLACE_QTXG = "dress/necklace_qingtianxiaogou";
	
	public const string PARTS_DRESS_MIANJU_01 = "dress/MianJu";
	public const string PARTS_DRESS_MASK_SYMMETRY = "dress/mask_symmetry";
	
	public const string PARTS_DRESS_NOSE_01 = "dress/nose_red";
	
	public const string PARTS_DRESS_TAIL_02 = "dress/tail02";
	
	public const string PARTS_DRESS_RABBIT_TAIL = "dress/rabbitTail";
	
	/// <summary>
	/// Body resource paths below are built on this prefix, so PARTS_SKIN_BODY expands to
	/// "bodys/body".
	/// </summary>
	public const string PARTS_SKIN_PREFIX = "bodys/";
	public const string PARTS_SKIN_BODY = PARTS_SKIN_PREFIX + "body"; 
	
	/// <summary>
	/// A public static field, not const or readonly, so any assignment changes it for every reader.
	/// Vector3 is a struct, so editing a copy read from it leaves the field unchanged.
	/// </summary>
	public static Vector3 VECTOR3_FRISBEE = new Vector3(-0.01f, 0.1f, 0.05f);

	public const string PARTS_SKIN_EYEBALL_LEFT = PARTS_SKIN_PREFIX + "eyeball_L";
	public const string PARTS_SKIN_EYEBALL_RIGHT = PARTS_SKIN_PREFIX + "eyeball_R";
	public const string PARTS_SKIN_EYEBALL_BLACK = PARTS_SKIN_PREFIX + "eye_black";
	public const string PARTS_SKIN_EYEBALL_BLUE = PARTS_SKIN_PREFIX + "eye_blue";
	public const string PARTS_SKIN_EYEBALL_BUOU = PARTS_SKIN_PREFIX + "eye_buou";
	public const string PARTS_SKIN_EYEBALL_WHITE = PARTS_SKIN_PREFIX + "eye_white";
	public const string PARTS_SKIN_EYEBALL_YELLOW = PARTS_SKIN_PREFIX + "eye_yellow";
	public const string PARTS_SKIN_EYEBALL_ZHEER = PARTS_SKIN_PREFIX + "eye_zheer";
	public const string PARTS_SKIN_EYEBALL_JIAFEI = PARTS_SKIN_PREFIX + "eye_jiafei";
	public const string PARTS_SKIN_EYEBALL_XIANLUO = PARTS_SKIN_PREFIX + "eye_xianluo";
	/// <summary>
	/// These two use "skin/" instead of PARTS_SKIN_PREFIX, so "skin/eyeball_L" and
	/// "bodys/eyeball_L" name different resources.
	/// </summary>
	public const string PARTS_SKIN_EYEBALL_DOG_EYE_LEFT = "skin/" + "eyeball_L";
	public const string PARTS_SKIN_EYEBALL_DOG_EYE_RIGHT = "skin/" + "eyeball_R";
	
	/// <summary>
	/// Eighteen entries with repeats, indices 0 to 17: entries 0 and 1 are both eye_black, and
	/// entries 11 to 13 are all eye_yellow. Neither eyeball_L nor eyeball_R appears. The array is
	/// static and not readonly, so its elements can be replaced at run time.
	/// </summary>
	public static string[] PARTS_SKIN_EYEBALL_ARR = new string[] 
	   {
		  PARTS_SKIN_EYEBALL_BLACK, PARTS_SKIN_EYEBALL_BLACK,  PARTS_SKIN_EYEBALL_BLUE,
		  PARTS_SKIN_EYEBALL_BUOU,  PARTS_SKIN_EYEBALL_WHITE,  PARTS_SKIN_EYEBALL_YELLOW,
		  PARTS_SKIN_EYEBALL_ZHEER, PARTS_SKIN_EYEBALL_ZHEER,  PARTS_SKIN_EYEBALL_ZHEER,
		  PARTS_SKIN_EYEBALL_JIAFEI, PARTS_SKIN_EYEBALL_XIANLUO, PARTS_SKIN_EYEBALL_YELLOW,
		  PARTS_SKIN_EYEBALL_YELLOW, PARTS_SKIN_EYEBALL_YELLOW,  PARTS_SKIN_EYEBALL_XIANLUO,
		  PARTS_SKIN_EYEBALL_XIANLUO, PARTS_SKIN_EYEBALL_BUOU, PARTS_SKIN_EYEBALL_ZHEER
	   };

	
	public const string PARTS_SKIN_EYELID_LEFT = PARTS_SKIN_PREFIX + "eyelid_L";
	public const string PARTS_SKIN_EYELID_RIGHT = PARTS_SKIN_PREFIX + "eyelid_R";
	/// <summary>
	/// All four foot constants hold "bodys/feet", so comparing values cannot tell the feet apart,
	/// and a lookup keyed by the string merges them.
	/// </summary>
	public const string PARTS_SKIN_FOOT_BACK_LEFT = PARTS_SKIN_PREFIX + "feet";
	public const string PARTS_SKIN_FOOT_BACK_RIGHT = PARTS_SKIN_PREFIX + "feet";
	public const string PARTS_SKIN_FOOT_FRONT_LEFT = PARTS_SKIN_PREFIX + "feet";
	public const string PARTS_SKIN_FOOT_FRONT_RIGHT = PARTS_SKIN_PREFIX + "feet";
	public const string PARTS_SKIN_HEAD = PARTS_SKIN_PREFIX + "head_h";
	public const string PARTS_SKIN_HEAD_1 = PARTS_SKIN_PREFIX + "head_h1";
	public const string PARTS_SKIN_HEAD_BLACK = PARTS_SKIN_PREFIX + "head_black";
	public const string PARTS_SKIN_HEAD_BLUE = PARTS_SKIN_PREFIX + "head_blue";
	public const string PARTS_SKIN_HEAD_BUOU = PARTS_SKIN_PREFIX + "head_buou";
	public const string PARTS_SKIN_HEAD_WHITE = PARTS_SKIN_PREFIX + "head_white";
	public const string PARTS_SKIN_HEAD_YELLOW = PARTS_SKIN_PREFIX + "head_yellow";
	public const string PARTS_SKIN_HEAD_ZHEER = PARTS_SKIN_PREFIX + "head_zheer";
	public const string PARTS_SKIN_HEAD_MAOYOU = PARTS_SKIN_PREFIX + "maoyou1";
	public const string PARTS_SKIN_HEAD_JIAFEI = PARTS_SKIN_PREFIX + "head_JiaFei";
	public const string PARTS_SKIN_HEAD_RIDUAN = PARTS_SKIN_PREFIX + "head_riduan";
	public const string PARTS_SKIN_HEAD_YINGDUAN = PARTS_SKIN_PREFIX + "head_yingduan";
	public const string PARTS_SKIN_HEAD_XIANLUO = PARTS_SKIN_PREFIX + "head_XianLuo";
	
	/// <summary>
	/// Same length as PARTS_SKIN_EYEBALL_ARR, so an index in 0 to 17 is valid for both, and one
	/// outside that range throws IndexOutOfRangeException. The same index pairs matching suffixes
	/// at 2 to 6, such as eye_blue with head_blue, but index 7 pairs eye_zheer with maoyou1. head_h
	/// and head_h1 are not listed.
	/// </summary>
	public static string[] PARTS_SKIN_HEAD_ARR = new string[] { 
		  PARTS_SKIN_HEAD_BLACK, PARTS_SKIN_HEAD_BLACK,  PARTS_SKIN_HEAD_BLUE,
		  PARTS_SKIN_HEAD_BUOU,  PARTS_SKIN_HEAD_WHITE,  PARTS_SKIN_HEAD_YELLOW, 
		  PARTS_SKIN_HEAD_ZHEER, PARTS_SKIN_HEAD_MAOYOU, PARTS_SKIN_HEAD_MAOYOU,  
		  PARTS_SKIN_HEAD_JIAFEI, PARTS_SKIN_HEAD_XIANLUO, PARTS_SKIN_HEAD_YINGDUAN,
		  PARTS_SKIN_HEAD_RIDUAN,  PARTS_SKIN_HEAD_YELLOW, PARTS_SKIN_HEAD_XIANLUO,
		  PARTS_SKIN_HEAD_YELLOW, PARTS_SKIN_HEAD_BUOU, PARTS_SKIN_HEAD_MAOYOU
	}; 
	
	public const string PARTS_SKIN_HUZI = PARTS_SKIN_PREFIX + "huzi";
	/// <summary>
	/// All five leg constants, including PARTS_SKIN_LEG_ALL, hold "bodys/legs".
	/// </summary>
	public const string PARTS_SKIN_LEG_BACK_LEFT = PARTS_SKIN_PREFIX + "legs";
	public const string PARTS_SKIN_LEG_BACK_RIGHT = PARTS_SKIN_PREFIX + "legs";
	public const string PARTS_SKIN_LEG_FRONT_LEFT = PARTS_SKIN_PREFIX + "legs";
	public const string PARTS_SKIN_LEG_FRONT_RIGHT = PARTS_SKIN_PREFIX + "legs";
	public const string PARTS_SKIN_LEG_ALL = PARTS_SKIN_PREFIX + "legs";
	/// <summary>
	/// Three tail skins with distinct values: weiba, tail01 and weiba_duan, the last declared after
	/// the tongue.
	/// </summary>
	public const string PARTS_SKIN_TAIL = PARTS_SKIN_PREFIX + "weiba";
	public const string PARTS_SKIN_TAIL_01 = PARTS_SKIN_PREFIX + "tail01";
	public const string PARTS_SKIN_TONGUE = PARTS_SKIN_PREFIX + "Tongue";
	public const string PARTS_SKIN_TAIL_02 = PARTS_SKIN_PREFIX + "weiba_duan";
	
	/// <summary>
	/// These four skip PARTS_SKIN_PREFIX; PARTS_SKIN_BEAR holds the same text as SKELETON_RIG_ROOT,
	/// "Bip01/Bip01 Pelvis".
	/// </summary>
	public const string PARTS_SKIN_MOUSE = "polySurface520";
	public const string PARTS_SKIN_SCORPION = "scorpion";
	public const string PARTS_SKIN_BEAR = "Bip01/Bip01 Pelvis";
	public const string PARTS_SKIN_WANG = "boss_mogu";
}
