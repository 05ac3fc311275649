using UnityEngine;

/// <summary>
/// One dropping a pet left in a yard, as the server keeps it: its id and where it lies.
/// </summary>
public class ShitData {
	/// <summary>The server's id of the dropping.</summary>
	public string UUID;
	/// <summary>Whose yard it is in.</summary>
	public string userId;
	public float posX;
	public float posZ;
}
