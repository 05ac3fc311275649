/*
 * Displays one family-member row and its visit button. Start sets the shared fonts and the button
 * label. InitUI fills the texts from data, or blanks them when data is null, picks a background by
 * index and then hides the visit button through Selected(false). Selected shows that button only
 * for a row holding another user, and Visit passes that user's id to ParkMgr and then calls
 * FamilyUI.i.OnDestroy.
 */
using UnityEngine;

public class FMItemEvent : MonoBehaviour 
{
    [HideInInspector]
    public int index;
    public TextMesh txt_name;
    public TextMesh txt_lv;
    public TextMesh txt_juanxian;
    public TextMesh txt_zhiwei;
    public UISprite bg;

    /// <summary>
    /// Null marks an empty row: texts are blank and the visit button stays hidden.
    /// </summary>
    public FamilyPerson data;

    public Transform t_visit;
    public TextMesh txt_visit;


    void Start()
    {
        InitFont();
    }

    void InitFont()
    {
        // txt_name and txt_visit are used without a null check, while the other three texts are
        // optional and checked.
        txt_name.font = Global.i.nFont;
        txt_name.GetComponent<Renderer>().material = Global.i.nFontMat;
        if (txt_lv != null)
        {
            txt_lv.font = Global.i.nFont;
            txt_lv.GetComponent<Renderer>().material = Global.i.nFontMat;
        }
        if (txt_juanxian != null)
        {
            txt_juanxian.font = Global.i.nFont;
            txt_juanxian.GetComponent<Renderer>().material = Global.i.nFontMat;
        }
        if (txt_zhiwei != null)
        {
            txt_zhiwei.font = Global.i.nFont;
            txt_zhiwei.GetComponent<Renderer>().material = Global.i.nFontMat;
        }
        txt_visit.font = Global.i.btnFont;
        txt_visit.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_visit.text = LocalLang.UITxtConst.BTNVISIT;
    }    

    public void InitUI()
    {
        if (data == null)
        {
            if (txt_lv != null)
            {
                txt_lv.text = string.Empty;
            }
            txt_name.text = string.Empty;

            if (txt_juanxian != null)
            {
                txt_juanxian.text = string.Empty;
            }
            if (txt_zhiwei != null)
            {
                txt_zhiwei.text = string.Empty;
            }            
        }
        else
        {
            txt_name.text = data.t_name;
            if (txt_lv != null)
            {
                txt_lv.text = data.t_lv.ToString();
            }

            if (txt_juanxian != null)
            {
                txt_juanxian.text = data.t_juanxian.ToString();
            }
            if (txt_zhiwei != null)
            {
                // The post name is read from postAuthoryDic by data.t_post, so that key has to be
                // present.
                txt_zhiwei.text = FamilyPostMgr.i.postAuthoryDic[data.t_post].postName;
            }            
        }
        if (index == 0)
        {
            bg.spriteName = "itembg";
        }
        else if (index == 1)
        {
            bg.spriteName = "itembg2";
        }
        // Each refresh starts unselected, so a reused row never keeps a visit button left over
        // from its previous member.
        Selected(false);
    }

    public void Selected(bool isShow)
    {
		// The button stays hidden for an empty row and for the current user's own row, whatever
		// isShow is.
		if (data == null) {
						NGUITools.SetActive (t_visit.gameObject, false);
				} else if (data.t_userid == DataFactory.MyUserId) {
						NGUITools.SetActive (t_visit.gameObject, false);
				} else {
						NGUITools.SetActive (t_visit.gameObject, isShow);
				}

    }

    void Visit()
    {
		// Reads data.t_userid, so this needs a filled row.
		ParkMgr.i.VisitUser (data.t_userid);
		FamilyUI.i.OnDestroy ();
    }

}
