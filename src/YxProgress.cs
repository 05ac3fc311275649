using UnityEngine;

public class YxProgress : MonoBehaviour {
}
