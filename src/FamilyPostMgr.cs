using UnityEngine;

public class FamilyPostMgr {
}
