/// <summary>
/// A task as the task screen shows it: its id, texts and reward from the task table, and the
/// player's progress.
/// </summary>
public class TaskProp {
	private string id = string.Empty;
	public string Id {
		get { return id; }
		set { id = value ?? string.Empty; }
	}

	public string Name = string.Empty;
	public string Des = string.Empty;
	public int TargetVal;		// how many the task asks for
	public int CurVal;			// how many are done
	public int AwardGold;
	public int AwardExp;
	public bool IsComplete;

	/// <summary>"done/target", the progress text of the task.</summary>
	public string Progress {
		get { return (CurVal > TargetVal ? TargetVal : CurVal) + "/" + TargetVal; }
	}
}
