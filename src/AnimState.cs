using UnityEngine;

public class AnimState {
}
