using UnityEngine;

public delegate void CancelFunction(object param);
