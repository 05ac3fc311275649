using UnityEngine;

public class Constants {
}
