using UnityEngine;

/// <summary>
/// Keeps a vertex index and has no behavior of its own.
/// </summary>
public class PaoMo : ItemBase {

	#region public method
	public int vertexIdx;
	#endregion

	#region public method

	// Update is called once per frame
	public void Update () {
	}

	#endregion private method

	#region private method
	#endregion
}
