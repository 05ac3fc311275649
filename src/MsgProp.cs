using UnityEngine;

public class MsgProp {
}
