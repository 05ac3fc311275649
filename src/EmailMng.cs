using UnityEngine;

public class EmailMng {
}
