using UnityEngine;

public class UserData {
}
