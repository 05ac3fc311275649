/// <summary>
/// The stages of a plant; the server sends them as numbers ("farst"), and landCell indexes its stage
/// names with them, so the values are fixed.
/// </summary>
public enum GrowStage {
	PLANT_GROW_STAGE_NONE = 0,				// 无状态
	PLANT_GROW_STAGE_SEEDING = 1,			// 已种植
	PLANT_GROW_STAGE_TO_HALF_MATURE = 2,	// 从种子到半熟
	PLANT_GROW_STAGE_HALF_MATURE = 3,		// 半熟
	PLANT_GROW_STAGE_TO_MATURE = 4,			// 从半熟到成熟
	PLANT_GROW_STAGE_MATURE = 5,			// 成熟
	PLANT_GROW_STAGE_HARVEST = 6,			// 满足收获条件
	PLANT_GROW_STAGE_DIE = 7				// 死亡
}
