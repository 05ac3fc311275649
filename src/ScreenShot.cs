using UnityEngine;

public class ScreenShot {
}
