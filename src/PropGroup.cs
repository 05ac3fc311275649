using UnityEngine;

public class PropGroup : MonoBehaviour {
}
