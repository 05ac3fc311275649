using UnityEngine;

public class CheckUI {
}
