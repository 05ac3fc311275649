/// <summary>Tabs of the news screen for mail (NewsUI.OpenUI takes the tab number).</summary>
public static class EmailType
{
	public const int leaveMsg = 1;                      //留言
}
