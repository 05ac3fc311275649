using UnityEngine;

public class CatUnitRoom {
}
