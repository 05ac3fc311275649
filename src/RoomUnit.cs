using UnityEngine;

/// <summary>A visited user's room in the park street (User.roomUnit); nothing reads it yet.</summary>
public class RoomUnit {
}
