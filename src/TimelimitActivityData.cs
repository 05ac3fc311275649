using UnityEngine;

public class TimelimitActivityData {
}
