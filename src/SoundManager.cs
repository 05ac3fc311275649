using UnityEngine;

public class SoundManager {
}
