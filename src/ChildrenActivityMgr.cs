using UnityEngine;

public class ChildrenActivityMgr {
}
