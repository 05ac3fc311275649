using UnityEngine;

public class FUpgradeMgr {
}
