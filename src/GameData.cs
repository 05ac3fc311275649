using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A pet's data: owner and dog id (its key "userId_dogId" names its object in the scene), name,
/// kind and looks, level and experience, the five needs (hunger, water, cleanliness, joy,
/// health), where it is kept, who cares for it, its baby time.
/// </summary>
public class GameData {

	/// <summary>Top of each need.</summary>
	public const int MAX_VAL = 100;
	/// <summary>Health below this makes a pet sick.</summary>
	public const int SICK_VAL = 30;

	public string UserId = string.Empty;
	public int dogId;
	public string Name = string.Empty;
	public bool IsBoy;
	/// <summary>Breed index, and the model the breed uses.</summary>
	public int type;
	public string TypeStr = string.Empty;
	/// <summary>Family line, red blood.</summary>
	public int dx;
	public int hunxue;
	/// <summary>Looks (skin JSON), worn clothes (item ids joined by ','), effect particle.</summary>
	public string skin = string.Empty;
	public string clothes = string.Empty;
	public string particle = string.Empty;
	/// <summary>Tie-up value; 100 when the server sends none.</summary>
	public int xt = 100;
	private Hashtable xtData;
	/// <summary>DogData.FIRST_SEX_YES / NO.</summary>
	public int FirstSex;

	// ---- level ----
	public int Level = 1;
	/// <summary>Experience inside the current level, and what the level takes.</summary>
	public int DogExp;
	public int MaxExp = UserData.ExpSpan(1);
	public bool lvlUp;

	// ---- needs ----
	public int Hunger;
	public int Water;
	public int Clean;
	public int Joyful;
	public int Health;

	/// <summary>Where the pet is: floor 1 or 2, storage 100, family 200.</summary>
	public int store = ProtocolConstants.DogData.STORE_FLOOR_1;
	/// <summary>Minutes of baby time (above DogData.BABY_ALL_MIN_VAL: grown up).</summary>
	public int babyTime = ProtocolConstants.DogData.BABY_NONE_VAL;

	// ---- care ----
	/// <summary>User number of who cares for the pet (0: nobody), their name, until when.</summary>
	public int careId;
	public string careNm = string.Empty;
	public string careTime = string.Empty;

	/// <summary>The pet's key: owner id and dog id.</summary>
	public string key { get { return DataFactory.GenKey(UserId, dogId); } }

	/// <summary>Sets the owner.</summary>
	public void Init(string userId) {
		UserId = userId ?? string.Empty;
	}

	/// <summary>The tie-up table from the server; its value "v" is the tie-up value.</summary>
	public Hashtable ParseXT {
		get { return xtData; }
		set {
			xtData = value;
			xt = value != null && value.ContainsKey("v") ? value.GetVal<int>("v") : 100;
		}
	}

	/// <summary>The pet's battle data, as the battle manager keeps it.</summary>
	public BattleData battleData {
		get { return ClientBattleManager.i.GetDogBattleData(UserId, dogId); }
	}

	public bool IsSick { get { return Health < SICK_VAL; } }

	/// <summary>Someone cares for the pet and the time has not run out.</summary>
	public bool isCared {
		get {
			if (careId == 0) return false;
			if (CommonUtils.IsEmpty(careTime)) return true;
			return CommonUtils.DateParse(careTime) > BaseData.nowServerDateTime;
		}
	}

	public void ResetCare() {
		careId = 0;
		careNm = string.Empty;
		careTime = string.Empty;
	}

	/// <summary>All experience: what the levels below took, plus this level's.</summary>
	public int allExp {
		get {
			int lvl = Mathf.Clamp(Level, 1, Constants.EXP_VALS.Length);
			return Constants.EXP_VALS[lvl - 1] + DogExp;
		}
	}

	/// <summary>Adds experience; lvlUp tells whether a level was reached.</summary>
	public void AddExp(int val) {
		lvlUp = false;
		DogExp += val;
		if (MaxExp <= 0) MaxExp = UserData.ExpSpan(Level);
		while (DogExp >= MaxExp && Level < Constants.EXP_VALS.Length) {
			DogExp -= MaxExp;
			Level++;
			MaxExp = UserData.ExpSpan(Level);
			lvlUp = true;
		}
	}

	/// <summary>Adds joy up to the top; false when the pet was already at the top.</summary>
	public bool AddJoyFul(int val) {
		if (Joyful >= MAX_VAL) return false;
		Joyful = Mathf.Clamp(Joyful + val, 0, MAX_VAL);
		return true;
	}

} // GameData
