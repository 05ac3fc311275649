/// <summary>
/// The OPPO Android build: achievements are unlocked in OPPO's game centre.
/// </summary>
public class AndroidOppoPlatform : IPlatform {

	private static AndroidOppoPlatform _i;
	public static AndroidOppoPlatform GetInstance() {
		if (_i == null) _i = new AndroidOppoPlatform();
		return _i;
	}

	public void SetAchievements(int achvId, int level) {
		PhoneDevice.Call("oppoAchievement", achvId.ToString(), level.ToString());
	}
}
