using UnityEngine;

/// <summary>
/// A fighter on the battle field: which pet it is and the object that shows it.
/// </summary>
public class IDTransform
{
    public CatID id;
    public Transform tf;

    public IDTransform(CatID id, Transform tf)
    {
        this.id = id;
        this.tf = tf;
    }
}
