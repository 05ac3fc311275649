using UnityEngine;

public delegate void OkFunction(object param);
