using UnityEngine;

public class Native {
}
