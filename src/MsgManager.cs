using UnityEngine;

public class MsgManager {
}
