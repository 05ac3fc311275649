using UnityEngine;

public class InterUI {
}
