using UnityEngine;

public class FPostMgrUI {
}
