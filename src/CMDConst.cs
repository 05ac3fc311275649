/// <summary>
/// The "cmd" codes of the farm messages ("farmmsg_new") that FarmMsgAction switches on.
/// </summary>
public static class CMDConst {
	public const string CMD_GET_USER_DATA = ProtocolConstants.FarmMsg.CMD_GET_DATA;			// 农场数据
	public const string CMD_CONNTENT_EARTH = ProtocolConstants.FarmMsg.CMD_FARM_UNLOCK;		// 解锁土地
	public const string CMD_SOW = ProtocolConstants.FarmMsg.CMD_PLANT;						// 播种
	public const string CMD_WATER = ProtocolConstants.FarmMsg.CMD_WATER;					// 浇水
	public const string CMD_COMPOST = ProtocolConstants.FarmMsg.CMD_FERTILIZE;				// 施肥
	public const string CMD_BUG = ProtocolConstants.FarmMsg.CMD_INSECTS;					// 捉虫
	public const string CMD_PULL = ProtocolConstants.FarmMsg.CMD_REMOVE;					// 清除
	public const string CMD_HARVEST = ProtocolConstants.FarmMsg.CMD_HARVEST;				// 收获
	public const string CMD_EXCHANGE = ProtocolConstants.FarmMsg.CMD_EXCHANGE;				// 特价交易
}
