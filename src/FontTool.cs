using UnityEngine;

public class FontTool {
}
