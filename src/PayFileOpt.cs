using UnityEngine;

public class PayFileOpt {
}
