/*
 * Shows or hides the selection marker of one purchase option.
 */
using UnityEngine;

public class CommonActivityTimeLimitBuyItem : MonoBehaviour {
    public GameObject objSelect;

    public void SetSelectState(bool visible) {
        objSelect.SetActive(visible);
    }
}
