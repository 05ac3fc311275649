using UnityEngine;

public class MsgRecvr {
}
