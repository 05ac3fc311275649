/*
 * Generic tip dialog. ShowContent loads the dialog scene and stores the title and body in statics,
 * which the new instance reads in Start; it then wraps the body and sizes the background to fit.
 */
using UnityEngine;

public class NewTipUI : MonoBehaviour
{
    public TextMesh textTitle;
    public TextMesh textContent;
    public TextMesh textBtnOK;
    public UISprite sprTextAnchor;

   static string content = string.Empty;
    static string title = string.Empty;
    public static void ShowContent(string t, string c)
    {
        Native.i.LoadLv("NewTipUI");
        title = t;
        content = c;
    }

    public void CloseUI()
    {
        Tool.Destroy(gameObject);
    }

    void Start()
    {
        if (Global.i != null)
        {
            transform.parent = Global.i.transform;
            textTitle.font = Global.i.btnFont;
            textContent.font = Global.i.btnFont;
            textBtnOK.font = Global.i.btnFont;
        }
        textBtnOK.text = LocalLang.OK;
        textTitle.text = title;
        // Adds a BoxCollider to measure the wrapped text, then stretches the background to the
        // rounded-up height plus 30; for example, a height of 2.4 becomes 3, giving a scale of 33.
        textContent.text = Tool.BreakLine(content, 38);
        BoxCollider b = textContent.gameObject.AddComponent<BoxCollider>();
        int h = Mathf.CeilToInt(b.size.y);
        Vector3 v = sprTextAnchor.gameObject.transform.localScale;
        v.y = h + 30;
        sprTextAnchor.gameObject.transform.localScale = v;
    }

    public void OnClickOK()
    {
        CloseUI();
    }
}
