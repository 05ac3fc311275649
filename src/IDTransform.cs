using UnityEngine;

public class IDTransform {
}
