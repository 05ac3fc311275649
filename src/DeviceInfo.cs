/// <summary>
/// One level of a family facility (storage or shop) and the donation a member needs to use it.
/// </summary>
public class DeviceInfo {
	public int lv;
	public int juanxian;
}
