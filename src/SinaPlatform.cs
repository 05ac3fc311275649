using UnityEngine;

public class SinaPlatform {
}
