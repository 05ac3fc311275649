using UnityEngine;

public class MoneyAction {
}
