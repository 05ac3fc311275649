using UnityEngine;

public class CPhbDataMgr {
}
