using UnityEngine;

public class CatID {
}
