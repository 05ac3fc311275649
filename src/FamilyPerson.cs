using UnityEngine;

public class FamilyPerson {
}
