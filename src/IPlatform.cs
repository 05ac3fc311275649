using UnityEngine;

public class IPlatform {
}
