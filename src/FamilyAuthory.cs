/// <summary>
/// One permission of the post screen: its bit in a post's mask, its name, and whether the selected
/// post holds it.
/// </summary>
public class FamilyAuthory {
	public int id;
	public string name;
	public bool isHave;
}
