using UnityEngine;

public delegate void UpdFunction();
