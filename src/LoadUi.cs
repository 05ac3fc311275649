using UnityEngine;

public class LoadUi {
}
