/*
 * Fills one row of a family message list from an FMsgInfo and handles its two buttons. Awake
 * applies the shared fonts. A caller then sets index and data and calls InitUI, which sets the
 * background, text, time and avatar, and leaves the buttons hidden through Selected(false). The
 * avatar material is cached per user in FMainPageMgr.photoMatDic, so rows for the same user share
 * one material and its texture. Button clicks either show the full message in a dialog or visit
 * the sender's park.
 */
using System;
using UnityEngine;

public class FItemEvent : MonoBehaviour
{
    public const int LINENUM = 30;
    public UITexture photo;
    public TextMesh txt_content;
    public TextMesh txt_time;

    public Transform btn_visit;
    public TextMesh txt_visit;

    public Transform btn_see;
    public TextMesh txt_see;

    public FMsgInfo data;
    public Material mat;
    public UISprite bg;

    /// <summary>
    /// Row position: 0 and 1 pick the two background sprites, and any other value leaves the sprite
    /// as it is.
    /// </summary>
    [HideInInspector]
    public int index;

    public void InitFont()
    {
        txt_content.font = Global.i.nFont;
        txt_content.GetComponent<Renderer>().material = Global.i.nFontMat;

        txt_time.font = Global.i.nFont;
        txt_time.GetComponent<Renderer>().material = Global.i.nFontMat;

        txt_visit.font = Global.i.btnFont;
        txt_visit.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_visit.text = LocalLang.UITxtConst.BTNVISIT;

        txt_see.font = Global.i.btnFont;
        txt_see.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_see.text = LocalLang.UITxtConst.BTNWATCH;
    }

    void Awake()
    {
        InitFont();
    }
    public void InitUI()
    {
        if (index == 0)
        {
            bg.spriteName = "msgwhite";
        }
        else if (index == 1)
        {
            bg.spriteName = "msgdark";
        }
        // An empty row clears both texts and hides the photo and buttons. Selected does nothing
        // for such a row because data stays null.
        if (data == null)
        {
            txt_content.text = string.Empty;
            txt_time.text = string.Empty;

            NGUITools.SetActive(btn_see.gameObject, false);
            NGUITools.SetActive(btn_visit.gameObject, false);
            NGUITools.SetActive(photo.gameObject, false);
            return;
        }

        NGUITools.SetActive(photo.gameObject, true);
        if (data != null && FMainPageMgr.i.photoMatDic.ContainsKey(data.userId))
        {
            photo.material = FMainPageMgr.i.photoMatDic[data.userId];
        }
        else
        {
            // The first row for this user clones the template material and stores it, so a later
            // row for the same user reuses it instead of making another copy.
            photo.material = Instantiate(mat);
            FMainPageMgr.i.photoMatDic[data.userId] = photo.material;
        }

        string text = string.Empty;
        if (data.type == 1)
        {
            //成员发言
            text = text + "【" + data.name + "】";
        }
        // Only the first 12 characters are shown, after the bracketed name for type 1. For a
        // 20-character message, characters 0 to 11 are shown, and the full text is seen only
        // through the see button.
        if (data.content.Length > 12)
        {
            text += data.content.Substring(0, 12);
        }
        else
        {
            text += data.content;
        }
        NGUITools.SetActive(txt_content.gameObject, true);
        txt_content.text = text;

        NGUITools.SetActive(txt_time.gameObject, true);
        // A message from today shows only its clock time, such as 14:05:09, and an older one shows
        // only its date.
        if (CommonUtils.IsSameDay(CommonUtils.DateParse(data.time), DateTime.Now))
        {
            txt_time.text = CommonUtils.DateParse(data.time).ToString("HH:mm:ss");
        }
        else
        {
            txt_time.text = CommonUtils.DateParse(data.time).ToString("yyyy-MM-dd");
        }

        SetPhoto();
        Selected(false);
    }
    void SetPhoto()
    {
        SetCameraPhoto(data);
    }

    /// <summary>
    /// 设置宝贝贴图
    /// </summary>
    /// <param name="data"></param>
    public void SetCameraPhoto(FMsgInfo data)
    {
        UserData item = DataFactory.GetData<UserData>(data.userId);
        // The boy or girl icon is set first, so the row keeps it when GetResCallback returns early
        // on a failed download.
        photo.material.mainTexture = item.IsBoy ? ResRef.i.boyIcon : ResRef.i.girlIcon;
        GameUtils.GetWWW(new ImgData { HeadUrl = data.headURL, ImgVer = data.imgVer }, GetResCallback, data);
    }

    /// <summary>
    /// 获取资源回调
    /// </summary>
    /// <param name="www"></param>
    /// <param name="param"></param>
    public void GetResCallback(WWW www, object param)
    {
        if (www == null || !string.IsNullOrEmpty(www.error) || www.texture == null)
        {
            return;
        }
        photo.material.mainTexture = www.texture;
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="isSelected"></param>
    public void Selected(bool isSelected)
    {
        if (data == null)
        {
            return;
        }
        // Both buttons follow the selection, but the visit button is hidden again for the player's
        // own messages.
        NGUITools.SetActive(btn_see.gameObject, isSelected);
        NGUITools.SetActive(btn_visit.gameObject, isSelected);
        //自己
        if (data.userId == DataFactory.MyUserId)
        {
            NGUITools.SetActive(btn_visit.gameObject, false);
        }
    }

    void ClickButtons(GameObject obj)
    {
        Transform trans = obj.transform;
        string text = string.Empty;
        if (trans == btn_see)
        {
            if (data.type == 1)
            {
                // The dialog title depends on the message type, and any type other than 1 or 2
                // leaves it empty.
                text = LocalLang.LVS_NEW_CONTENT;
            }
            else if (data.type == 2)
            {
                text = LocalLang.NEW_EVENT;
            }
            // LINENUM (30) is the width passed to Tool.BreakLine for the full message text.
            TipDlg.i.AlertMsg(text, Tool.BreakLine(data.content, LINENUM)
                , LocalLang.OK);

        }
        else if (trans == btn_visit)
        {
            ParkMgr.i.VisitUser(data.userId);
            // Calling FamilyUI's OnDestroy after starting the visit clears its instance and
            // destroys the family screen.
            FamilyUI.i.OnDestroy();
        }
    }
}
