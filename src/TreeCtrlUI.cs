using UnityEngine;

public class TreeCtrlUI {
}
