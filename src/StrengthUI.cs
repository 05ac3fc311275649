using UnityEngine;

public class StrengthUI : MonoBehaviour {
}
