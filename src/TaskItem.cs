using UnityEngine;

public class TaskItem : MonoBehaviour {
}
