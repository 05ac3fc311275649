using UnityEngine;

public class MoneyManager {
}
