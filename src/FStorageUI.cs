using UnityEngine;

public class FStorageUI {
}
