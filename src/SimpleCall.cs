using UnityEngine;

/// <summary>
/// Called once a list request (friends, blacklist) has been answered.
/// </summary>
public delegate void SimpleCall();
