using UnityEngine;

public class HeadImgManager {
}
