using UnityEngine;

public class Crystal : MonoBehaviour {
}
