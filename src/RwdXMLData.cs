/// <summary>
/// One reward of the reward table: its id, its kind (RwdConst: 1 game money, 2 bones, 3 exp,
/// 4 item), the value and the item it gives.
/// </summary>
public class RwdXMLData {
	public int id;
	public int type;
	public int val;
	public string itemId;
	public string name;
}
