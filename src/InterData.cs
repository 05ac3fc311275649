using UnityEngine;

public class InterData {
}
