/// <summary>
/// An item named by the event replies: the id of a sign-in reward already claimed
/// (ChildrenActivityData reads it as a JSON number).
/// </summary>
public class ItemInfo {
	public float id;
}
