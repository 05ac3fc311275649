/*
 * Shows the official members from FamilyMembersMgr.i.currentListDic[105] in pages of OnePageSize,
 * reusing the row objects under t_itemParent. Awake stores the singleton, and OpenUI activates the
 * panel through SetAwake, which refreshes it. FreshUI works out the page count and returns to page
 * 1. The page buttons move currentPage and call SetPageData, which fills each row or blanks it.
 * ClickItem keeps one selected row so that only that row shows its visit button, and Close hides
 * the panel and opens FMainPageUI.
 */
using UnityEngine;

public class FMemberLookUI : MonoBehaviour 
{
    /// <summary>
    /// A full page fills one row per child of t_itemParent, so the row count is expected to match
    /// this constant.
    /// </summary>
    public const int OnePageSize = 4;

    public Transform t_lastPage;
    public Transform t_nextPage;
    public TextMesh txt_showPages;
    public TextMesh txt_title;
    public Transform t_itemParent;



    /// <summary>
    /// One-based page number; it is 0 when there are no members.
    /// </summary>
    private int currentPage;
    private int pageSize;
    [HideInInspector]
    public GameObject selected;

    static FMemberLookUI _i;

    /// <summary>
    /// Null until Awake has run.
    /// </summary>
    public static FMemberLookUI i { get { return _i; } }

    public static void OpenUI()
    {
        // An already open panel is left as it is, without a refresh.
        if (!i.isAct)
        {
            i.SetAwake(true);
        }

    }

    [HideInInspector]
    public bool isAct
    {
        get
        {
            return gameObject.active;
        }
    }

    void Awake()
    {
        _i = this;
    }

    void Start()
    {
        InitFont();
        FreshUI();
    }

    void InitFont()
    {
        txt_showPages.font = Global.i.nFont;
        txt_showPages.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_title.font = Global.i.nFont;
        txt_title.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_title.text = LocalLang.FAMILY_MEMLOOK;
    }

    public void SetAwake(bool isShow)
    {
        NGUITools.SetActive(gameObject, isShow); 
        if (isShow)
                    FreshUI();
    }

    public void FreshUI()
    {
        currentPage = 1;
        // This is ceiling division: 9 members give 9 % 4 = 1, so 9 / 4 + 1 = 3 pages, and 8
        // members give exactly 2.
        int yu = FamilyMembersMgr.i.officialSize % OnePageSize;
        pageSize = yu == 0 ? FamilyMembersMgr.i.officialSize / OnePageSize : (FamilyMembersMgr.i.officialSize / OnePageSize) + 1;
        if (pageSize == 0)
        {
            // With no members the label reads "0/0".
            currentPage = 0;                        
        }
        txt_showPages.text = currentPage + "/" + pageSize; 
        SetPageData();
    }

    void ShowNextPage()
    {
        if (currentPage >= pageSize)
        {
            return;
        }
        currentPage++;
        txt_showPages.text = currentPage + "/" + pageSize;
        // Rows are refilled with other members, so the old selection no longer applies.
        selected = null;
        SetPageData();
    }

    void ShowLastPage()
    {

        if (currentPage <= 1)
        {
            return;
        }
        currentPage--;
        txt_showPages.text = currentPage + "/" + pageSize;
        // Reactivates every row before refilling the page.
        for (int i = 0; i < t_itemParent.childCount; i++)
        {
            NGUITools.SetActive(t_itemParent.GetChild(i).gameObject, true);
        }
        selected = null;
        SetPageData();
    }

    void SetPageData()
    {
        // Empty list: every row is cleared and keeps its parity background, and no row is
        // reactivated here.
        if (pageSize == 0)
        {
            for (int i = 0; i < t_itemParent.childCount; i++)
            {
                Transform item = t_itemParent.GetChild(i);
                FMItemEvent mc = item.GetComponent<FMItemEvent>();
                mc.data = null;
                mc.index = i % 2;
                mc.InitUI();
            }

            return;
        }
        for (int i = 0; i < t_itemParent.childCount; i++)
        {
            NGUITools.SetActive(t_itemParent.GetChild(i).gameObject, true);
        }
        // First member index of the page, for example page 3 starts at (3 - 1) * 4 = 8.
        int itemBeginIndex = (currentPage - 1) * OnePageSize;
        if (pageSize != currentPage)
        {
            for (int i = 0; i < t_itemParent.childCount; i++)
            {
                Transform item = t_itemParent.GetChild(i);
                FMItemEvent mc = item.GetComponent<FMItemEvent>();
                mc.data = FamilyMembersMgr.i.currentListDic[105][itemBeginIndex + i];
                mc.index = i % 2;
                mc.InitUI();
            }
        }
        else
        {
            // Members left for the last page: 9 members on page 3 give 9 - 8 = 1 filled row, and
            // the loop below blanks rows 1 to 3.
            int size = FamilyMembersMgr.i.officialSize - itemBeginIndex;
            for (int i = 0; i < size; i++)
            {
                Transform item = t_itemParent.GetChild(i);
                FMItemEvent mc = item.GetComponent<FMItemEvent>();
                mc.data = FamilyMembersMgr.i.currentListDic[105][itemBeginIndex + i];
                mc.index = i % 2;
                mc.InitUI();
            }

            for (int i = size; i < t_itemParent.childCount; i++)
            {
                Transform item = t_itemParent.GetChild(i);
                FMItemEvent mc = item.GetComponent<FMItemEvent>();
                mc.data = null;
                mc.index = i % 2;
                mc.InitUI();
            }
        }
    }

    void Close()
    {
        SetAwake(false);
        // Closing returns to the family main page.
        FMainPageUI.OpenUI();

    }

    void ClickItem(GameObject obj)
    {
        // Clicking the row that is already selected changes nothing.
        if (obj == selected)
        {
            return;
        }
        FMItemEvent _mc = null;
        _mc = obj.GetComponent<FMItemEvent>();
        if (_mc.data == null)
        {
            // Empty rows can't be selected, and the previous selection is kept.
            return;
        }
        // The new row's button is shown before the old row's is hidden.
        _mc.Selected(true);
        if (selected != null)
        {
            _mc = selected.GetComponent<FMItemEvent>();
            _mc.Selected(false);
        }
        selected = obj;       
    }


}
