/*
 * Gives its nick and lv text meshes the global font on Start and passes each mouse press, move and
 * release straight to Friend.i, so the cell holds no input handling of its own.
 */
using UnityEngine;

public class BeautyParkFrdCell : MouseGo
{
    public Transform on;
    public Transform bg;
    public Transform sex;
    public Transform icon;
    public Transform invite;
    public TextMesh nick;                           
    public TextMesh lv;                             
    public Transform m_onLine;

	// Use this for initialization
	public void Start () 
    {
        nick.font = Global.i.font;
        lv.font = Global.i.font; 
	}

    public override void MouseDown(Transform tf, Vector3 posi)
    {
        Friend.i.MouseDown(tf, posi);
    }
    public override void MouseMove(Transform tf, Vector3 posi)
    {
        Friend.i.MouseMove(tf, posi);
    }
    public override void MouseUp(Transform tf, Vector3 posi)
    {
        Friend.i.MouseUp(tf, posi);
    }

    public void Gc()
    {

    }
}
