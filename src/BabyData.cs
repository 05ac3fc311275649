using UnityEngine;

public class BabyData {
}
