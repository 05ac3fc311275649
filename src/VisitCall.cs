using UnityEngine;

/// <summary>
/// Called once the visited user's data is at hand: the user id and the value the request carried.
/// </summary>
public delegate void VisitCall(string id, object param);
