using UnityEngine;

public class CommonUtils {
}
