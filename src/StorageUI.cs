using UnityEngine;

public class StorageUI {
}
