using UnityEngine;

public class SportMgr {
}
