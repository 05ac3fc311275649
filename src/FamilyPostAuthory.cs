/// <summary>
/// A family post (100 leader ... 105 member, 106 applicant), its name and its permission mask.
/// </summary>
public class FamilyPostAuthory {
	public int postId;
	public string postName;
	public int authory;
}
