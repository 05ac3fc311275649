using UnityEngine;

public class CMDConst {
}
