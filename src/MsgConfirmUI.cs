using UnityEngine;

public class MsgConfirmUI {
}
