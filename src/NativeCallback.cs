using UnityEngine;

public delegate void NativeCallback(object param);
