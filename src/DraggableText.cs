/*
 * Updates the activity window's scrollbar while the text is dragged.
 */
using UnityEngine;

public class DraggableText : MonoBehaviour {

    void OnDrag(Vector2 delta) {
        if (CommonActivityUI.i!=null) {
            CommonActivityUI.i.UpdateScrollBar();
        }
    }
}
