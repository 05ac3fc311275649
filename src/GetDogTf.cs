using UnityEngine;

public delegate void GetDogTf();
