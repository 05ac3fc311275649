using System.Collections;

/// <summary>
/// One player's tree: its growth (level and stage from the total waterings) and today's watering and
/// shaking counts, as the tree fields of the user data ("upda") carry them.
/// </summary>
public class TreeData {
	public int m_nLevel;				// 等级, from m_nTotalWaterTime and Constants.TREE_EXP_VALUE
	public int m_nStage = 1;			// 进化阶段 1..3
	public int m_nTotalWaterTime;		// 累计浇水次数
	public WaterData m_waterData = new WaterData();
	public ShakeTreeData m_shakeTreeData = new ShakeTreeData();

	/// <summary>Today's waterings: all of them and the owner's own.</summary>
	public class WaterData {
		public int m_nTotalTimes;
		public int m_nMyWaterTime;
	}

	/// <summary>Today's shakes of the ripe tree.</summary>
	public class ShakeTreeData {
		public int m_nMyShakeTimes;
	}

	/// <summary>
	/// Takes the tree fields a reply carries (ProtocolConstants.TreeAttr); fields it lacks keep
	/// their values.
	/// </summary>
	public void Parse(Hashtable ht) {
		if (ht == null) return;
		if (ht.ContainsKey(ProtocolConstants.TreeAttr.HISTORY_TOTAL_TIME))
			m_nTotalWaterTime = ht.GetVal<int>(ProtocolConstants.TreeAttr.HISTORY_TOTAL_TIME);
		if (ht.ContainsKey(ProtocolConstants.TreeAttr.TOTAL_TIME))
			m_waterData.m_nTotalTimes = ht.GetVal<int>(ProtocolConstants.TreeAttr.TOTAL_TIME);
		if (ht.ContainsKey(ProtocolConstants.TreeAttr.WATER_TO_ME_TIME))
			m_waterData.m_nMyWaterTime = ht.GetVal<int>(ProtocolConstants.TreeAttr.WATER_TO_ME_TIME);
		if (ht.ContainsKey(ProtocolConstants.TreeAttr.SHAKE_TREE_TIMES))
			m_shakeTreeData.m_nMyShakeTimes = ht.GetVal<int>(ProtocolConstants.TreeAttr.SHAKE_TREE_TIMES);
		if (ht.ContainsKey(ProtocolConstants.TreeAttr.SHAKE_TREE_STAGE))
			m_nStage = ht.GetVal<int>(ProtocolConstants.TreeAttr.SHAKE_TREE_STAGE);
	}
}
