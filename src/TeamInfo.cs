public class TeamInfo
{
    /// <summary>
    /// Values start at 1, so a default zero is not a named member.
    /// </summary>
    public enum TeamType
    {
        None = 1,

        /// <summary>
        /// 自己阵容的球
        /// </summary>
		Self = 2,

        /// <summary>
        /// 扩展球的位置
        /// </summary>
		Servant = 3,

        OnBattle = 4
    }

}
