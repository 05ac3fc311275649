using UnityEngine;

public class FMembermgrUI {
}
