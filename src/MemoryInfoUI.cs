/*
 * Shows available memory, total memory and memory load from SystemMemoryInfo, refreshing the three
 * labels at most every half second.
 */
using UnityEngine;


public class MemoryInfoUI : MonoBehaviour 
{
	public TextMesh leftLable ;
	public TextMesh totalLable ;
	public TextMesh percentLable ;
	private string leftStr = "剩余内存: {0}MB" ;
	private string totalStr = "总 内 存: {0}MB" ;
	private string perStr = "内存占用: {0}%" ;
	private float lastUpdateTime ;
	
	void Start()
	{
	}
	 
	void Update () 
	{
		// lastUpdateTime starts at 0, so the first refresh comes once the clock passes 0.5 s. All
		// values are cut to whole numbers.
		if(Time.time - lastUpdateTime > 0.5f)
		{
	    	lastUpdateTime = Time.time ;
	    	MEMORY_INFO_MB info = SystemMemoryInfo.i.GetMemoryInfo() ;
	    	leftLable.text = string.Format(leftStr, (int)info.dwAvailPhys) ;
	    	totalLable.text = string.Format(totalStr, (int)info.dwTotalPhys) ;
	    	percentLable.text = string.Format(perStr, (int)info.dwMemoryLoad);
		}
	}
}
