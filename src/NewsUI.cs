using UnityEngine;

public class NewsUI {
}
