using UnityEngine;

public class BaseDogScript {
}
