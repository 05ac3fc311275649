using UnityEngine;

public class MEMORY_INFO_MB {
}
