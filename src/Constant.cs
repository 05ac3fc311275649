using UnityEngine;

public class Constant {
}
