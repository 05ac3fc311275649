using UnityEngine;

/// <summary>
/// Called with the user read from a reply and the value the request carried.
/// </summary>
public delegate void UserCall(User user, object param);
