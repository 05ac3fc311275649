/// <summary>
/// The phone-only calls of the game: the 91 platform's centre and the update of the lite version
/// to the full one, handed to the phone (PhoneDevice).
/// </summary>
public class MobileNative {

	private static MobileNative _i;
	public static MobileNative i { get { if (_i == null) _i = new MobileNative(); return _i; } }

	/// <summary>Opens the 91 platform's user centre.</summary>
	public void Enter91() {
		PhoneDevice.Call("enter91");
	}

	/// <summary>Sends the player to the full version's download (confirmed in a dialog).</summary>
	public void UpdLiteVer(object param) {
		PhoneDevice.Call("updLiteVer", Native.i.platCmd);
	}
}
