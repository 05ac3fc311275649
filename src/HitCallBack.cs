using UnityEngine;

public delegate void HitCallBack();
