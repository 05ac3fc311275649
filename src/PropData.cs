using UnityEngine;

public class PropData {
}
