/// <summary>
/// Who may care for the player's dogs; sent as the care switch (ProtocolConstants CARE_NO,
/// CARE_FRD, CARE_LOVE are these names).
/// </summary>
public enum CareType { None, Friend, Lover }
