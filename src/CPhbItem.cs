using UnityEngine;

public class CPhbItem {
}
