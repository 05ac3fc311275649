using UnityEngine;

public class BaseData {
}
