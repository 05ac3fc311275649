/// <summary>
/// One level of an achievement, as the achievement table lists it: the achievement type, the level,
/// the value that reaches it, its name, the platform's achievement id and the reward item.
/// </summary>
public class AchieveItem {
	public string type;
	public int lvl;
	public int val;
	public string Name;
	public string propId;
	public string itemId;
}
