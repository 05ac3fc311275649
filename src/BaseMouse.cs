/*
 * Base classes with empty virtual mouse down, move and up handlers: MouseUi receives a GUIElement,
 * MouseGo a Transform, and subclasses override only what they need.
 */
using UnityEngine;

public class MouseUi : MonoBehaviour {
	
	public virtual void MouseDown(GUIElement guiE, Vector3 posi) {}
	public virtual void MouseMove(GUIElement guiE, Vector3 posi) {}
	public virtual void MouseUp(GUIElement guiE, Vector3 posi) {}
	
} // BaseMouseUi



public class MouseGo : MonoBehaviour {
	public virtual void MouseDown(Transform tf, Vector3 posi) {}
	public virtual void MouseMove(Transform tf, Vector3 posi) {}
	public virtual void MouseUp(Transform tf, Vector3 posi) {}
} // BaseMouseGo
