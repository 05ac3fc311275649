/*
 * Runs the market screen as a singleton component: it labels the tabs and buttons, shows the
 * player's money, and builds a scrolling list of rows from data handed to it. OpenUI loads the
 * scene and can store a wanted tab in a static field. Start reads that field once Awake has
 * registered the instance, then asks MarketMgr to open the tab. ShowTab, SetPage, FreshList,
 * InstMoreItem and SetSelected are the public ways to refresh the view, while button clicks send
 * page, tab and listing requests to MarketMgr or MarketAuctionUI. GC destroys the screen and
 * clears MarketMgr together.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class MarketUI : MonoBehaviour {
	public GameObject m_btnClose;
	public GameObject m_btnLeft;
	public GameObject m_btnRight;
	public GameObject m_btnAdd;
	public GameObject m_btnAddObj;
	public GameObject m_btnAddPet;
	public GameObject m_gAddBg;
	public GameObject m_gAddWindow;
	public GameObject m_gLockBone;
	public GameObject m_gLockTip;
	
	/// <summary>
	/// There are exactly four tab buttons; ShowTab and OnBtnClick loop over indexes 0 to 3.
	/// </summary>
	public GameObject[] m_tabs=new GameObject[4];
	
	public TextMesh m_txtUserGold;
	public TextMesh m_txtUserBone;
	public TextMesh m_txtUserBoneLock;
	public TextMesh m_txtPage;
	
	public GameObject m_listItemPrefab;
	public GameObject m_getMoreItemPrefab;
	public Transform m_listViewChild;
	public UIDraggableCamera m_draggableCamera;
	
	/// <summary>
	/// Character width passed to Tool.BreakLine when InitUI wraps the lock tip text.
	/// </summary>
	private const int TIP_WIDTH=22;
	private bool m_bShowAddBtns=false;
	private static MarketUI _i;
	
	private MarketListItemAttr m_lastSel;
	
	/// <summary>
	/// Local position the draggable camera is put back to whenever the list is cleared or
	/// repositioned, so each new list starts from the same scroll position.
	/// </summary>
	private Vector3 vCamPos0=new Vector3(0f,-131f,0f);
	
	public static MarketUI i{
		get{
			return _i;
		}
	}
	
	public static void OpenUI(){
		Debug.Log("[MarketUI.OpenUI]");
        GC();
		
		
		Native.i.LoadLv("MarketUI");
		
	}

    /// <summary>
    /// -1 means no tab was asked for. OpenUI(int) sets it, Start reads it when the screen starts,
    /// and GC resets it.
    /// </summary>
    private static int m_nTabToOpen = -1; 
    public static void OpenUI(int tab)
    {
        Debug.Log("[MarketUI.OpenUI] tab : " + tab);
        GC();


        Native.i.LoadLv("MarketUI");

        m_nTabToOpen = tab;
    }

	/// <summary>
	/// Destroys the open screen and clears MarketMgr. When no screen is open it does nothing, and
	/// any stored tab request is kept.
	/// </summary>
	public static void GC(){
		 if (i != null)
		 {
             m_nTabToOpen = -1;
			GameObject.Destroy(i.gameObject);			
			MarketMgr.GC();
		 }
	}
    /// <summary>
    /// Lets other code refresh the money labels, and returns quietly when the screen is not open.
    /// </summary>
    public static void iUpdMoney()
    {
        if (i == null)
        {
            return;
        }
        i.UpdMoney();
    }

    private void UpdMoney()
    {
        m_txtUserGold.text = DataFactory.MyUserData.sGameMoney;
        m_txtUserBone.text = DataFactory.MyUserData.sRMBMoney;
        m_txtUserBoneLock.text = DataFactory.MyUserData.bindRMB.ToString();
    }
	
	/// <summary>
	/// The singleton is registered first so the static helpers work from here on. Under Global the
	/// screen becomes its child. Without Global the screen sets up the map and loads the item, item
	/// description and shop XML itself.
	/// </summary>
	void Awake(){		
		_i=this;
		if(Global.i!=null){			
			transform.parent=Global.i.transform;
		}else{
			Global.InitMap();
			ItemMgr.i.coreXml=Store.i.GetRes<string>("xml/item");
	        ItemMgr.i.desXml = Store.i.GetRes<string>("xml/lang/item_des");
			ShopMgr.i.xml = Store.i.GetRes<string>("xml/shop");
		}
		
	}
	
	void Start(){
		InitUI();


        // A stored value is cast straight to MarketType, while the tab buttons use index plus one.
        // With nothing stored, the Item tab opens.
        if (m_nTabToOpen != -1)
        {
            MarketMgr.i.OpenTab((MarketType)m_nTabToOpen);
            
        }
        else
        {
            MarketMgr.i.OpenTab(MarketType.Item);
        }

	}
	
	private void InitUI(){
		Tool.GetBtnText(m_tabs[0]).text = LocalLang.Market.ITEM;
		Tool.GetBtnText(m_tabs[1]).text = LocalLang.Market.PET;
        Tool.GetBtnText(m_tabs[2]).text = LocalLang.Market.MYADD;
		Tool.GetBtnText(m_tabs[3]).text = LocalLang.Market.MYREMOVE;
		Tool.GetBtnText(m_btnAdd).text = LocalLang.Market.ADD;
		Tool.GetBtnText(m_btnAddObj).text = LocalLang.Market.ITEM;
		Tool.GetBtnText(m_btnAddPet).text = LocalLang.Market.PET;
		Tool.GetBtnText(m_gLockTip).text=Tool.BreakLine(LocalLang.Market.LOCKTIP,TIP_WIDTH);
        i.UpdMoney();
		
		SetPage(0,0);
		ShowAddBtns(false);
		SetShowLockTip(false);
	}
	
	public void SetPage(int curr,int max){
		m_txtPage.text=curr.ToString() + "/" + max.ToString();
	}
	
	public void ShowAddBtns(bool bShow){
		m_bShowAddBtns = bShow;
		Tool.NGUIActive(bShow,m_gAddWindow);
        if (bShow)
        {
			Tool.GetBtnText(m_btnAdd).text = LocalLang.Market.CANCLEADD;
        }
        else
        {
			Tool.GetBtnText(m_btnAdd).text = LocalLang.Market.WILLADD;
        }
	}
	
	/// <summary>
	/// All four tabs are reset to the plain sprite at depth 1. The chosen one then gets the
	/// highlighted sprite at depth 3 so it draws over its neighbours. index must be 0 to 3.
	/// </summary>
	public void ShowTab(int index){		
		for (int i = 0; i < 4; i++)
        {
				UISprite bg = Tool.GetBtnSprite(m_tabs[i]);
				bg.spriteName="label";
				bg.MakePixelPerfect();
				bg.depth = 1;
        }
		UISprite bg1 = Tool.GetBtnSprite(m_tabs[index]);
		bg1.spriteName="labelOn";
		bg1.MakePixelPerfect();
		bg1.depth = 3;
	}
	
	public static void iClearList(){
		if(i!=null){
			Debug.Log("...........Clear");
			Tool.DestroyAllChild(i.m_listViewChild);
			i.ResetDragCamera();
		}
	}
	public void Reposition(){
		if(m_listViewChild != null){
			UIGrid grid = m_listViewChild.GetComponent<UIGrid>();
			if(grid != null){
				grid.repositionNow = true;
			}
		}
		
		ResetDragCamera();
	}
	
	/// <summary>
	/// Old rows are removed and the camera goes back to its start even when the new list is null or
	/// empty. Rows are sorted in place by MarketMgr.SortByUUID, so the caller's list order changes
	/// too. Each row gets its position index, and the grid is repositioned once all rows exist.
	/// </summary>
	public void FreshList(List<MarketListItemData> list, int type){
		Debug.Log("...........FreshList");
		Tool.DestroyAllChild(m_listViewChild);
		Reposition();
		ResetDragCamera();
		if(list==null || list.Count==0){
			return;
		}
        list.Sort(MarketMgr.SortByUUID);

        int i = 0;
        foreach (MarketListItemData data in list){
			InstItem(data,i,type);
			i++;
		}
		Reposition();
	}
	
	private void ResetDragCamera(){
		if(m_draggableCamera != null){
			m_draggableCamera.transform.localPosition=vCamPos0;
		}
	}
	
	private void InstItem(MarketListItemData listItem, int count, int type){
		GameObject inst=null;
		
		// Setting parent keeps the world transform, so scale, rotation and position are reset to
		// the list's local frame right after.
		inst=GameObject.Instantiate(m_listItemPrefab) as GameObject;
		inst.transform.parent=m_listViewChild;
		
		inst.transform.localScale=Vector3.one;
		inst.transform.localEulerAngles=Vector3.zero;
		inst.transform.localPosition=Vector3.zero;

        StringBuilder builder = new StringBuilder();
        builder.Append("_item_");
        builder.Append(count);
        // Names each row by its index; for example, the fourth row becomes _item_3.
        inst.transform.name = builder.ToString(); 
		
		MarketListItemAttr m = inst.GetComponent<MarketListItemAttr>();
        m.SetData(listItem, type, count);
		m.draggableCamera=m_draggableCamera;
		
		Debug.Log("------------------");
	}
	
	/// <summary>
	/// Appends one extra row carrying the list type and a uuid. Unlike FreshList, it does not
	/// reposition the grid afterwards.
	/// </summary>
	public void InstMoreItem(int type, int uuid){
		GameObject inst=null;
		
		inst=GameObject.Instantiate(m_getMoreItemPrefab) as GameObject;
		inst.transform.parent=m_listViewChild;
		
		inst.transform.localScale=Vector3.one;
		inst.transform.localEulerAngles=Vector3.zero;
		inst.transform.localPosition=Vector3.zero;		
		
		inst.transform.name = "item_GetMore";
		
		GetMoreItemAttr m = inst.GetComponent<GetMoreItemAttr>();
		m.SetData(type,uuid);
		m.draggableCamera=m_draggableCamera;
		
		Debug.Log("==================");
	}
	
	/// <summary>
	/// Keeps at most one row highlighted: the previous row is cleared before the new one is marked.
	/// Passing null only clears the selection.
	/// </summary>
	public void SetSelected(MarketListItemAttr attr){	
		if(m_lastSel != null){
			m_lastSel.Selected(false);
		}
		if(attr != null){
			attr.Selected(true);			
		}
		m_lastSel=attr;
	}
	
	/// <summary>
	/// Tab buttons map to MarketType(index + 1), so tab 0 opens value 1. The add button toggles the
	/// add window, and clicking its background closes it.
	/// </summary>
	void OnBtnClick(GameObject obj){
		if(obj==m_btnClose){
			GC();
		}else if(obj==m_btnLeft){
            MarketMgr.i.ShowPrePage();
        }
        else if (obj == m_btnRight)
        {
			MarketMgr.i.ShowNextPage();
		}else if(obj==m_btnAdd){
			ShowAddBtns(!m_bShowAddBtns);
		}else if(obj==m_btnAddObj){
			MarketAuctionUI.OpenUI(MarketObjType.Item);
		}else if(obj==m_btnAddPet){
			MarketAuctionUI.OpenUI(MarketObjType.Pet);
		}else if(obj==m_gAddBg){
			ShowAddBtns(false);
		}else{
			for (int i = 0; i < 4; i++){
				if(m_tabs[i]==obj) {
					MarketMgr.i.OpenTab((MarketType)(i+1));
				}
			}
		}
	}
	/// <summary>
	/// Hovering over the locked bone label shows its tip; OnMouseOut hides it again.
	/// </summary>
	void OnMouseOver(GameObject obj){
		if(obj==m_gLockBone){
			SetShowLockTip(true);
		}
	}
	
	void OnMouseOut(GameObject obj){
		if(obj==m_gLockBone){
			SetShowLockTip(false);
		}
	}
	
	private void SetShowLockTip(bool bShow){
		Tool.NGUIActive(bShow,m_gLockTip);
	}
}
