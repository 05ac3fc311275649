using UnityEngine;

public delegate void ResCallback(string path, object obj, object param);
