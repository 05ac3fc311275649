using UnityEngine;

public class ParkMgr {
}
