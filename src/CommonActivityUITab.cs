/*
 * Turns one tab's highlight and content on or off; each tab starts closed from Awake and passes
 * its clicks to CommonActivityUI, which opens it and closes the previous tab.
 */
using UnityEngine;

public class CommonActivityUITab : MonoBehaviour {
    public TextMesh text;
    public GameObject tabNormal;
    public GameObject tabOn;
    public GameObject tabContent;

    void Awake() {
        OnClose();
    }

    public void SetTabText(string text) {
        if (text != null) {
            this.text.text = text;
        }
    }

    public void OnTabClick() {
        CommonActivityUI.i.OnTabClick(this);
    }
    public void OnOpen() {
        tabOn.SetActive(true);
        tabContent.SetActive(true);
    }
    public void OnClose() {
        tabOn.SetActive(false);
        tabContent.SetActive(false);
    }
}
