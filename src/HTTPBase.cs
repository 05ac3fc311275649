using UnityEngine;

public class HTTPBase {
}
