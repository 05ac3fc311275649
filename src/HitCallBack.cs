using UnityEngine;

/// <summary>
/// Called when a fighter's move lands (or an effect ends); param is what the caller passed along.
/// </summary>
public delegate void HitCallBack(object param);
