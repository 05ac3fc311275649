/*
 * Family-creation panel, registered as a singleton in Awake and shown or hidden through SetAwake,
 * which keeps isAct in step with the object's active state. CreateFamily checks the typed name and
 * the player's level, game money and allRMB against fixed thresholds. It alerts on the first check
 * that fails and sends the create request only when all pass. Close hides the panel and reopens
 * HomePageUI.
 */
using UnityEngine;

public class CreateFamilyUI : MonoBehaviour
{
    public TextMesh txt_createTag;
    public TextMesh txt_inputTag;
    public TextMesh txt_createConditionTag;
    public TextMesh txt_createCondition;
    public YxInput yx_inputName;
    public Transform t_createButton;
    public TextMesh txt_cbutton;

    /// <summary>
    /// Mirrors the active state set by SetAwake and GC; OpenUI reads it to avoid re-activating.
    /// </summary>
    [HideInInspector]
    public bool isAct = false;

    static CreateFamilyUI _i;
    public static CreateFamilyUI i
    {
        get
        {
            return _i;
        }
    }
    /// <summary>
    /// Requires an instance: i stays null until the panel's Awake has run, so calling OpenUI before
    /// then throws.
    /// </summary>
    public static void OpenUI()
    {
        if (i.isAct == false)
        {
            i.SetAwake(true);
        }
    }

    public void SetAwake(bool awake)
    {
        this.isAct = awake;

        NGUITools.SetActive(this.gameObject, isAct);
    }
    
    /// <summary>
    /// Hides the panel and asks Store to clear its resources.
    /// </summary>
    void GC()
    {
        isAct = false;
        NGUITools.SetActive(this.gameObject, isAct);
        Store.i.ClearRes();
    }
    void Awake()
    {
        _i = this;
        // The object is active when Awake runs, so isAct starts true.
        isAct = true;
    }
    // Use this for initialization
    void Start()
    {
        InitFont();
    }

    void InitFont()
    {
        txt_createTag.font = Global.i.nFont;
        txt_createTag.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_createTag.text = LocalLang.FAMILY_CREATE;

        txt_inputTag.font = Global.i.nFont;
        txt_inputTag.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_inputTag.text = LocalLang.FAMILY_INPUT_NAME_TAG;

        txt_createConditionTag.font = Global.i.nFont;
        txt_createConditionTag.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_createConditionTag.text = LocalLang.FAMILY_CREATE_CONDITION_TAG;

        txt_createCondition.font = Global.i.nFont;
        txt_createCondition.GetComponent<Renderer>().material = Global.i.nFontMat;
        // These three numbers match the level, money and allRMB thresholds that CreateFamily
        // checks, so changing one needs both places changed.
        txt_createCondition.text = string.Format(LocalLang.FAMILY_CREATE_CONDITION,
            35,
            5000,
            100);

        txt_cbutton.font = Global.i.btnFont;
        txt_cbutton.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_cbutton.text = LocalLang.OK;

        yx_inputName.label.font = Global.i.nFont;
        yx_inputName.label.GetComponent<Renderer>().material = Global.i.nFontMat;
        yx_inputName.label.text = string.Empty;
    }

    void CreateFamily()
    {
        string fName = yx_inputName.text;
        // Only null or empty fails here; a name made of spaces passes on to the request.
        if (string.IsNullOrEmpty(fName))
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CREATE_NAME_NOT_NULL, LocalLang.OK);
            return;
        }
        // Checks run in order and stop at the first failure, e.g. level 40 with 3000 money shows
        // only the money alert.
        if (DataFactory.MyUserData.level < 35)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.FAMILY_APPLY_LVL, 35), LocalLang.OK);
            return;
        }
        if (DataFactory.MyUserData.gameMoney < 5000)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CREATE_MONEY_LIMIT, LocalLang.OK);
            return;
        }
        if (DataFactory.MyUserData.allRMB < 100)
        {
            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CREATE_BONE_LIMIT, LocalLang.OK);
            return;
        }
        SendMsg();
    }
    void Close()
    {
        SetAwake(false);
        HomePageUI.OpenUI();
    }


    void SendMsg()
    {
        // Both the nickname and the new family name are Base64-encoded before sending.
        GameUtils.SendMsg("familylist", "2"
                       , "user_id", DataFactory.MyUserId
                       , "nick_name", CommonUtils.Base64Encode(DataFactory.MyUserData.NickName)
                       , "name", CommonUtils.Base64Encode(yx_inputName.text)
                       );
    }
    public void ShowTipDlg(string text)
    {
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }
}
