/// <summary>
/// A row of the beauty rankings: order, sign-up id, name and votes.
/// </summary>
public class CBeautyItem : CPhbRow {
	public BeautyPHBItem msgItem;

	public void SetMsg(BeautyPHBItem item) {
		msgItem = item;
		if (item == null) {
			SetTexts(null, string.Empty, string.Empty, string.Empty, string.Empty);
			return;
		}
		SetTexts(item.m_strUserID, item.m_nUserOrder.ToString(), item.m_nApplyID.ToString(), item.m_strUserNickName, item.m_nTicketCount.ToString());
	}
}
