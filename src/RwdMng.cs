using UnityEngine;

public class RwdMng {
}
