using UnityEngine;

public class BagMgr {
}
