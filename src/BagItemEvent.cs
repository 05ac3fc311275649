using UnityEngine;

public class BagItemEvent : MonoBehaviour {
}
