using UnityEngine;

/// <summary>
/// Where a cloud of the family tree screen starts, and the two ends of its loop.
/// </summary>
public class CloudPositionData {
	public Vector3 start;
	public Vector3 leftPosition;
	public Vector3 rightPosition;
}
