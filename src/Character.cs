using UnityEngine;

public class Character {
}
