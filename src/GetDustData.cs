using UnityEngine;

public delegate void GetDustData();
