using UnityEngine;

public class PowerGUI : MonoBehaviour {
}
