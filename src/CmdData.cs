using UnityEngine;

public class CmdData {
}
