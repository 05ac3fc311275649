using UnityEngine;

public class Equipment {
}
