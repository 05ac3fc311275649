using UnityEngine;

/// <summary>
/// Keeps whether new mail (notes left in the player's note box) waits unread, and shows it on the
/// note box when the player is at home.
/// </summary>
public class EmailMng
{
	static EmailMng _i;
	public static EmailMng i
	{
		get
		{
			if (_i == null) _i = new EmailMng();
			return _i;
		}
	}

	public static void LogoutGC()
	{
		_i = null;
	}

	/// <summary>New mail waits; cleared when the note box is opened.</summary>
	public bool HasNewEmailData { get; set; }

	/// <summary>The player entered his own room.</summary>
	public void OnRoom()
	{
		if (HasNewEmailData && House.i != null) House.i.ShowNewEmail();
	}
}
