using UnityEngine;

public class Fuwa : MonoBehaviour {
}
