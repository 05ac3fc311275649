using UnityEngine;

public delegate void BtnClickCall(object param);
