using UnityEngine;

public class AndroidVivoPlatform {
}
