using UnityEngine;

public delegate void GetSltDogFirst();
