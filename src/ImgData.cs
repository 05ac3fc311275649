using UnityEngine;

public class ImgData {
}
