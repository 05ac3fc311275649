using UnityEngine;

public class FresbeeMgr {
}
