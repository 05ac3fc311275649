using UnityEngine;

public class ShitData {
}
