using UnityEngine;

public class FamilyPostAuthory {
}
