using UnityEngine;

public class ExpAction {
}
