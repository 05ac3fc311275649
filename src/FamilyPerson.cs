/// <summary>
/// One member (or applicant) of a family as the server lists it.
/// </summary>
public class FamilyPerson {
	public int f_id;
	public string f_name;
	public string t_userid;
	public string t_name;
	public int t_lv;
	public int t_post;
	public int t_juanxian;
	public bool t_lineState;
}
