using UnityEngine;

/// <summary>
/// The dog information panel of the house scene. Unact closes it wherever it is open.
/// </summary>
public class InfoUi : MonoBehaviour
{
    public static InfoUi i;

    public void Awake()
    {
        i = this;
    }

    public static void Unact()
    {
        if (i == null)
        {
            return;
        }
        i.gameObject.SetActive(false);
    }

    public void OnDestroy()
    {
        if (i == this)
        {
            i = null;
        }
    }
}
