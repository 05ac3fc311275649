using UnityEngine;

public class DataFactory {
}
