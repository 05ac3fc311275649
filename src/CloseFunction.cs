using UnityEngine;

public delegate void CloseFunction();
