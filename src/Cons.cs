using UnityEngine;

/// <summary>
/// Halves of the screen and of the GUI's game size, and the distance a pointer must move before
/// a press counts as a drag.
/// </summary>
public class Cons {

	/// <summary>Half the screen, in pixels.</summary>
	public static float hScrnH { get { return Screen.width / 2f; } }
	public static float hScrnV { get { return Screen.height / 2f; } }

	/// <summary>Half the game size the GUI is laid out in.</summary>
	public static float hGameH { get { return Constants.CST_GAME_WIDTH / 2f; } }
	public static float hGameV { get { return Constants.CST_GAME_HEIGHT / 2f; } }

	/// <summary>Pixels a press must move sideways to become a drag.</summary>
	public const float moveH = 10f;

} // Cons
