using UnityEngine;

public class TaskManager {
}
