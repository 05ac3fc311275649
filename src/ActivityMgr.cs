using UnityEngine;

public class ActivityMgr {
}
