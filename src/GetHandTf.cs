using UnityEngine;

public delegate void GetHandTf();
