using UnityEngine;

public class TaskInfo {
}
