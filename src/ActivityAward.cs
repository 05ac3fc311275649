using UnityEngine;

public class ActivityAward {
}
