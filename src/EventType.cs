/// <summary>Task events the house reports to TaskManager.</summary>
public enum EventType
{
	VIEW_MY_FRIEND = 21,                                //参观好友的家
}
