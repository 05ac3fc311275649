/// <summary>
/// The platform a build runs on: the editor/desktop, the phone stores by region and channel, the
/// partner (PLG) builds and the web social sites.
/// </summary>
public enum MyPlat {
	NONE,
	EDITOR,
	IOS_CN, IOS_TW, IOS_JP, IOS_KR, IOS_US,
	ANDROID, ANDROID_RR, ANDROID_91, ANDROID_KR, ANDROID_US, ANDROID_360, ANDROID_MINU,
	ANDROID_HUAWEI, ANDROID_OPPO, ANDROID_LENOVO, ANDROID_QQ,
	PLG_IOS_DE, PLG_IOS_EN, PLG_IOS_ES,
	PLG_ANDR_DE, PLG_ANDR_EN, PLG_ANDR_ES,
	PLG_WEB_DE,
	WEB_RR, WEB_QQ, WEB_SINA,
	WEAK_FB,
}
