using UnityEngine;

public class RoomUnit {
}
