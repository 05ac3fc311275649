using UnityEngine;

public class SwithPlat {
}
