using UnityEngine;

public class TreeData {
}
