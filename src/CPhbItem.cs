/// <summary>
/// A row of the standard rankings (level, coins, popularity, love, family, beauty cup, VIP).
/// </summary>
public class CPhbItem : CPhbRow {
	public PhbItem msgItem;

	/// <summary>Shows one entry; the family ranking (fname set) shows the family name in the number column.</summary>
	public void SetMsg(PhbItem item) {
		msgItem = item;
		if (item == null) {
			SetTexts(null, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}
		string no = string.IsNullOrEmpty(item.fname) ? item.platNum : item.fname;
		SetTexts(item.userId, item.nUserOrderIndex.ToString(), no, item.userNickname, item.nUserCurValue.ToString());
	}
}
