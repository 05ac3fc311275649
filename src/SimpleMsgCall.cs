using UnityEngine;

public delegate void SimpleMsgCall();
