using UnityEngine;

public class BeautyParkUnitRoom {
}
