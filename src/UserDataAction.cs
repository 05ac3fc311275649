using UnityEngine;

public class UserDataAction {
}
