using UnityEngine;

public class TimelimitActivityMgr {
}
