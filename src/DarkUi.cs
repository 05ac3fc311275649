using UnityEngine;

public class DarkUi {
}
