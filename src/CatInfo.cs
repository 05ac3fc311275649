using UnityEngine;

public class CatInfo {
}
