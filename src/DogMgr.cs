using UnityEngine;

public class DogMgr {
}
