using UnityEngine;

public class ParkUi {
}
