using UnityEngine;

public class LeaveMsgUI {
}
