using UnityEngine;

public class FingerTouch {
}
