using UnityEngine;

public class CursorHit : MonoBehaviour {
}
