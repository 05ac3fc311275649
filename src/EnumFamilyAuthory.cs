/// <summary>
/// Permission bits of a family post's mask (post_limit), as the server sends them.
/// </summary>
public enum EnumFamilyAuthory {
	CAN_MODIFY_DECLARTION = 8,
	CAN_MODIFY_BULLETIN = 16,
	PHOTO = 64,
}
