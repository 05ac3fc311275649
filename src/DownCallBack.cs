using UnityEngine;

public delegate void DownCallBack(DownLoadData data);
