using UnityEngine;

public class ProgressCtrl : MonoBehaviour {
}
