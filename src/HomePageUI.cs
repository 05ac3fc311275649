/*
 * Family list screen. Lists cached in FamilyMgr.i.familiesDic are keyed by search text, with " "
 * for the unfiltered list. FreshUI shows the list under s_index by reusing or creating rows under
 * t_listView, then selects the first row and shows its declaration. Each row's UIButtonMessage
 * targets this object, and ClickButtons handles create or enter, join and search. GetMore pages
 * the unfiltered list, and the Next and Last methods scroll by simulated drags.
 */
using UnityEngine;

public class HomePageUI : MonoBehaviour
{

    public Transform t_CreateFamilyUI;
    public Transform t_listViewRoot;
    public Transform t_listView;
    /// <summary>
    /// Used twice: as the minimum level for joining and as the width passed when wrapping the
    /// declaration.
    /// </summary>
    public const int LINENUM = 20;
    static HomePageUI _i;
    public TextMesh txt_familyTag;
    public YxInput yx_search;
    public Transform t_search;

    public TextMesh txt_declarationTag;
    public TextMesh txt_declaration;

    public TextMesh txt_join;
    public TextMesh txt_create;

    public Transform t_join;
    public Transform t_create;

    public GameObject prefab;

    //拖拽控制
    public UIDraggableCamera moveCamera;

    public Transform t_more ;
    public TextMesh txt_more;

    /// <summary>
    /// The row currently highlighted; the join branch reads its family id.
    /// </summary>
    GameObject selected;

    public static HomePageUI i
    {
        get
        {
            return _i;
        }
    }

    public BgClose bgClose;

    /// <summary>
    /// Does nothing if the screen was never created or is already active.
    /// </summary>
    public static void OpenUI()
    {

        if (i != null && i.isAct == false)
        {
            i.SetAwake(true);
        }
    }

    [HideInInspector]
    public bool isAct
    {
        get
        {
            return this.gameObject.active;
        }
    }

    /// <summary>
    /// The list root is toggled together with the screen, and waking also rebuilds the list.
    /// </summary>
    public void SetAwake(bool isAwake)
    {
        NGUITools.SetActive(this.gameObject, isAwake);
        NGUITools.SetActive(t_listViewRoot.gameObject, isAwake);
        if (isAwake)
            FreshUI();
    }
    void Awake()
    {
        _i = this;
    }
    // Use this for initialization
    void Start()
    {
        InitFont();
        // Matches the list root to this object's own active state at start.
        NGUITools.SetActive(t_listViewRoot.gameObject, isAct);

        FreshUI();
    }

    public void FreshUI()
    {
        FreshUI(0);
    }
    /// <summary>
    /// preCnt only steers the scroll position in InitPanelList, where 0 scrolls to the top.
    /// </summary>
    public void FreshUI(int preCnt)
    {

        // With no cached lists, the more button is hidden and the rows are left as they are.
        if (FamilyMgr.i.familiesDic.Count == 0)
        {
            NGUITools.SetActive(t_more.gameObject, false);
            return;
        }

        // s_index must already be a key of familiesDic here.
        InitPanelList(FamilyMgr.i.familiesDic[FamilyMgr.i.s_index], t_listView, preCnt);
        if (FamilyMgr.i.familiesDic[FamilyMgr.i.s_index].Count > 0)
        {
            // Reused rows are each deselected by InitUI, so marking the first child leaves a
            // single selection.
            Transform t = t_listView.GetChild(0);
            HFamilyItem item = t.GetComponent<HFamilyItem>();

            item.Select(true);

            selected = t.gameObject;

            SetDelcare(selected.GetComponent<HFamilyItem>().data.f_declare);
        }

        // Paging applies only to the unfiltered " " list, and only while familiesEndDic marks it
        // as not finished.
        if (FamilyMgr.i.s_index != " ")
        {
            NGUITools.SetActive(t_more.gameObject, false);
        }
        else
        {
            if (FamilyMgr.i.familiesEndDic[FamilyMgr.i.s_index])
            {
                NGUITools.SetActive(t_more.gameObject, false);
            }
            else
            {
                NGUITools.SetActive(t_more.gameObject, true);
            }
        }

    }

    void InitFont()
    {
        txt_create.font = Global.i.btnFont;
        txt_create.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_create.text = LocalLang.FAMILY_CREATE;

        txt_join.font = Global.i.btnFont;
        txt_join.GetComponent<Renderer>().material = Global.i.btnMat;
        txt_join.text = LocalLang.FAMILY_JOININ;

        // Members see an enter button in place of create, and the join button is hidden.
        if (DataFactory.MyUserData.isInFamily)
        {
            txt_create.text = LocalLang.FAMILY_ENTER;
            NGUITools.SetActive(t_join.gameObject, false);
        }

        txt_familyTag.font = Global.i.nFont;
        txt_familyTag.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_familyTag.text = LocalLang.FAMILY_CLUB;

        txt_declaration.font = Global.i.nFont;
        txt_declaration.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_declaration.text = string.Empty;

        txt_declarationTag.font = Global.i.nFont;
        txt_declarationTag.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_declarationTag.text = LocalLang.FAMILY_DECLARATION;

        yx_search.label.font = Global.i.nFont;
        yx_search.label.GetComponent<Renderer>().material = Global.i.nFontMat;
        yx_search.label.text = string.Empty;

        txt_more.font = Global.i.nFont;
        txt_more.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_more.text = LocalLang.GET_MORE;
    }

    void InFamily()
    {
        // Member and family details are requested only when not cached, and the refresh request is
        // sent only for a positive family_id.
        if (FamilyMgr.i.selfInfo == null)
        {
            //和服务器交互
            GameUtils.SendMsg("familypeople", "1", "id", DataFactory.MyUserData.family_id, "t_user_id", DataFactory.MyUserId);
            
        }
        if (FamilyMgr.i.self_familyInfo == null)
        {
            //和服务器交互
            GameUtils.SendMsg("familylist", "1", "id", DataFactory.MyUserData.family_id);
            
        }

        if (DataFactory.MyUserData.family_id > 0)
        {
            GameUtils.SendMsg("up", "8", "fresh_type", "1", "u", DataFactory.MyUserId);
        }

        FamilyUI.OpenUI();
        // Destroys the transform last passed to BgClose.SetTarget, which FamilyHomePageUI sets to
        // itself.
        bgClose.Close();
    }

    void ClickButtons(GameObject gameObject)
    {
        Transform t = gameObject.transform;
        if (t == t_create)
        {
            if (DataFactory.MyUserData.isInFamily)
            {
                //直接进入
                InFamily();
            }
            else
            {
                i.SetAwake(false);
                // A null instance means the create panel's Awake has not run yet; activating its
                // object runs Awake, which registers it and sets isAct.
                if (CreateFamilyUI.i == null)
                {
                    NGUITools.SetActive(t_CreateFamilyUI.gameObject, true);
                }
                else
                {
                    CreateFamilyUI.OpenUI();
                }
            }
        }
        else if (t == t_join)
        {
            if (selected == null)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_CHOOSE_ONE, LocalLang.OK);
                return;
            }
            // Requires level LINENUM, 20, or more.
            if (DataFactory.MyUserData.level < LINENUM)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, string.Format(LocalLang.FAMILY_APPLY_LVL, LINENUM), LocalLang.OK);
                return;
            }
            // Refused when the player already has a nonzero family_id, unless family_post is 106.
            if (DataFactory.MyUserData.family_post != 106 && DataFactory.MyUserData.family_id != 0)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_APPLY_ALREADY, LocalLang.OK);
                return;
            }

            HFamilyItem item = selected.GetComponent<HFamilyItem>();
            int fid = item.data.f_id;
            GameUtils.SendMsg("familypeople", "2", "id", fid);
        }
        else if (t == t_search)
        {
            // An empty search returns to the unfiltered list, but only if that list is already
            // cached.
            if (string.IsNullOrEmpty(yx_search.text))
            {
                FamilyMgr.i.s_index = " ";
                if (!FamilyMgr.i.familiesDic.ContainsKey(FamilyMgr.i.s_index))
                    return;
                FreshUI();
            }
            else
            {
                string key = yx_search.text;
                if (FamilyMgr.i.familiesDic.ContainsKey(key))
                {
                    FamilyMgr.i.s_index = key;
                    FreshUI();
                }
                else
                {
                    // s_index points at the new key while the search request is pending.
                    FamilyMgr.i.s_index = yx_search.text; 
                    GameUtils.SendMsg("familylist", "12", "name",CommonUtils.Base64Encode( key));
                    FamilyMgr.i.s_index = key;
                }
            }
        }

    }

    public void GetMore()
    {
        // The post-increment sends the current count as idx and then raises it, e.g. a count of 1
        // sends idx 1 and leaves 2; once it reaches 3 the button is hidden. The " " key must
        // already exist.
        GameUtils.SendMsg("familylist", "1"
                            , "idx", FamilyMgr.i.familiesCountDic[" "]++
                            );
        if (FamilyMgr.i.familiesCountDic[" "] >= 3)
        {
            NGUITools.SetActive(t_more.gameObject, false);
        }
    }


    public void NextOne()
    {
        // height =105
        moveCamera.Press(true);
        // Press, drag and release imitate a user drag; positive y moves one way and negative the
        // other, and 150 steps a page.
        moveCamera.Drag(new Vector2(0, 50 ));
        moveCamera.Press(false);
    }

    public void LastOne()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, -50));
        moveCamera.Press(false);
    }

    public void NextPage()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, 150));
        moveCamera.Press(false);
    }

    public void LastPage()
    {
        moveCamera.Press(true);
        moveCamera.Drag(new Vector2(0, -150));
        moveCamera.Press(false);
    }

    public void SetDelcare(string delcare)
    {
        txt_declaration.text = Tool.BreakLine(delcare, LINENUM);
    }

    void ClickItem(GameObject obj)
    {
        // Only one row stays highlighted because the previous one is cleared first.
        if (selected != null)
        {
            selected.GetComponent<HFamilyItem>().Select(false);
        }

        obj.GetComponent<HFamilyItem>().Select(true);

        selected = obj;

        SetDelcare(obj.GetComponent<HFamilyItem>().data.f_declare);
    }
    public void ShowTiShi(string text)
    {
        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, text, LocalLang.OK);
    }

    void InitPanelList(System.Collections.Generic.List<FamilyInfo> s, Transform listviewParent,int preCnt)
    {
        // A null or empty list hides every row and resets its position.
        if (s == null || s.Count == 0)
        {
            for (int i = 0; i < listviewParent.GetChildCount(); i++)
            {
                NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
                listviewParent.GetChild(i).localPosition = Vector3.zero;
            }
            return;
        }

        int childcnt = listviewParent.GetChildCount();

        // All existing rows are reactivated first; rows beyond the new count are hidden again
        // after filling.
        for (int i = 0; i < childcnt; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject, true);
            listviewParent.GetChild(i).localPosition = Vector3.zero;
        }


        int count = s.Count;

        for (int i = 0; i < count; i++)
        {
            Transform item = null;
            // Rows past the existing children are created from prefab.
            if (i >= childcnt)
            {
                item = null;
                AddPanelListItem(null,s[i], listviewParent, i);
            }
            else
            {
                item = listviewParent.GetChild(i);
                AddPanelListItem(item.gameObject, s[i], listviewParent, i);
            }
        }

        for (int i = count; i < childcnt; i++)
        {
            NGUITools.SetActive(listviewParent.GetChild(i).gameObject, false);
        }

        // Grid layout runs only after all rows are filled and the leftover ones hidden.
        listviewParent.GetComponent<UIGrid>().Reposition();

        // Stops any spring motion so it does not pull the camera away from the position set next.
        SpringPosition sp = moveCamera.GetComponent<SpringPosition>();
        if(sp != null)
        sp.enabled = false;

        if (preCnt == 0)
        {
            moveCamera.transform.localPosition = Vector3.zero;
        }
        else
        {
            // The offset is 105 per row, e.g. preCnt 10 gives y = -105 * 6 = -630, while a preCnt
            // below 4 gives a positive y.
            moveCamera.transform.localPosition = -Vector3.up * (105 * (preCnt -4)) ;    
        }
    }
    void AddPanelListItem(GameObject item, FamilyInfo data, Transform t, int i)
    {
        if (item == null)
        {
            item = GameObject.Instantiate(prefab) as GameObject;

            // New rows take the parent's layer and a reset local transform under t.
            NGUITools.SetLayer(item, t.gameObject.layer);

            item.transform.parent = t;

            item.transform.localScale = Vector3.one;
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
        }

        item.transform.localScale  = Vector3.one;

        // Every row, new or reused, gets the drag camera and this object as message target, so
        // drags scroll the list and clicks reach this screen.
        item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;

        item.GetComponent<UIButtonMessage>().target = this.gameObject;

        HFamilyItem hitem = item.GetComponent<HFamilyItem>();

        // data is set before InitUI because InitUI reads it.
        hitem.data = data;

        hitem.InitUI(i);
    }
}
