using UnityEngine;

public class ActivityItem {
}
