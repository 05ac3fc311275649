using UnityEngine;

public delegate void LoadCallback(WWW www, object param);
