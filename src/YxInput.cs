using UnityEngine;

public class YxInput : MonoBehaviour {
}
