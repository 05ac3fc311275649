using UnityEngine;

public class AnimBase {
}
