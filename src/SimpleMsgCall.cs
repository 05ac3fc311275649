using UnityEngine;

/// <summary>
/// Called with the reply of a request that carried it.
/// </summary>
public delegate void SimpleMsgCall(JSONObject jo);
