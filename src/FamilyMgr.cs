using UnityEngine;

public class FamilyMgr {
}
