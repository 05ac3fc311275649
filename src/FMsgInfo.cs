/*
 * Holds the fields of one message entry; imgVer starts at 1.
 */
using UnityEngine;

public class FMsgInfo  {

	public int type;
	public string userId;
	public string name;
	public string headURL;
	public string time;
	public string content;
	public int imgVer = 1;


}
