using UnityEngine;

public class CareRobotMgr {
}
