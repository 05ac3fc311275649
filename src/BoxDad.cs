using UnityEngine;

public class BoxDad {
}
