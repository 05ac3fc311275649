using UnityEngine;

/// <summary>What a pet is doing now (its animation state), kept by pet key.</summary>
public class CmdData {

	public string NowState = string.Empty;

} // CmdData
