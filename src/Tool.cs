using UnityEngine;

public class Tool {
}
