using UnityEngine;

public class SelfInfo {
}
