using UnityEngine;

// Coordinator's note for its writer: this is also the action for the "ud" reply (BeanFactory
// registers it for ProtocolConstants.ActType.ACTTYPE_USER_DATA): DoSuccess parses the player's
// data with the static Parse* methods, then calls Checker.i.ParseOk() (nothing else calls it).
public class UserDataAction : AbstractBaseAction {
}
