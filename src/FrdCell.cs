using UnityEngine;

public class FrdCell : MonoBehaviour {
}
