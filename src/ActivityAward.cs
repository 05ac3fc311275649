using System.Collections.Generic;

/// <summary>
/// One reward step of an event in the event table (xml/cfg_activity): its id, the value that earns
/// it and the items it gives (item id -> count).
/// </summary>
public class ActivityAward {
	public int m_id;
	public int m_requireVal;
	public Dictionary<string, int> m_awardDic = new Dictionary<string, int>();
}
