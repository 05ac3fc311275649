/*
 * Holds a named set of float tuning values and three curve arrays as public fields; the arrays
 * stay null until assigned.
 */
using UnityEngine;

public class PropType {
    public string name;
    /// <summary>
    /// 是否符合 realCloth 流程图
    /// </summary>
    public bool isFit;
    public float offset;

    public float range;
    public float fit;

    public float speedP;
    public float speedD;
    public float speedV;

    // 四种运动曲线
    public float[] speedLs;
    public float[] speedDs;
    public float[] speedTs;
}
