using UnityEngine;

public class FarmCmd {
}
