using UnityEngine;

public delegate void SimpleCall();
