using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the game's data objects by key, one table per data type: UserData by user id, GameData
/// (a pet) by "userId_dogId", AchieveData by user id, CmdData by pet key. GetData makes the object
/// the first time a key is asked for. Also knows who the player is and whom the player visits.
/// </summary>
public class DataFactory {

	private static Dictionary<Type, Dictionary<string, object>> tables = new Dictionary<Type, Dictionary<string, object>>();

	private static string myUserId = string.Empty;
	private static string visitUserId = string.Empty;

	/// <summary>The player's user id; set from the server's user data.</summary>
	public static string MyUserId {
		get { return myUserId; }
		set { myUserId = value ?? string.Empty; }
	}

	/// <summary>The user whose home the player is visiting; empty at home.</summary>
	public static string VisitUserId {
		get { return visitUserId; }
		set { visitUserId = value ?? string.Empty; }
	}

	public static int MyUserNId { get { return CommonUtils.ParseInt(myUserId); } }
	public static int VisitNId { get { return CommonUtils.ParseInt(visitUserId); } }

	public static UserData MyUserData {
		get { return CommonUtils.IsEmpty(myUserId) ? null : GetData<UserData>(myUserId); }
	}

	/// <summary>The visited user's data, or null when nobody is visited.</summary>
	public static UserData OUserData {
		get { return CommonUtils.IsEmpty(visitUserId) ? null : GetData<UserData>(visitUserId); }
	}

	/// <summary>
	/// The player's pet now: the chosen one, else the main one, else the first one kept. Before the
	/// player has a pet it is the (blank) data of the main pet, which no pet list holds.
	/// </summary>
	public static GameData MyGameData {
		get {
			UserData ud = MyUserData;
			if (ud == null) return null;
			GameData gd = ud.currDog;
			if (gd != null) return gd;
			gd = GetData<GameData>(GenKey(myUserId, ud.mainDogId));
			if (CommonUtils.IsEmpty(gd.UserId)) {
				gd.UserId = myUserId;
				gd.dogId = ud.mainDogId;
			}
			return gd;
		}
	}

	/// <summary>The player's pet with this dog id (made when not kept yet).</summary>
	public static GameData GetMyGameData(int dogId) {
		UserData ud = MyUserData;
		return ud == null ? null : ud.GetGameData(dogId);
	}

	/// <summary>The key of a pet: owner id and dog id.</summary>
	public static string GenKey(string userId, int dogId) {
		return userId + "_" + dogId;
	}

	private static Dictionary<string, object> Table(Type t) {
		Dictionary<string, object> table;
		if (!tables.TryGetValue(t, out table)) {
			table = new Dictionary<string, object>();
			tables[t] = table;
		}
		return table;
	}

	/// <summary>The object kept under key; a new one is made and kept when there is none.</summary>
	public static T GetData<T>(string key) where T : new() {
		if (key == null) key = string.Empty;
		Dictionary<string, object> table = Table(typeof(T));
		object o;
		if (table.TryGetValue(key, out o)) return (T)o;
		T data = new T();
		table[key] = data;
		UserData ud = data as UserData;
		if (ud != null) {
			ud.ID = key;
			// The login asks for the player's data first; the user data reply confirms the id.
			if (CommonUtils.IsEmpty(myUserId)) myUserId = key;
		}
		return data;
	}

	/// <summary>Keeps data under key, replacing what was there.</summary>
	public static void SetData<T>(string key, T data) {
		if (key == null) return;
		Table(typeof(T))[key] = data;
	}

} // DataFactory
