/*
 * Runs the panel where the player donates bone coins to their family. Awake stores the instance
 * that the static OpenUI and other screens reach through i, so the panel must have woken before
 * OpenUI is called. Start then sets fonts and texts once and refreshes. Showing the panel through
 * SetAwake clears the input and shows the player's running donation total. The OK button checks
 * the amount and asks for confirmation, and only the confirmation callback sends the donation
 * request.
 */
using UnityEngine;

public class FJuanXianUI : MonoBehaviour
{
    private static FJuanXianUI _i;

    /// <summary>
    /// 标题
    /// </summary>
    public TextMesh txt_title;
    /// <summary>
    /// 自己的累计捐钱数
    /// </summary>
    public TextMesh txt_selfJuanXian;
    /// <summary>
    /// 输入提示
    /// </summary>
    public TextMesh txt_inputtishi;
    /// <summary>
    /// 骨头币
    /// </summary>
    public TextMesh txt_boneJuanXian;
    /// <summary>
    /// 输入框
    /// </summary>
    public YxInput yx_input;
    /// <summary>
    /// 确定按钮
    /// </summary>
    public Transform btn_ok;
    public TextMesh txt_ok;
    /// <summary>
    /// 取消按钮
    /// </summary>
    public Transform btn_cancel;
    public TextMesh txt_cancel;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    public Transform btn_close;
    /// <summary>
    /// 提示
    /// </summary>
    public TextMesh txt_tishi;
    public static FJuanXianUI i
    {
        get { return _i; }
    }

    [HideInInspector]
    public bool isAct { get { return gameObject.active; } }

    public static void OpenUI()
    {
        // The panel refreshes only when it was hidden, so an open panel keeps what the player has
        // typed.
        if (!i.isAct)
        {
            i.SetAwake(true);
        }
    }
    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow);
        if (isShow)
        {
            FreshUI();
        }
    }
    void Awake()
    {
        _i = this;
    }
    void Start()
    {
        Init();
        FreshUI();
    }

    public void FreshUI()
    {
        yx_input.text = string.Empty;
        // The total is left unchanged until FamilyMgr has loaded the player's own family info.
        if (FamilyMgr.i.selfInfo != null)
        {
            SetSelfJuanXian(FamilyMgr.i.selfInfo.t_juanxian);
        }
    }
    /// <summary>
    /// 设置自己捐献的骨头币
    /// </summary>
    /// <param name="juanxian"></param>
    void SetSelfJuanXian(int juanxian)
    {
        txt_selfJuanXian.text = LocalLang.FAMILY_SELF_JUANXIAN + juanxian.ToString();
    }
    void Init()
    {
        txt_ok.font = Global.i.btnFont;
        txt_ok.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_ok.text = LocalLang.OK;

        txt_cancel.font = Global.i.btnFont;
        txt_cancel.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_cancel.text = LocalLang.UITxtConst.BTNCANCEL;

        txt_boneJuanXian.font = Global.i.nFont;
        txt_boneJuanXian.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_boneJuanXian.text = LocalLang.FAMILY_BONE_JUANXIAN;

        txt_inputtishi.font = Global.i.nFont;
        txt_inputtishi.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_inputtishi.text = LocalLang.FAMILY_INPUT_BONENUM_TAG;

        txt_selfJuanXian.font = Global.i.nFont;
        txt_selfJuanXian.GetComponent<Renderer>().material = Global.i.nFontMat;

        txt_title.font = Global.i.btnFont;
        txt_title.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_title.text = LocalLang.FAMILY_JUANXIAN_TAG;

        yx_input.label.font = Global.i.nFont;
        yx_input.label.GetComponent<Renderer>().material = Global.i.nFontMat;

        txt_tishi.font = Global.i.nFont;
        txt_tishi.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_tishi.text = LocalLang.FAMILY_JUANXIAN_INS;

    }
    /// <summary>
    /// 点击按钮调用的函数
    /// </summary>
    /// <param name="obj"></param>
    public void Clickbuttons(GameObject obj)
    {
        Transform trans = obj.transform;
        if (trans == btn_ok)
        {
            // Empty input, or an amount that parses to 0, is rejected before the balance check.
            if (string.IsNullOrEmpty(yx_input.text) || CommonUtils.ParseInt(yx_input.text) == 0)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_JUANXIAN_ZERO, LocalLang.OK);
                return;
            }
            // The amount is checked against allRMB, so asking to donate 500 with a balance of 300
            // shows the not-enough message.
            if (CommonUtils.ParseInt(yx_input.text) > DataFactory.MyUserData.allRMB)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.TreeConst.BONE_NOT_ENOUGH, LocalLang.OK);
                return;
            }
            // The donation is sent only when the player confirms this dialog, through
            // JuanXianCallback.
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.FAMILY_JUAN_TISHI, yx_input.text)
                , LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, JuanXianCallback);
        }
        else if (trans == btn_cancel)
        {
            // Cancel and close both hide the panel and return to the family main page.
            SetAwake(false);
            FMainPageUI.OpenUI();
        }
        else if (trans == btn_close)
        {
            SetAwake(false);
            FMainPageUI.OpenUI();
        }
    }
    /// <summary>
    /// 捐献协议
    /// </summary>
    public void JuanXianCallback(object param)
    {
        // The amount is parsed again from the input when the player confirms, and it is sent under
        // command 8 of familylist together with the player's family id.
        GameUtils.SendMsg("familylist", "8", "money", CommonUtils.ParseInt(yx_input.text), "id", DataFactory.MyUserData.family_id);
    }
    /// <summary>
    /// 显示提示框
    /// </summary>
    /// <param name="text"></param>
    public void ShowTipDlg(string text)
    {
        // Shows a prompt dialog with the given text and a single OK button.
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }

}
