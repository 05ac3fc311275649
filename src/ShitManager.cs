using UnityEngine;

public class ShitManager {
}
