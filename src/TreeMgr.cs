using UnityEngine;

public class TreeMgr {
}
