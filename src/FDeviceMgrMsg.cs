using UnityEngine;

public class FDeviceMgrMsg {
}
