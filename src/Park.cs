using UnityEngine;

public class Park {
}
