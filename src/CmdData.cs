using UnityEngine;

/// <summary>What a pet is doing now, kept by pet key: its animation state and the step inside it.</summary>
public class CmdData {

	public string NowState = string.Empty;
	public string NowBehav = string.Empty;

} // CmdData
