using UnityEngine;

public delegate void VisitCall();
