/*
 * Keeps the selected cat's GameData in static state, sends a battle message about that cat, and
 * parses relation data from a JSON object into it. OnEnable fills curCatData from BattleBagUI.i
 * when that exists, and otherwise loads it by DogMgr.mySltName. RequireCurSelectDogXiaodiInfo
 * builds message 17 from the cat's dog id, master and xdlt value. InitRalation matches the cat's
 * master and servants against a reply's "btdata" table and stores each parsed GameData in
 * servantGameData, keyed by CatID.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine; 

public class BattleUI : MonoBehaviour
{
	/// <summary>
	/// Static so the static methods below can share it. It stays null until OnEnable or
	/// RequireCurSelectDogXiaodiInfo assigns it.
	/// </summary>
	public  static GameData curCatData; 

	public static float DRAG_CRITICAL_VAL = 4;

    /// <summary>
    /// Looked up by dog id before the request is sent; an entry for the dog suppresses the request.
    /// </summary>
    public static Dictionary<int,JSONObject> jsonDict = new Dictionary<int, JSONObject>();

    public static BattleUI _i;

    public static BattleUI i
    {
        get
        {
            return _i;
        }
    }

    private void Awake()
    {
        // The last BattleUI to wake becomes the instance returned by i.
        _i = this;
    }

    private void OnEnable()
    {
        // Runs on every enable, so the bag's current cat replaces the value loaded by name
        // whenever BattleBagUI.i exists.
        if(BattleBagUI.i!=null)
            curCatData = BattleBagUI.i.curCatData;
        else
            curCatData = DataFactory.GetData<GameData>(DogMgr.mySltName);
    }

	public GameObject rootObj; 

	public void OnCloseBag()
	{ 
		 Destroy(rootObj); 

	} 
	
	public static void RequireCurSelectDogXiaodiInfo()
	{
        // Fills curCatData only while it is still null; a value left from an earlier enable is
        // reused as is.
        if (curCatData == null)
        {
            if(BattleBagUI.i!=null)
                curCatData = BattleBagUI.i.curCatData;
            else
                curCatData = DataFactory.GetData<GameData>(DogMgr.mySltName);
        }
        // Stays empty unless this cat serves a master whose userId is set, so the message may
        // carry an empty master.
        string mastrString = string.Empty;
        int dogId = curCatData.dogId;
        string ident = curCatData.battleData.xdlt;

        if (curCatData.battleData.servantData != null)
        {
            if (curCatData.battleData.servantData.MasterInfo.userId != null && curCatData.battleData.servantData.IsServant)
            {
                mastrString = curCatData.battleData.servantData.MasterInfo.ToString();
            }
        }

        if (!jsonDict.ContainsKey(dogId))
        {
            GameUtils.SendMsg("battlemsg", "17",
            "dog_id", dogId, "servant_mater", mastrString, "servant_xiaodi", ident);
        }
	}

    public static void InitRalation(JSONObject json)  
    { 
        // Maps each related cat to the date used in its btdata key: the master gets the servant
        // end time, and each servant gets its value from the list.
        Dictionary<CatID, System.DateTime> dict = new Dictionary<CatID, System.DateTime>(); 

        // Without servant data there are no relations to look up, so nothing is parsed.
        if (curCatData.battleData == null || curCatData.battleData.servantData == null) return;

        if (curCatData.battleData.servantData.IsServant)
        {
            dict[curCatData.battleData.servantData.MasterInfo] = curCatData.battleData.servantData.servantEndTM;
        }

        Dictionary<CatID, System.DateTime> servantList = curCatData.battleData.servantData.GetServantList(); 
        foreach (var pair in servantList)
        { 
            // Uses the indexer, so a servant equal to the master overwrites that entry instead of
            // throwing.
            dict[pair.Key] = pair.Value; 
        } 

        if (dict.Count <= 0)
            return; 
        
        if (!json.RecdHasKey("btdata"))
            return;

        var btData = json.GetRecd<Hashtable>("btdata");

        CatID master = curCatData.battleData.servantData.MasterInfo;
        Debug.Log(master.ToString());

        // For a cat whose ToString gives S, btdata is searched for "S_" plus the date formatted
        // yyyy-MM-dd, and also for plain S.
        foreach (CatID cat in dict.Keys)
        { 
            var val = cat.ToString(); 
            var val1 = val;
            val += "_";//兼容格式 有枞和无枞id的方式
            val += CommonUtils.GetFormatDate(dict[cat], "yyyy-MM-dd");
            bool hasCat = false;
            bool hasCat1 = false;
            foreach(string str in btData.Keys)
            {
                if(str == val)
                {
                    hasCat = true;
                }
                if(str == val1)
                {
                    hasCat1 = true;
                }
            }


            // A cat matching neither key keeps whatever servantGameData entry it already had.
            if (!hasCat&&!hasCat1) 
                continue;

            var gd = new GameData(); 
            // When both key forms are present, the dated key wins.
            if (hasCat)
            {
                UserDataAction.ParseDogData(gd, (Hashtable)btData[val]); 
            }
            else if(hasCat1)
            {
                UserDataAction.ParseDogData(gd, (Hashtable)btData[val1]); 
            }
            // Replaces any data stored earlier for this cat.
            curCatData.battleData.servantData.servantGameData[cat] = gd; 
        }

    }
}
