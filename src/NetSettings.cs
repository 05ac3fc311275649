/// <summary>
/// The network kind a build is set for, held in Native.NetSetting.
/// </summary>
public enum NetSettings { GPRS }
