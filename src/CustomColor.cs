using UnityEngine;

public class CustomColor {
}
