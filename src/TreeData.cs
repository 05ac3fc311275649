using System.Collections;

/// <summary>
/// One player's tree: its growth (level and stage from the total waterings), today's watering and
/// shaking counts and its fruit, as the tree fields of the user data ("upda") carry them.
/// </summary>
public class TreeData {
	public int m_nLevel;				// 等级, from m_nTotalWaterTime and Constants.TREE_EXP_VALUE
	public int m_nStage = 1;			// 进化阶段 1..3
	public int m_nTotalWaterTime;		// 累计浇水次数
	public WaterData m_waterData = new WaterData();
	public ShakeTreeData m_shakeTreeData = new ShakeTreeData();
	public FruitData m_fruit = new FruitData();			// 果子 (pick type FRUIT)
	public FruitData m_goldFruit = new FruitData();		// 金果子 (pick type GOLD_FRUIT)

	/// <summary>The kinds of fruit a pick names ("ft").</summary>
	public const int FRUIT = 1;
	public const int GOLD_FRUIT = 2;

	/// <summary>Today's waterings: all of them and the owner's own.</summary>
	public class WaterData {
		public int m_nTotalTimes;
		public int m_nMyWaterTime;
	}

	/// <summary>Today's shakes of the ripe tree.</summary>
	public class ShakeTreeData {
		public int m_nMyShakeTimes;
	}

	/// <summary>One fruit of the tree: grown, picked, when picking opens, who has picked it.</summary>
	public class FruitData {
		public bool m_bCreated;
		public bool m_bPicked;
		public System.DateTime m_pickStartTime;
		public ArrayList m_pickPlayers = new ArrayList();

		/// <summary>Takes the fruit's fields under the keys given; fields it lacks keep their values.</summary>
		public void Parse(Hashtable ht, string created, string picked, string startTime, string players) {
			if (ht.ContainsKey(created)) m_bCreated = ht.GetVal<bool>(created);
			if (ht.ContainsKey(picked)) m_bPicked = ht.GetVal<bool>(picked);
			if (ht.ContainsKey(startTime)) m_pickStartTime = ht.GetVal<System.DateTime>(startTime);
			if (ht.ContainsKey(players)) {
				m_pickPlayers.Clear();
				foreach (object id in ht[players] as ArrayList ?? new ArrayList())
					m_pickPlayers.Add(CommonUtils.ToValue<string>(id));
			}
		}

		/// <summary>
		/// Whether the player may pick it: grown, not yet picked, picking open by the server's clock,
		/// and not picked by him.
		/// </summary>
		public bool CanPick(string userId) {
			return m_bCreated && !m_bPicked && BaseData.nowServerDateTime >= m_pickStartTime && !m_pickPlayers.Contains(userId);
		}
	}

	/// <summary>The kind of fruit the player may pick from this tree (the fruit first), 0 for none.</summary>
	public int FruitToPick(string userId) {
		if (m_fruit.CanPick(userId)) return FRUIT;
		return m_goldFruit.CanPick(userId) ? GOLD_FRUIT : 0;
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
		m_fruit.Parse(ht, ProtocolConstants.TreeAttr.FRUIT_HAVE_CREATED, ProtocolConstants.TreeAttr.FRUIT_PICKED,
			ProtocolConstants.TreeAttr.FRUIT_PICK_START_TIME, ProtocolConstants.TreeAttr.FRUIT_PICK_PLAYER_LIST);
		m_goldFruit.Parse(ht, ProtocolConstants.TreeAttr.GOLD_FRUIT_HAVA_CREATED, ProtocolConstants.TreeAttr.GOLD_FRUIT_PICKED,
			ProtocolConstants.TreeAttr.GOLD_FRUIT_PICK_TIME, ProtocolConstants.TreeAttr.GOLD_FRUIT_PICK_PLAYER_LIST);
	}
}
