/*
 * Confirmation panel for picking fruit. Start fills in the localized button labels, fonts and
 * materials. Callers store a fruit type with SetFruitType and fill in the message with SetText. OK
 * sends a pick request for that type and hides the panel, while Cancel only hides it.
 */
using UnityEngine;

public class DlgUI : MonoBehaviour {
    public const int LINE_LENGTH = 15;
    public TextMesh m_label;
    public TextMesh m_OKLabel;
    public TextMesh m_CancelLabel;
    public int m_nFruitType;
    public static DlgUI i;
    void Start()
    {
        i = this;
        m_OKLabel.text = LocalLang.TreeConst.START_PICK_BTN_TEXT;
        m_CancelLabel.text = LocalLang.TreeConst.WAIT_PICK_BTN_TEXT;

        m_OKLabel.font = Global.i.btnFont;
        m_OKLabel.GetComponent<Renderer>().material = Global.i.btnMat;

        m_CancelLabel.font = Global.i.btnFont;
        m_CancelLabel.GetComponent<Renderer>().material = Global.i.btnMat;

        m_label.font = Global.i.font;
        m_label.GetComponent<Renderer>().material = Global.i.fontOrgMat;
    }

    public void SetFruitType(int type)
    {
        m_nFruitType = type;
    }
    public void ShowPanel(bool bshow)
    {
        NGUITools.SetActive(this.gameObject, bshow);
    }

    public void SetText(string strText)
    {
        // Tool.EnterLines breaks the message into lines of LINE_LENGTH (15) before it is shown.
        string temText = Tool.EnterLines(strText, LINE_LENGTH);
        m_label.text = temText;
    }

    void OnClickOK()
    {
         SoundManager.Instance.PlaySound("click_btn", false);
        // Sends whatever type SetFruitType last stored, so SetFruitType must be called before the
        // panel is shown.
        TreeMgr.i.SendPickFruitRQ(m_nFruitType);
        ShowPanel(false);
    }



    void OnClickCancel()
    {
        SoundManager.Instance.PlaySound("click_btn", false);
        ShowPanel(false);
    }
}
