using UnityEngine;

public class LoginUi {
}
