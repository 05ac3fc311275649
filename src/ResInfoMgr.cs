using UnityEngine;

public class ResInfoMgr {
}
