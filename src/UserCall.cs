using UnityEngine;

public delegate void UserCall();
