/*
 * Reads the event table once, on first access of i, and returns events by id. Load turns each XML
 * node into an event with its reward steps. GetActivityData stores a blank event for any unknown
 * id, so later calls for that id return the same object.
 */
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// The event table (xml/cfg_activity): one node an event (id, introduction) holding its reward
/// steps (id, require, items "id_num,id_num").
/// </summary>
public class ActivityMgr {
	private static ActivityMgr _i;
	public static ActivityMgr i {
		get {
			if (_i == null) {
				_i = new ActivityMgr();
				_i.Load(Store.i.GetRes<string>("xml/cfg_activity"));
			}
			return _i;
		}
	}

	private Dictionary<int, ActivityItem> activityDic = new Dictionary<int, ActivityItem>();

	/// <summary>The event with this id; an unknown id gives an event with no text and no steps.</summary>
	public ActivityItem GetActivityData(int id) {
		ActivityItem item;
		if (!activityDic.TryGetValue(id, out item)) {
			item = new ActivityItem();
			item.m_id = id;
			// Storing the blank event means later calls get this same instance, not a fresh one.
			activityDic[id] = item;
		}
		return item;
	}

	private void Load(string xml) {
		if (CommonUtils.IsEmpty(xml)) return;
		XmlNode root = (XmlNode)XMLFactory.ParseXML(xml);
		if (root == null) return;
		foreach (XmlNode node in root.ChildNodes) {
			// Text and comment nodes have null Attributes, so they are skipped here.
			if (node.Attributes == null) continue;
			ActivityItem item = new ActivityItem();
			foreach (XmlAttribute att in node.Attributes) {
				if (att.Name == "id") item.m_id = CommonUtils.ParseInt(att.Value);
				else if (att.Name == "introduction") item.m_introduction = att.Value;
			}
			foreach (XmlNode child in node.ChildNodes) {
				if (child.Attributes == null) continue;
				ActivityAward award = new ActivityAward();
				foreach (XmlAttribute att in child.Attributes) {
					switch (att.Name) {
					case "id": award.m_id = CommonUtils.ParseInt(att.Value); break;
					case "require": award.m_requireVal = CommonUtils.ParseInt(att.Value); break;
					case "items":
						// For example, "3_2, 5_1" gives {"3":2, "5":1}. A part without '_' or with
						// an empty id is skipped, and a repeated id keeps its last count.
						foreach (string part in att.Value.Split(',')) {
							string[] f = part.Trim().Split('_');
							if (f.Length >= 2 && !CommonUtils.IsEmpty(f[0]))
								award.m_awardDic[f[0]] = CommonUtils.ParseInt(f[1]);
						}
						break;
					}
				}
				item.m_awardList.Add(award);
			}
			// A node with no id attribute is stored under 0. A later node with the same id
			// replaces the earlier one.
			activityDic[item.m_id] = item;
		}
	}
}
