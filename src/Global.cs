using UnityEngine;

public class Global {
}
