using UnityEngine;

public class BabyUI {
}
