using UnityEngine;

/// <summary>
/// The objects of one track obstacle in a stadium section, built by Sport for a PropData.
/// </summary>
public class PropGroup : MonoBehaviour
{
    public PropData data;

    /// <summary>
    /// Takes the obstacle it shows; the object is named after its kind and height, e.g.
    /// "hurdle_120".
    /// </summary>
    public void Init(PropData data)
    {
        this.data = data;
        name = data.type.name + "_" + data.midH;
    }
}
