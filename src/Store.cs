using UnityEngine;

public class Store {
}
