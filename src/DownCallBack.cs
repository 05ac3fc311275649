/// <summary>Gets a finished file download with its data (error set when it failed).</summary>
public delegate void DownCallBack(DownLoadData data);
