using System.Collections.Generic;

/// <summary>
/// One event of the event table (xml/cfg_activity): its introduction for the help panel and its
/// reward steps.
/// </summary>
public class ActivityItem {
	public int m_id;
	public string m_introduction = string.Empty;
	public List<ActivityAward> m_awardList = new List<ActivityAward>();
}
