using UnityEngine;

public class MobileNative {
}
