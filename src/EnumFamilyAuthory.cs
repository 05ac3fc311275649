/// <summary>
/// Permission bits of a family post's mask (post_limit), as the server sends them.
/// </summary>
public enum EnumFamilyAuthory {
	CAN_PROMOTE = 1,
	CAN_ADD = 2,
	CAN_DEL = 4,
	CAN_MODIFY_DECLARTION = 8,
	CAN_MODIFY_BULLETIN = 16,
	CAN_UPGRADE = 32,
	PHOTO = 64,
}
