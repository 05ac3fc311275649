using UnityEngine;

/// <summary>
/// One obstacle on the stadium track: its kind and the height (distance along the track) of its
/// middle.
/// </summary>
public class PropData
{
    public PropType type;
    public float midH;

    public PropData(PropType type, float midH)
    {
        this.type = type;
        this.midH = midH;
    }
}
