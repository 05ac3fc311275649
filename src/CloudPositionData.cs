using UnityEngine;

public class CloudPositionData {
}
