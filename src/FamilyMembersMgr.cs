using UnityEngine;

public class FamilyMembersMgr {
}
