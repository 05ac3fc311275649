using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's tasks as the server keeps them ("at": get "1", update "2", hand in "3"), sorted
/// by id. A task counts one kind of event (its type); TaskExecute adds to the tasks of a type,
/// TaskSetVal sets them (records), and a task whose count reaches its target is complete. Tasks
/// with an id of the form "100xx" are the guide: the lowest one not yet handed in is the current
/// guide task, and the game leads the player through it.
/// </summary>
public static class TaskManager {

	const string GUIDE_PREFIX = "100";

	static SortedList<string, TaskData> tasks = new SortedList<string, TaskData>();

	const string TASK_XML = "xml/task";
	// the task table (read on first use): each task's name, description and reward, by id
	static Dictionary<string, TaskProp> table;

	#region data

	/// <summary>The tasks came ("at"/"1", "td": a list or a table of task records).</summary>
	public static void TaskDataRec(JSONObject respData) {
		tasks = new SortedList<string, TaskData>();
		if (respData.RecdHasKey("td")) {
			object td = respData.GetRecd<object>("td");
			IEnumerable rows = td is Hashtable ? (IEnumerable)((Hashtable)td).Values : td as IEnumerable;
			if (rows != null) {
				foreach (object row in rows) {
					Hashtable ht = row as Hashtable;
					if (ht == null) continue;
					TaskData data = TaskData.Parse(ht);
					if (!CommonUtils.IsEmpty(data.id)) tasks[data.id] = data;
				}
			}
		}
		FreshUI();
	}

	/// <summary>A task was handed in ("at"/"3"): it leaves the list, and its reward ("md") is taken over.</summary>
	public static void TaskCommit(JSONObject respData) {
		string id = respData.GetSend<string>("i");
		TaskData data;
		if (id != null && tasks.TryGetValue(id, out data)) {
			data.isReceived = true;
			tasks.Remove(id);
		}
		if (respData.RecdHasKey("md")) {
			Hashtable md = respData.GetRecd<Hashtable>("md");
			if (md.ContainsKey("gm")) DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(md, "gm");
			if (md.ContainsKey("rmb")) DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
		}
		if (TaskUI.i != null) {
			TaskUI.i.DeleteTask(id);
			if (TaskInfo.i != null) TaskInfo.i.HideTask();
		}
		FreshUI();
	}

	/// <summary>The player is in his room: his tasks are asked for.</summary>
	public static void OnRoom() {
		GameUtils.SendMsg("at", "1");
	}

	public static SortedList<string, TaskData> GetTaskList() {
		return tasks;
	}

	/// <summary>The number of tasks not handed in yet.</summary>
	public static int GetTaskCount() {
		return tasks.Count;
	}

	/// <summary>A task as the task screen shows it; null for an unknown id.</summary>
	public static TaskProp GetTask(string id) {
		TaskData data;
		if (id == null || !tasks.TryGetValue(id, out data)) return null;
		TaskProp prop = new TaskProp();
		prop.Id = data.id;
		prop.TargetVal = data.target;
		prop.CurVal = data.val;
		prop.IsComplete = data.isComplete;
		TaskProp std;
		if (Table.TryGetValue(data.id, out std)) {
			prop.Name = std.Name;
			prop.Des = std.Des;
			prop.AwardGold = std.AwardGold;
			prop.AwardExp = std.AwardExp;
		}
		return prop;
	}

	// rows: <task id="20001" name="..." des="..." gold="100" exp="20"/>
	static Dictionary<string, TaskProp> Table {
		get {
			if (table == null) {
				table = new Dictionary<string, TaskProp>();
				System.Xml.XmlNode root = XMLFactory.ParseXML(Store.i.GetRes<string>(TASK_XML));
				if (root != null) {
					foreach (System.Xml.XmlNode row in root.ChildNodes) {
						if (row.Attributes == null || row.Attributes["id"] == null) continue;
						TaskProp std = new TaskProp();
						std.Id = row.Attributes["id"].Value;
						if (row.Attributes["name"] != null) std.Name = row.Attributes["name"].Value;
						if (row.Attributes["des"] != null) std.Des = row.Attributes["des"].Value;
						if (row.Attributes["gold"] != null) std.AwardGold = CommonUtils.ParseInt(row.Attributes["gold"].Value);
						if (row.Attributes["exp"] != null) std.AwardExp = CommonUtils.ParseInt(row.Attributes["exp"].Value);
						table[std.Id] = std;
					}
				}
			}
			return table;
		}
	}

	#endregion

	#region guide

	/// <summary>The guide task not handed in with the lowest id, or null when the guide is over.</summary>
	static TaskData CurGuide {
		get {
			foreach (TaskData data in tasks.Values)
				if (data.id.StartsWith(GUIDE_PREFIX) && !data.isReceived) return data;
			return null;
		}
	}

	public static bool IsOnGuide {
		get { return CurGuide != null; }
	}

	public static bool IsCurrentTask(string id) {
		TaskData data = CurGuide;
		return data != null && data.id == id;
	}

	/// <summary>Whether the current guide task counts events of this type.</summary>
	public static bool IsCurrentGuide(int type) {
		TaskData data = CurGuide;
		return data != null && data.type == type;
	}

	/// <summary>An operation of the player (opening a menu, a screen, the yard...) that the current guide task may ask for.</summary>
	public static void OptFunc(int opt) {
		TaskData data = CurGuide;
		if (data != null && data.type == opt && !data.isComplete) Count(data, data.val + 1);
	}

	#endregion

	#region counting

	/// <summary>Counts val events of a type; true when a task is completed by them.</summary>
	public static bool TaskExecute(int type, int val) {
		bool done = false;
		foreach (TaskData data in new List<TaskData>(tasks.Values)) {
			if (data.type != type || data.isComplete) continue;
			done |= Count(data, data.val + val);
		}
		return done;
	}

	public static bool TaskExecute(int type) {
		return TaskExecute(type, 1);
	}

	public static bool TaskExecute(TaskConditionType type, int val) {
		return TaskExecute((int)type, val);
	}

	/// <summary>An item was used or bought: tasks of the type whose target is this item (or no item) count it.</summary>
	public static bool TaskExecute(TaskConditionType type, string itemId) {
		bool done = false;
		int nId = CommonUtils.ParseInt16(itemId);
		foreach (TaskData data in new List<TaskData>(tasks.Values)) {
			if (data.type != (int)type || data.isComplete) continue;
			// a target that is an item id is reached by using that item
			if (data.target > 0xFFFF) {
				if (data.target == nId) done |= Count(data, data.target);
			} else {
				done |= Count(data, data.val + 1);
			}
		}
		return done;
	}

	/// <summary>Sets the count of the tasks of a type to a reached value (a record); true when one is completed by it.</summary>
	public static bool TaskSetVal(int type, int val) {
		bool done = false;
		foreach (TaskData data in new List<TaskData>(tasks.Values)) {
			if (data.type != type || data.isComplete || val <= data.val) continue;
			done |= Count(data, val);
		}
		return done;
	}

	/// <summary>The special task of this id gets one more.</summary>
	public static void ChkSpecialTaskById(string id) {
		TaskData data;
		if (id != null && tasks.TryGetValue(id, out data) && !data.isComplete) Count(data, data.val + 1);
	}

	/// <summary>Waits delay seconds, then counts val events of a type (for an action that finishes later).</summary>
	public static IEnumerator CompleteTask(float delay, int type, int val) {
		yield return new WaitForSeconds(delay);
		TaskExecute(type, val);
	}

	/// <summary>Sets a task's count and tells the server ("at"/"2"); true when this completes it.</summary>
	static bool Count(TaskData data, int val) {
		data.val = val;
		bool done = data.target > 0 && val >= data.target;
		if (done) data.isComplete = true;
		GameUtils.SendMsg("at", "2", "i", data.id, "v", data.val);
		if (done) FreshUI();
		return done;
	}

	static void FreshUI() {
		if (FixUi.i != null) FixUi.i.RefreshTaskNum();
	}

	#endregion
}
