using UnityEngine;

public class JSONObject {
}
