using UnityEngine;

public delegate void ImgCall(object param);
