/// <summary>
/// Answers what the platform of this build allows, from Native.i.myPlat and, for the Android
/// store channels a platform may be sold through (Vivo, MyCard, Amazon), from channel.
/// </summary>
public class SwithPlat {

	// Android store channels
	public const string CHANNEL_VIVO = "vivo";
	public const string CHANNEL_MYCARD = "mycard";
	public const string CHANNEL_AMAZON = "amazon";

	/// <summary>The store channel the build is sold through; empty for none (the desktop).</summary>
	public static string channel = string.Empty;

	/// <summary>Whether the Amazon store may sell (the handshake's "amozon_pay" flag); none until told.</summary>
	public static bool canBuy;

	// bone (flower) id codes of the web sites' own bones
	private static readonly int[] WEB_BONE_PLATS = { 1611792384, 1644756992, 1611923456, 1636892672 };

	// Google Play channels of FROM_PLAT
	private static readonly string[] GG_PLATS = {
		ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_GG_TW, ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_GG_JP,
		ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_GG_KR, ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_GG_US
	};

	private static MyPlat Plat { get { return Native.i.myPlat; } }

	/// <summary>The platform's command ("fp" code) sent with login and registration.</summary>
	public static string HandShake() {
		switch (Plat) {
		case MyPlat.EDITOR: return ProtocolConstants.MsgCmdData.FROM_PLAT_EDITOR;
		case MyPlat.IOS_CN: return ProtocolConstants.MsgCmdData.FROM_PLAT_IOS;
		case MyPlat.IOS_TW: return ProtocolConstants.MsgCmdData.FROM_PLAT_IOS_TW;
		case MyPlat.IOS_JP: return ProtocolConstants.MsgCmdData.FROM_PLAT_IOS_JP;
		case MyPlat.IOS_KR: return ProtocolConstants.MsgCmdData.FROM_PLAT_IOS_KR;
		case MyPlat.IOS_US: return ProtocolConstants.MsgCmdData.FROM_PLAT_IOS_US;
		case MyPlat.ANDROID:
			// the Taiwan build sells on Google Play
			return LocalLang.myLang == MyLang.TW ? ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_GG_TW : ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR;
		case MyPlat.ANDROID_RR: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_RR;
		case MyPlat.ANDROID_91: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_91;
		case MyPlat.ANDROID_KR: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_KR;
		case MyPlat.ANDROID_US: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_GG_US;
		case MyPlat.ANDROID_360: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_360;
		case MyPlat.ANDROID_MINU: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_MINU;
		case MyPlat.ANDROID_HUAWEI: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_HUAWEI;
		case MyPlat.ANDROID_OPPO: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_OPPO;
		case MyPlat.ANDROID_LENOVO: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_LENOVO;
		case MyPlat.ANDROID_QQ: return ProtocolConstants.MsgCmdData.FROM_PLAT_ANDR_QQ;
		case MyPlat.PLG_IOS_DE: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_IOS_DE;
		case MyPlat.PLG_IOS_EN: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_IOS_EN;
		case MyPlat.PLG_IOS_ES: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_IOS_ES;
		case MyPlat.PLG_ANDR_DE: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_ANDR_DE;
		case MyPlat.PLG_ANDR_EN: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_ANDR_EN;
		case MyPlat.PLG_ANDR_ES: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_ANDR_ES;
		case MyPlat.PLG_WEB_DE: return ProtocolConstants.MsgCmdData.FROM_PLAT_PLG_WEB_DE;
		case MyPlat.WEB_RR: return ProtocolConstants.MsgCmdData.FROM_PLAT_WEB_RR;
		case MyPlat.WEB_SINA: return ProtocolConstants.MsgCmdData.FROM_PLAT_WEB_SINA;
		case MyPlat.WEB_QQ: return ProtocolConstants.MsgCmdData.FROM_PLAT_WEB_QQ;
		case MyPlat.WEAK_FB: return ProtocolConstants.MsgCmdData.FROM_PLAT_WEB;
		default: return ProtocolConstants.MsgCmdData.FROM_PLAT_NONE;
		}
	}

	public static bool isIPhone {
		get {
			switch (Plat) {
			case MyPlat.IOS_CN: case MyPlat.IOS_TW: case MyPlat.IOS_JP: case MyPlat.IOS_KR: case MyPlat.IOS_US:
			case MyPlat.PLG_IOS_DE: case MyPlat.PLG_IOS_EN: case MyPlat.PLG_IOS_ES:
				return true;
			}
			return false;
		}
	}

	public static bool isAndroid {
		get {
			switch (Plat) {
			case MyPlat.ANDROID: case MyPlat.ANDROID_RR: case MyPlat.ANDROID_91: case MyPlat.ANDROID_KR:
			case MyPlat.ANDROID_US: case MyPlat.ANDROID_360: case MyPlat.ANDROID_MINU: case MyPlat.ANDROID_HUAWEI:
			case MyPlat.ANDROID_OPPO: case MyPlat.ANDROID_LENOVO: case MyPlat.ANDROID_QQ:
			case MyPlat.PLG_ANDR_DE: case MyPlat.PLG_ANDR_EN: case MyPlat.PLG_ANDR_ES:
				return true;
			}
			return false;
		}
	}

	/// <summary>Platforms whose players log in through the platform's own account, not the game's.</summary>
	public static bool NeedPlatLogin() {
		switch (Plat) {
		case MyPlat.WEB_RR: case MyPlat.WEB_QQ: case MyPlat.WEB_SINA: case MyPlat.WEAK_FB: case MyPlat.PLG_WEB_DE:
		case MyPlat.ANDROID_91: case MyPlat.ANDROID_360: case MyPlat.ANDROID_MINU: case MyPlat.ANDROID_HUAWEI:
		case MyPlat.ANDROID_OPPO: case MyPlat.ANDROID_LENOVO: case MyPlat.ANDROID_QQ:
		case MyPlat.PLG_IOS_DE: case MyPlat.PLG_IOS_EN: case MyPlat.PLG_IOS_ES:
		case MyPlat.PLG_ANDR_DE: case MyPlat.PLG_ANDR_EN: case MyPlat.PLG_ANDR_ES:
			return true;
		}
		return false;
	}

	/// <summary>Platforms with a feed to publish to (records, achievements).</summary>
	public static bool IsShare() {
		switch (Plat) {
		case MyPlat.WEB_RR: case MyPlat.WEB_QQ: case MyPlat.WEB_SINA: case MyPlat.WEAK_FB: case MyPlat.PLG_WEB_DE:
			return true;
		}
		return false;
	}

	public static bool Is91Plat() { return Plat == MyPlat.ANDROID_91; }
	public static bool IsHuaWei() { return Plat == MyPlat.ANDROID_HUAWEI; }
	public static bool IsLenovo() { return Plat == MyPlat.ANDROID_LENOVO; }
	public static bool IsOPPO() { return Plat == MyPlat.ANDROID_OPPO; }

	public static bool IsVivo() { return isAndroid && channel == CHANNEL_VIVO; }
	public static bool IsMyCard() { return isAndroid && channel == CHANNEL_MYCARD; }
	public static bool IsAmazon() { return isAndroid && channel == CHANNEL_AMAZON; }

	/// <summary>Android builds sold on Google Play (by their "fp" code), outside the other channels.</summary>
	public static bool IsGoogleMarket() {
		return isAndroid && CommonUtils.IsEmpty(channel) && System.Array.IndexOf(GG_PLATS, HandShake()) >= 0;
	}

	/// <summary>Phone builds from an app store, where the player can be asked to rate the game.</summary>
	public static bool IsComment() {
		return isIPhone || IsGoogleMarket();
	}

	/// <summary>Phone builds with the ad network's rewarded videos (free bones).</summary>
	public static bool CanGetFreeBone() {
		return isIPhone || IsGoogleMarket();
	}

	/// <summary>
	/// Whether a bone of the given bone code is left out of the iOS shop: the web sites' own bones
	/// are sold only on their sites.
	/// </summary>
	public static bool IsLoadIosBone(int plat) {
		return IsWebBone(plat);
	}

	/// <summary>Whether a bone is left out of the Android shop (the web sites' own bones).</summary>
	public static bool IsLoadAndrBone(int plat) {
		return IsWebBone(plat);
	}

	/// <summary>Whether a bone is left out of a web site's shop: every bone but the site's own.</summary>
	public static bool IsLoadWebBones(int plat, int webPlat) {
		return plat != webPlat;
	}

	private static bool IsWebBone(int plat) {
		return System.Array.IndexOf(WEB_BONE_PLATS, plat) >= 0;
	}
}
