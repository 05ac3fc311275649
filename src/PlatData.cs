using System.Collections.Generic;

/// <summary>
/// The platform's own friend list as its SDK reported it: the friends not yet met in the game
/// (those found in the game are dropped as they come in).
/// </summary>
public class PlatData {

	private readonly List<User> frds = new List<User>();

	public User[] GetFrds() {
		return frds.ToArray();
	}

	/// <summary>Drops the friend with that platform id (it is an in-game friend now).</summary>
	public void DelFrd(string platId) {
		frds.RemoveAll(u => u.platId == platId);
	}

	public void Gc() {
		frds.Clear();
	}
}
