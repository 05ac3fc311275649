/// <summary>
/// Sina Weibo (web): achievements are recorded on the player's Weibo game page.
/// </summary>
public class SinaPlatform : IPlatform {

	private static SinaPlatform _i;
	public static SinaPlatform GetInstance() {
		if (_i == null) _i = new SinaPlatform();
		return _i;
	}

	/// <summary>Records an achievement level on Weibo (SinaData "achv_id").</summary>
	public void SetAchievements(int achvId, int level) {
		Native.i.JSCall("SetAchievements", achvId.ToString(), level.ToString());
	}
}
