/*
 * Moves the parent object by each drag delta in x and y.
 */
using UnityEngine;

public class MemoryUiCtrl : MonoBehaviour 
{
	
	void OnDrag(Vector2 delta)
	{
		Vector3 v = transform.parent.localPosition;
		v.x += delta.x;
		v.y += delta.y;
		transform.parent.localPosition = v;
	}
}
