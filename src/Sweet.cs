using UnityEngine;

public class Sweet {
}
