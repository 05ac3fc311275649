/*
 * Holds settle prototypes read from XML in a static dictionary keyed by their string id, offers
 * lookups by int or string key, and sends a request for a user's settle time. Each set of xml adds
 * or replaces entries without clearing the ones already stored.
 */
using System.Collections.Generic;
using System.Xml;

public class SettleMgr
{
	private static Dictionary<string,SettlePrototype> settleDict=new Dictionary<string, SettlePrototype>();
	
	public static string xml
	{
		set
		{
            // A row that repeats an id replaces the earlier prototype, and a non-numeric value in
            // a numeric column throws and stops loading the remaining rows.
            XmlNode node = (XmlNode) XMLFactory.ParseXML(value);
            foreach (XmlNode row in node.ChildNodes)
            {
				SettlePrototype prototype = new SettlePrototype();
                foreach (XmlAttribute a in row.Attributes)
                {
                    switch (a.Name)
                    {
                        case "id":
							prototype.id = a.Value;
							break;
						case "name":
							prototype.name= a.Value;
							break;
						case "time":
							prototype.time= int.Parse(a.Value);
							break;
						case "val":
							prototype.val = int.Parse(a.Value);
							break;
						case "cost":
							prototype.cost = int.Parse(a.Value);
							break;
						case "level":
							prototype.level = int.Parse(a.Value);
							break;
						case "timeout":
							prototype.timeout = int.Parse(a.Value);
							break;
						case "lvl_text":
							prototype.lvlText = a.Value;
							break;
                    }
                }
				settleDict[prototype.id] = prototype;
            }
		}
	}
	
	/// <summary>
	/// The int key is turned into its decimal string because prototypes are stored under the id
	/// text as read.
	/// </summary>
	public static SettlePrototype GetSettlePrototype(int key)
	{
		string idKey = key.ToString();
		return GetSettlePrototype(idKey);
	}
	/// <summary>
	/// Returns 0 when no prototype exists for the key.
	/// </summary>
	public static int GetVal(int key)
	{
		int val=0;
		SettlePrototype prototype=GetSettlePrototype(key);
		if(prototype!=null)
			val=prototype.val;
		
		return val;
	}
	/// <summary>
	/// The stored time is multiplied by 60, so a time of 5 returns 300; an unknown key returns 0.
	/// </summary>
	public static int GetTime(int key)
	{
		int min = 0;
		SettlePrototype prototype = GetSettlePrototype(key);
		if (prototype != null)
			min = prototype.time;

		return min * 60;
	}
	public static SettlePrototype GetSettlePrototype(string key)
	{
		if (settleDict.ContainsKey(key))
			return settleDict[key];
		return null;
	}
	/// <summary>
	/// Builds a JSON message carrying the given user id and passes it to GameUtils.SendMsg; nothing
	/// here waits for or reads a reply.
	/// </summary>
	public static void ReqSettleTime(string uId)
	{
		JSONObject param = new JSONObject();
		param.Add("m", "st");
		param.Add("cmd", "4");
		param.Add("u", uId);
		GameUtils.SendMsg(param);
	}
}
public class SettlePrototype
{
	public string id;//读表时不要转换成int了方便些
	public string name;
	public int time;
	public int val;
	public int cost;
	public int level;
	public int timeout;
	public string lvlText;
	public SettlePrototype(){}
}
