using UnityEngine;

public class DeviceInfo {
}
