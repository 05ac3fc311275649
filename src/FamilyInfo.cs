using UnityEngine;

public class FamilyInfo {
}
