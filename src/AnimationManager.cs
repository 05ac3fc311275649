using UnityEngine;

public class AnimationManager {
}
