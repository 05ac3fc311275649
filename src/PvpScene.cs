using UnityEngine;

public class PvpScene {
}
