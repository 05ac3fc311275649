using UnityEngine;

public class LoadMgr {
}
