/// <summary>
/// Two condition kinds, ENTER_SHOP and USE_ITEM, with implicit values zero and one.
/// </summary>
public enum TaskConditionType { ENTER_SHOP, USE_ITEM }
