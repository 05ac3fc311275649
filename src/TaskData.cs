using System.Collections;

/// <summary>
/// The server's record of one task of the player ("at" replies, "td"): what it counts, how far the
/// player is and whether it is done and its reward taken.
/// </summary>
public class TaskData {
	public string id = string.Empty;
	public int type;		// 任务类型
	public int target;		// 任务目標
	public int val;			// 已完成
	public bool isComplete;
	public bool isReceived;	// 任务已领取

	/// <summary>Reads one task record (ProtocolConstants.TaskConst keys).</summary>
	public static TaskData Parse(Hashtable ht) {
		TaskData data = new TaskData();
		data.id = ht.GetVal<string>(ProtocolConstants.TaskConst.TASK_ID) ?? string.Empty;
		data.type = ht.GetVal<int>(ProtocolConstants.TaskConst.TASK_TYPE);
		data.target = ht.GetVal<int>(ProtocolConstants.TaskConst.TASK_TARGET);
		data.val = ht.GetVal<int>(ProtocolConstants.TaskConst.TASK_VAL);
		data.isComplete = ht.GetVal<bool>(ProtocolConstants.TaskConst.TASK_COMPLETE);
		data.isReceived = ht.GetVal<bool>(ProtocolConstants.TaskConst.TASK_RECEIVED);
		return data;
	}
}
