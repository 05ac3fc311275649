using UnityEngine;

public class FamilyAssignUI {
}
