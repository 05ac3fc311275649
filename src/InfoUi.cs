using UnityEngine;

public class InfoUi {
}
