using UnityEngine;

public class HTTPClientManager {
}
