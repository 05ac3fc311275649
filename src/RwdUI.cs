using UnityEngine;

public class RwdUI {
}
