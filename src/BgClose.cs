/*
 * Destroys the game object of the one static target shared by every instance; Close skips when
 * none is set.
 */
using UnityEngine;

public class BgClose : MonoBehaviour 
{
	//点击全屏关闭按钮时需要关闭的窗口
	public static Transform target;

	public Transform close;
	
	public static void SetTarget(Transform t)
	{
		target = t;
	}
	public void Close()
	{
		if(target == null)
			return;

        Destroy(target.gameObject);
	}

}
