using UnityEngine;

/// <summary>
/// Base of the rows of the market list (MarketUI copies a hidden row template for each row): the
/// template gets the row's script and parts once; a row takes presses, and dragging it scrolls the
/// list.
/// </summary>
public abstract class MarketRowAttr : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;

    /// <summary>
    /// Gives the row template the script T and the parts a row shows, and keeps the template itself
    /// hidden.
    /// </summary>
    public static void Prepare<T>(GameObject template) where T : MarketRowAttr
    {
        if (template == null || template.GetComponent<T>() != null)
        {
            return;
        }
        template.AddComponent<T>().BuildUI();
        template.SetActive(false);
    }

    /// <summary>Makes the row's parts unless it has them (a copy of the template has).</summary>
    public void BuildUI()
    {
        if (IsBuilt)
        {
            return;
        }
        if (GetComponent<BoxCollider>() == null)
        {
            gameObject.AddComponent<BoxCollider>();
        }
        BuildParts();
    }

    protected abstract bool IsBuilt { get; }

    /// <summary>The row's own parts, after its collider.</summary>
    protected abstract void BuildParts();

    void OnPress(bool isPressed)
    {
        if (draggableCamera != null)
        {
            draggableCamera.Press(isPressed);
        }
    }

    void OnDrag(Vector2 delta)
    {
        if (draggableCamera != null)
        {
            draggableCamera.Drag(delta);
        }
    }
}
