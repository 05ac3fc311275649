using UnityEngine;

public class SystemMemoryInfo {
}
