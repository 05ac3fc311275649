using UnityEngine;

public class FamilyMgrUI {
}
