/*
 * Reparents this object under the transform of Global.i when it starts.
 */
using UnityEngine;

public class BattleBag : MonoBehaviour
{ 
	// Use this for initialization
	void Start ()
	{
        base.transform.parent = Global.i.transform;
	}

    void OnDestroy()
    {
        Destroy(gameObject);
    }

	 
}
