/*
 * Plain data holder: an activity issue number plus two int-to-int boat maps.
 */
using System.Collections.Generic;

public class DragonBoatData
{
    public int actIssue;
    public Dictionary<int, int> boatTimeDic = new Dictionary<int, int>();
    public Dictionary<int, int> boatPositionDic = new Dictionary<int, int>();
}
