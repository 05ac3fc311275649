using UnityEngine;

public class FamilyAuthory {
}
