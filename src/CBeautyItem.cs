using UnityEngine;

public class CBeautyItem {
}
