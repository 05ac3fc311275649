using UnityEngine;

public class GetMoreItemAttr : MonoBehaviour {
}
