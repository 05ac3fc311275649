using UnityEngine;

public class Sport {
}
