using UnityEngine;

public class TaskData {
}
