using UnityEngine;

public class TaskProp {
}
