using UnityEngine;

public class BigStomachDog {
}
