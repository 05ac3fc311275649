using UnityEngine;

public class Cons {
}
