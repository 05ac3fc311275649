using UnityEngine;

public class AiAnim : MonoBehaviour {
}
