using UnityEngine;

public class InterMng {
}
