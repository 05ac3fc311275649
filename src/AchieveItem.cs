using UnityEngine;

public class AchieveItem {
}
