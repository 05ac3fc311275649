/*
 * Gift-code dialog. OpenUI loads its scene, Awake registers the instance as i and fills the
 * labels, and OK sends the typed code to the server as a "package" request.
 */
using UnityEngine;

public class PackageUI : MonoBehaviour
{
    /// <summary>
    /// Once set, further OK clicks do nothing until this is cleared back to false.
    /// </summary>
    [HideInInspector]
    public bool isSending = false;
    public YxInput input;
    public TextMesh txtBtnOK;
    public TextMesh txtTitle;

    private static PackageUI _i;
    public static PackageUI i { get { return _i; } }
    public static void OpenUI()
    {
        GameUtils.LoadLevel("Package");
    }

    void Awake()
    {
        _i = this;
        this.transform.parent = Global.i.transform;
        txtBtnOK.text = LocalLang.OK;
        
        txtTitle.text = LocalLang.NEW_PACKAGE;
        input.mDefaultText = LocalLang.INPUT_CODE_HERE;
        input.text = LocalLang.INPUT_CODE_HERE;
    }

    public void OnClickClose()
    {
        Tool.Destroy(this);
    }

    public void OnClickOK()
    {
        // An empty code is ignored and does not set isSending.
        string num = input.text;
        if (CommonUtils.IsEmpty(num))
        {
            return;
        }
        if (isSending)
        {
            return;
        }
        isSending = true;
        JSONObject json = GameUtils.GetJSONObject("package", "1", "id", num);
        GameUtils.SendMsg(json);
    }
}
