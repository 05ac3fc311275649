using UnityEngine;

public class QQPlatform {
}
