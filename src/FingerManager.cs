using UnityEngine;

public class FingerManager {
}
