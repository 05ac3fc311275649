using UnityEngine;

public class SportOutUi {
}
