using UnityEngine;

public delegate void CheckPosition();
