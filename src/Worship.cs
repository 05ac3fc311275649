using UnityEngine;

public class Worship : MonoBehaviour {
}
