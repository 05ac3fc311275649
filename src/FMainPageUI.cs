/*
 * Runs the family main page: it shows the family's stats and photo, switches between three message
 * tabs, keeps a reusable scrolling list of message items, shows a small family shop panel, and
 * opens the family sub-screens. The current tab is stored in FMainPageMgr.i.type, and that value
 * picks the matching entries in the manager's dataDic, endDic, countDic and time dictionaries.
 * FreshPageUI does nothing when it is called with a type other than the current one. Clicks come
 * in through NGUI messages to Clickbuttons and ClickItem. Most sub-screens are opened the first
 * time by activating their root object, while their static instance is still null, and through
 * their own OpenUI after that.
 */
using UnityEngine;

public class FMainPageUI : MonoBehaviour {
	/// <summary>
	/// Line width passed to Tool.BreakLine whenever the bulletin text is written, in FreshFamilyUI
	/// and in FreshPageUI for tab 3.
	/// </summary>
	public const int LINENUM = 30;
	/// <summary>
	/// Set in Awake, so i and the static OpenUI can only be used after this component has woken.
	/// </summary>
	private static FMainPageUI _i;
	public TextMesh txt_title;
	public Transform tfMainRight;
	public Transform tfShop;
	public Transform tfShopItemsParent;
	public TextMesh txtShopDes;
	public Transform t_FStorageUI;
	public Transform t_FMemberLookUI;
	public Transform t_FMemberMgrUI;
	public Transform tfFInfoMgrUI;
	public Transform t_FJuanXianUI;
	public Transform t_FDeviceMgrUI;
	public Transform t_FamilyMgrUI;
	public Transform t_FamilyTreeUI;
	public Transform t_parent;
	public TextMesh txt_flv;
	public TextMesh txt_fname;
	
	public TextMesh txt_fleaderName;
	public TextMesh txt_fmoney;
	public TextMesh txt_ffix;
	public TextMesh txt_fmembers;
	public TextMesh txt_fpaihang;
	public TextMesh txt_fgongxiang;
	
	public Transform btn_look;
	public Transform btn_fjuanxian;
	public TextMesh txt_bjuanxian; 
	public Transform btn_fsheshimgr;
	
	public TextMesh txt_bsheshimgr;
	public Transform btn_fmembermgr;
	public TextMesh txt_bmembermgr;
	public Transform btn_fchenghao;
	public TextMesh txt_bchenghao;
	public Transform btn_fshop;
	public TextMesh txt_bshop;
	public Transform btn_fstorage;
	public TextMesh txt_bstorage;
	
	public Transform btn_fmgr; 
	public TextMesh txt_bmgr;
	public Transform btn_fexit;
	public TextMesh txt_bexit;
	public Transform btn_more;
	public TextMesh txt_more;
	public Transform btn_lvmsg;
	public TextMesh txt_blvmsg;
	public Transform btn_flvmsgpage;
	public Transform btn_fbroadcastpage;
	public Transform btn_fneweventpage;
	public Transform t_lsitViewRoot;
	public Transform t_listViewParent;
	public UIDraggableCamera moveCamera;
	public TextMesh txt_gonggao;
	public Transform btn_lastOne;
	public Transform btn_nextOne;
	public Transform btn_lastPage;
	public Transform btn_nextPage;
	public Transform t_gonggao;
	
	public UITexture	 photo;
	
	/// <summary>
	/// List item currently highlighted by ClickItem; FreshPageUI clears it because the list items
	/// are reused for new data.
	/// </summary>
	[HideInInspector]
	public GameObject selectedObj;
	public GameObject prefab;
	
	public GameObject goShopItem;
	public Material matShopItem;
	/// <summary>
	/// Six shop slots, created the first time the shop button is pressed and reused after that.
	/// </summary>
	public FShopItem[] shopItemArr;
	public TextMesh txtShopTitle;
	public TextMesh txtRmbMoney;
	public TextMesh txtBindMoney;
	/// <summary>
	/// Becomes true once ParseGetStore has run. BtnStorageUI opens storage directly only after that
	/// point and otherwise sends the store request.
	/// </summary>
	private bool hasRequest;
	public static FMainPageUI i { get { return _i ;}}
	
	[HideInInspector]
	public bool isAct { get { return gameObject != null && gameObject.active; } }
	
	/// <summary>
	/// A hidden page is activated, and SetAwake(true) refreshes it. A page that is already visible
	/// is only refreshed.
	/// </summary>
	public static void OpenUI() {
		if (!i.isAct) {
			i.SetAwake(true);
		}
		else {
			i.FreshUI();
		}
	}
	
	public void SetAwake(bool isAwake) 
	{
		NGUITools.SetActive(gameObject, isAwake);
		// The list root is switched together with the page, so the list is hidden whenever the
		// page is hidden.
		NGUITools.SetActive(t_lsitViewRoot.gameObject, isAwake);
		if(isAwake){
			FreshUI();
		}
	}
	
	void Awake()
	{
		_i = this;
		
	}
	
	/// <summary>
	/// Fonts are set once here. The family tree starts hidden until its button is pressed.
	/// </summary>
	void Start () {
		InitFont();
		GameUtils.SetActiveSelf(false,t_FamilyTreeUI.gameObject);
	
	}
	
	/// <summary>
	/// Family fields are filled only when family info exists. The player's own contribution is
	/// refreshed in every case.
	/// </summary>
	public void FreshFamilyUI(){
		if(FamilyMgr.i.self_familyInfo != null)
		{
			txt_flv.text = FamilyMgr.i.self_familyInfo.f_level.ToString ();
			txt_fname.text = FamilyMgr.i.self_familyInfo.f_name;
			txt_fleaderName.text = FamilyMgr.i.self_familyInfo.f_leaderName;
			txt_fmoney.text = FamilyMgr.i.self_familyInfo.f_money.ToString ();
			
			txt_fmembers.text = FamilyMgr.i.self_familyInfo.f_num.ToString() ;
			txt_ffix.text = FamilyMgr.i.self_familyInfo.f_fix.ToString () ;
			txt_fpaihang.text = FamilyMgr.i.self_familyInfo.f_pangming.ToString ();
			
			txt_gonggao.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin, LINENUM);
			
			txt_fmembers.text = FamilyMgr.i.self_familyInfo.f_num.ToString();
			
			SetPhoto(FamilyMgr.i.self_familyInfo);
		}	
		
				
		FreshSelfJuanXian();
	}
	
	/// <summary>
	/// Both the player's own member info and the label must exist before the contribution value is
	/// written.
	/// </summary>
	public void	FreshSelfJuanXian(){
		if(FamilyMgr.i.selfInfo != null && txt_fgongxiang != null)
		txt_fgongxiang.text = FamilyMgr.i.selfInfo.t_juanxian.ToString ();
	}
	
	/// <summary>
	/// Every refresh resets the page to tab 1 and marks its tab button as selected. It then redraws
	/// the list, asks for messages, and hides the shop while updating its currency texts.
	/// </summary>
	public void FreshUI()
	{
		//handle table ui
		btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
		btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select"; 
		btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect"; 
		
		FreshFamilyUI();
		
		// The type must be set before FreshPageUI is called, because FreshPageUI returns early
		// when its argument differs from the stored type.
		FMainPageMgr.i.type = 1;
		FreshPageUI(FMainPageMgr.i.type);
		SendGetMsg();
		
		GameUtils.SetActive(false,tfShop);
		txtShopTitle.text = LocalLang.SHOP;
		txtRmbMoney.text = DataFactory.MyUserData.rmbMoney.ToString();
		txtBindMoney.text = DataFactory.MyUserData.bindRMB.ToString();
		txtShopDes.text = LocalLang.FAMILY_SHOP_DES;
	}
	
	void InitFont()
	{
		txt_flv.font = Global.i.nFont;txt_flv.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_fname.font = Global.i.nFont;txt_fname.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_fleaderName.font = Global.i.nFont;txt_fleaderName.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_fmoney.font = Global.i.nFont;txt_fmoney.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_ffix.font = Global.i.nFont;	txt_ffix.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_fmembers.font = Global.i.nFont; txt_fmembers.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_fpaihang.font = Global.i.nFont; txt_fpaihang.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_fgongxiang.font = Global.i.nFont; txt_fgongxiang.GetComponent<Renderer>().material = Global.i.nFontMat;
	
		txt_bjuanxian.font = Global.i.btnFont; txt_bjuanxian.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bjuanxian.text = LocalLang.FAMILY_JUANXIAN_TAG;
		
		txt_bsheshimgr.font = Global.i.btnFont; txt_bsheshimgr.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bsheshimgr.text = LocalLang.FAMILY_SHESHI_MGR;
		
		txt_bmembermgr.font = Global.i.btnFont; txt_bmembermgr.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bmembermgr.text = LocalLang.FAMILY_MEMBER_MGR;
		
		txt_bchenghao.font = Global.i.btnFont; txt_bchenghao.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bchenghao.text = LocalLang.FAMILY_TREE_INFO_TITLE;
		
		txt_bshop.font = Global.i.btnFont; txt_bshop.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bshop.text = LocalLang.FAMILY_SHOP;
		
		txt_bstorage.font = Global.i.btnFont; txt_bstorage.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bstorage.text = LocalLang.FAMILY_STORAGE;
		
		txt_bmgr.font = Global.i.btnFont; txt_bmgr.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bmgr.text = LocalLang.FAMILY_MGR;
		
		txt_bexit.font = Global.i.btnFont; txt_bexit.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_bexit.text = LocalLang.FAMILY_EXIT;
		
		txt_blvmsg.font = Global.i.btnFont; txt_blvmsg.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_blvmsg.text = LocalLang.CommConst.GIFT_EMAIL_TITLE;
		
		txt_more.font = Global.i.nFont; txt_more.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_more.text = LocalLang.GET_MORE;
		
		txt_gonggao.font = Global.i.nFont; txt_gonggao.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		// mainpage
		txt_title.font = Global.i.btnFont; txt_title.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_title.text = LocalLang.FAMILY_My;

	}
	
	/// <summary>
	/// The clicked transform is matched against each button field in turn, and the first match
	/// runs. The broadcast tab does not call SendGetMsg because it only shows the bulletin from the
	/// family info.
	/// </summary>
	void Clickbuttons(GameObject gameObject) {
		Transform t = gameObject.transform;
		
		
		if(t == btn_fneweventpage)
		{
			btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
			btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";  
				
			FMainPageMgr.i.type = 2;
			FreshPageUI(FMainPageMgr.i.type);
			SendGetMsg();
		}
		else if(t == btn_flvmsgpage)//btn_flvmsg handle main lv ui
		{
			btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect"; 
			btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
			btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect"; 
			
			FMainPageMgr.i.type = 1;
			FreshPageUI(FMainPageMgr.i.type);
			SendGetMsg();
		}
		else if(t == btn_fbroadcastpage)
		{
			btn_fneweventpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_flvmsgpage.FindChild("bg").GetComponent<UISprite>().spriteName = "unselect";
			btn_fbroadcastpage.FindChild("bg").GetComponent<UISprite>().spriteName = "select";
			
			FMainPageMgr.i.type = 3;
			FreshPageUI(FMainPageMgr.i.type);
		}
		else if(t == btn_fjuanxian)
		{
			BtnJuanXian();
		}
		else if(t == btn_look)
		{
			BtnMemberLook();
		}
		else if(t == btn_fmembermgr)
		{
			BtnMemberMgr();
		}
		else if(t == btn_fsheshimgr)
		{
			BtnDeviceMgr();
		}
		else if(t == btn_fmgr)//btn_fmgr handle main mgr ui
		{
			BtnFamilyMgr();
		}
		else if(t == btn_fstorage)
		{
			BtnStorageUI();
		}
		else if(t == btn_fexit)
		{
			ExitFamily();
		}
		else if(t == btn_fchenghao)
		{
			
			// The main content is hidden while the family tree is shown. CloseTreeUI undoes both
			// changes.
			NGUITools.SetActiveSelf(t_parent.gameObject, false); 
			GameUtils.SetActiveSelf(true, t_FamilyTreeUI.gameObject);
			t_FamilyTreeUI.GetComponent<FamilyTreeUI>().InitUI();
		}
		else if(t == btn_fshop)
		{
			// The shop opens only when shop data exists. Otherwise the click is ignored and the
			// page stays as it is.
			if(FamilyMgr.i.self_familyInfo == null || FamilyMgr.i.self_familyInfo.shopData == null) return;
			GameUtils.SetActive(false, tfMainRight,t_lsitViewRoot);
			GameUtils.SetActive(true, tfShop);
			
			// Each slot gets its own copy of the icon material, so setting one slot's icon texture
			// does not change the other slots.
			if(shopItemArr == null || shopItemArr.Length == 0) {
				shopItemArr = new FShopItem[6];
				for(int i=0;i<shopItemArr.Length;i++) {
					GameObject go = GameObject.Instantiate(goShopItem) as GameObject;
					go.transform.parent = tfShopItemsParent;
					go.transform.localScale = Vector3.one;
					
					shopItemArr[i] = go.GetComponent<FShopItem>();
					shopItemArr[i].ttIcon.material = Object.Instantiate(matShopItem) as Material;
				}
			}
			
			int index = 0;
			// Slots are filled in the key order of the dictionary. Keys past the sixth are
			// dropped, and slots past the number of keys keep whatever they showed before.
			foreach(string itemKey in FamilyMgr.i.self_familyInfo.shopData.Keys) {
				if(index >= shopItemArr.Length) break;
				FShopItem item = shopItemArr[index];
				item.SetItemId(itemKey);
				index++;
			}
		}

	}

	public void CloseTreeUI(){
		NGUITools.SetActiveSelf(t_parent.gameObject, true); 
		GameUtils.SetActiveSelf(false, t_FamilyTreeUI.gameObject);
	}

	/// <summary>
	/// Tab 3 hides the navigation buttons, the list and the "more" button, and shows the bulletin.
	/// Tabs 1 and 2 show the list built from dataDic[type], and the "more" button disappears once
	/// endDic[type] is set.
	/// </summary>
	public void FreshPageUI(int type)
	{
		selectedObj = null;
		if(type != FMainPageMgr.i.type) {
			return;
		}
		
		if(type == 3)
		{
			NGUITools.SetActive(btn_lastOne.gameObject, false);
			NGUITools.SetActive(btn_nextOne.gameObject, false);
			NGUITools.SetActive(btn_lastPage.gameObject, false);
			NGUITools.SetActive(btn_nextPage.gameObject, false);
			NGUITools.SetActive(t_lsitViewRoot.gameObject, false);
			NGUITools.SetActive(btn_more.gameObject, false);
			
			NGUITools.SetActive(t_gonggao.gameObject, true);
			if(FamilyMgr.i.self_familyInfo != null)
			{
				txt_gonggao.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin, LINENUM);
			}
			
		}
		else
		{
			NGUITools.SetActive(btn_lastOne.gameObject, true);
			NGUITools.SetActive(btn_nextOne.gameObject, true);
			NGUITools.SetActive(btn_lastPage.gameObject, true);
			NGUITools.SetActive(btn_nextPage.gameObject, true);
			
			NGUITools.SetActive(t_gonggao.gameObject, false);
			NGUITools.SetActive(t_lsitViewRoot.gameObject, true);
			InitPanelList(FMainPageMgr.i.dataDic[type], t_listViewParent);
			if(FMainPageMgr.i.endDic[type])
			NGUITools.SetActive(btn_more.gameObject, false);
			else
			NGUITools.SetActive(btn_more.gameObject, true);
		}
	}
	
	/// <summary>
	/// Existing child objects are reused as list items, and new ones are made from the prefab only
	/// when there are more messages than children. At least three rows are always kept, and any
	/// leftover children are hidden.
	/// </summary>
	private void InitPanelList(System.Collections.Generic.List<FMsgInfo> s, Transform listviewParent) {
		if(s == null || s.Count == 0) {
			// With no messages, the first three existing children become empty rows and the rest
			// are hidden. No children are created here, so a parent with fewer than three children
			// keeps fewer rows.
			for(int m = 0; m<listviewParent.GetChildCount(); m++) {
				if(m < 3)
				SetListViewItem((listviewParent.GetChild(m).gameObject), m, null);
				else
				{
					NGUITools.SetActive(listviewParent.GetChild(m).gameObject, false);
					listviewParent.GetChild(m).localPosition = Vector3.zero;
				}
			}
			// The grid is re-laid out, then any running SpringPosition is disabled so it cannot
			// move the grid afterwards, and the scroll camera goes back to its start.
			listviewParent.GetComponent<UIGrid>().Reposition();
			
			SpringPosition sp = listviewParent.GetComponent<SpringPosition>();
			if(sp != null)
			{
				sp.enabled = false;
			}
			
			moveCamera.transform.localPosition = Vector3.zero;
			return ;
		}
		
		// Every existing child is activated and reset first. The trailing loop hides the ones that
		// were not used.
		int max = listviewParent.GetChildCount();
		for(int m = 0; m<max; m++) {
			NGUITools.SetActive(listviewParent.GetChild(m).gameObject, true);
			listviewParent.GetChild(m).localPosition = Vector3.zero;
		}
		
		int count = s.Count;
		for(int i=0; i<count; i++) {
			Transform t = null;
			if(i>=max) {
				t = null;
				AddPanelListItem(null, s[i], i, listviewParent);
			}
			else {
				t = listviewParent.GetChild(i);
				AddPanelListItem(t.gameObject, s[i], i, listviewParent);
			}
		}
		
		// Example with 5 children and 2 messages: rows 0 and 1 get data, row 2 is set empty, count
		// becomes 3, and rows 3 and 4 are hidden.
		if(count < 3) {//handle 防止 1.2 跳动， 最少3 个panel
			for(int j=count; j<3; j++) {
				count ++ ;
				if(j >= listviewParent.GetChildCount())
				AddPanelListItem(null, null, j, listviewParent);
				else
				SetListViewItem(listviewParent.GetChild(j).gameObject, j, null);
			}
		}
		// With 7 messages and 5 children, two new items were instantiated, count is 7, and this
		// loop does not run.
		for(int j=count; j<max; j++) {
			NGUITools.SetActive(listviewParent.GetChild(j).gameObject, false);
		}
		
		listviewParent.GetComponent<UIGrid>().Reposition();
		
		SpringPosition sp1 = listviewParent.GetComponent<SpringPosition>();
		if(sp1 != null)
		{
			sp1.enabled = false;
		}
		
		moveCamera.transform.localPosition = Vector3.zero;
	}
	
	/// <summary>
	/// A new item is parented under the list with the list's layer and with unit scale, zero
	/// position and zero rotation, so the grid can place it.
	/// </summary>
	private void AddPanelListItem(GameObject item, FMsgInfo data, int i, Transform t) {
		if(item == null) {
			item = Instantiate(prefab) as GameObject;
			item.layer = t.gameObject.layer;
			item.transform.parent = t;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles = Vector3.zero;
		}
		SetListViewItem(item, i, data);
	}
	
	/// <summary>
	/// Dragging the item scrolls moveCamera, and the item's button message goes to this page. The
	/// index alternates 0, 1, 0, 1 with the row position.
	/// </summary>
	private void SetListViewItem(GameObject item, int i, FMsgInfo data) {
		item.transform.localScale = Vector3.one;
		UIDragCamera dragCam = item.GetComponent<UIDragCamera>();
		dragCam.draggableCamera = moveCamera;
		
		UIButtonMessage msg = item.GetComponent<UIButtonMessage>();
		msg.target = gameObject;
		
		FItemEvent eventItem = item.GetComponent<FItemEvent>();
		eventItem.data = data;
		eventItem.index = (i%2);
		eventItem.InitUI();
	}
	
	/// <summary>
	/// Only one item is selected at a time: the previous selection is turned off before the clicked
	/// item is turned on.
	/// </summary>
	void ClickItem(GameObject gameObject) {
		
		FItemEvent itemEvent = null;
		if(selectedObj != null) {
			itemEvent = selectedObj.GetComponent<FItemEvent>();
			itemEvent.Selected(false);
		}
		selectedObj = gameObject;
		itemEvent = selectedObj.GetComponent<FItemEvent>();
		itemEvent.Selected(true);
	}
	
	/// <summary>
	/// Asks for an older page. Example: if countDic was 3, the request goes out with idx 3, the
	/// counter becomes 4, and because 4 &gt; 3 endDic is set, so the next FreshPageUI hides "more".
	/// </summary>
	private void GetMore() {
		GetOldMsg();
		if(FMainPageMgr.i.countDic[FMainPageMgr.i.type] > 3)
		{
			FMainPageMgr.i.endDic[FMainPageMgr.i.type] = true;
		}
	}
	
	/// <summary>
	/// Gives LeaveMsgUI a prepared request that holds the family id, type 1 and the user id, plus
	/// the key name "content", and then opens it.
	/// </summary>
	private void LvMsgToFamily()
	{
		JSONObject json = GameUtils.GetJSONObject("familymsg","2", "id", DataFactory.MyUserData.family_id,"type",1,"user_id",DataFactory.MyUserId);
		LeaveMsgUI.json = json;
		LeaveMsgUI.key = "content";
		LeaveMsgUI.OpenUI();
	}
	
	/// <summary>
	/// The main page is hidden before the contribution screen is shown.
	/// </summary>
	private void BtnJuanXian()
	{
		SetAwake(false);
		if(FJuanXianUI.i == null)
		{
			NGUITools.SetActive(t_FJuanXianUI.gameObject, true);
		}
		else
		{
			FJuanXianUI.OpenUI();
		}
	}
	
	private void BtnMemberLook()
	{
		SetAwake(false);
		// Post data is requested if it was never fetched or if more than one minute has passed.
		// The timestamp is shared with BtnMemberMgr and BtnFamilyMgr, so one request limits all
		// three.
		if(!FamilyPostMgr.i.isGetFromNet ||(System.DateTime.Now.Subtract(FamilyMgrUI.preGuildFreshTime)).TotalMinutes > 1)
		{
			FamilyMgrUI.preGuildFreshTime = System.DateTime.Now;
			
			GameUtils.SendMsg("familypost","1",
				"id",DataFactory.MyUserData.family_id
				);
		}
		
		// The member list is requested only when the list under key 105 is empty.
		if(FamilyMembersMgr.i.fmembersDic[105].Count == 0)
		{
			GameUtils.SendMsg("familypeople","4",
			"id",DataFactory.MyUserData.family_id
			);
		}
		
		if(FMemberLookUI.i == null)
		{
			NGUITools.SetActive(t_FMemberLookUI.gameObject, true);
		}
		else
		{
			FMemberLookUI.OpenUI();
		}
	}
	
	private void BtnMemberMgr()
	{
		if(!FamilyPostMgr.i.isGetFromNet ||(System.DateTime.Now.Subtract(FamilyMgrUI.preGuildFreshTime)).TotalMinutes > 1)
		{
			FamilyMgrUI.preGuildFreshTime = System.DateTime.Now;
			
			GameUtils.SendMsg("familypost","1",
				"id",DataFactory.MyUserData.family_id
				);
		}
		
		// Members are requested when both stored lists 105 and 106 are empty, or when the current
		// list 105 is empty.
		if((FamilyMembersMgr.i.fmembersDic[106].Count == 0 && FamilyMembersMgr.i.fmembersDic[105].Count == 0) || FamilyMembersMgr.i.currentListDic[105].Count == 0)
		{
			GameUtils.SendMsg("familypeople","4",
			"id",DataFactory.MyUserData.family_id
			);
		}
		
		
		SetAwake(false);
		if(FMembermgrUI.i == null)
		{
			NGUITools.SetActive(t_FMemberMgrUI.gameObject, true);
		}
		else
		{
			FMembermgrUI.OpenUI();
		}
	}
	
	private void BtnDeviceMgr()
	{
		SetAwake(false);
		if(FDeviceMgrUI.i == null)
		{
			NGUITools.SetActive(t_FDeviceMgrUI.gameObject, true);
		}
		else
		{
			FDeviceMgrUI.OpenUI();
		}
	}
	
	/// <summary>
	/// Unlike the other handlers, this one does not hide the main page before opening the
	/// management screen.
	/// </summary>
	private void BtnFamilyMgr()
	{
		if(!FamilyPostMgr.i.isGetFromNet ||(System.DateTime.Now.Subtract(FamilyMgrUI.preGuildFreshTime)).TotalMinutes > 1)
		{
			FamilyMgrUI.preGuildFreshTime = System.DateTime.Now;
			
			GameUtils.SendMsg("familypost","1",
				"id",DataFactory.MyUserData.family_id
				);
		}
		if(FamilyMgrUI.i == null)
		{
			NGUITools.SetActive(t_FamilyMgrUI.gameObject, true);
		}
		else
		{
			FamilyMgrUI.OpenUI();
		}
	}
	
	/// <summary>
	/// A null reply is ignored. Each entry under "dd" is added to the user's data before StorageMgr
	/// is initialised and the storage screen is opened.
	/// </summary>
	public void ParseGetStore(JSONObject json)
	{
		if(json == null) return;
		
		System.Collections.Hashtable ht = json.GetRecd<System.Collections.Hashtable>("dd");
		if(ht != null) {
			foreach(System.Collections.Hashtable dog in ht.Values) {
				UserDataAction.AddDogData(DataFactory.MyUserData, dog);
			}
		}

		// From now on, BtnStorageUI opens storage without sending the request again.
		hasRequest = true;
		
		//handle storage mgr
		StorageMgr.i.Init();
		
		if(FStorageUI.i == null)
		{
			NGUITools.SetActive(t_FStorageUI.gameObject, true);
		}
		else
		{
			FStorageUI.OpenUI();
		}
		
		
	}
	
	
	/// <summary>
	/// The first time, only the store request is sent, and ParseGetStore opens the screen. Later
	/// presses open it directly.
	/// </summary>
	private void BtnStorageUI()
	{
		SetAwake(false);
		
		if(FStorageUI.i == null)
		{
			if(hasRequest)
			{
				NGUITools.SetActive(t_FStorageUI.gameObject, true);
			}
			else
			{
				GameUtils.SendMsg("d","20", "store",200,"client_flag","200");
			}
		}
		else
		{
			if(hasRequest)
			{
				FStorageUI.OpenUI();
			}
			else
			{
				GameUtils.SendMsg("d","20", "store",200,"client_flag","200");
			}
		}
		
	}
	
	/// <summary>
	/// With no cached messages for the tab and no end flag, the first older page is fetched.
	/// Otherwise only newer messages are asked for, under GetNewMsg's one-minute limit.
	/// </summary>
	private void SendGetMsg() {
		if(FMainPageMgr.i.dataDic[FMainPageMgr.i.type].Count == 0 && !FMainPageMgr.i.endDic[FMainPageMgr.i.type]) {
			GetOldMsg();
			if(FMainPageMgr.i.countDic[FMainPageMgr.i.type] > 3)
			{
				FMainPageMgr.i.endDic[FMainPageMgr.i.type] = true;
			}
		}
		else {
			GetNewMsg();
		}
	}
	
	/// <summary>
	/// idx is the value of countDic before the post-increment, so each call asks for the next page
	/// and moves the counter forward.
	/// </summary>
	private void GetOldMsg() {
		GameUtils.SendMsg("familymsg","1",
			"id",DataFactory.MyUserData.family_id,
			"type",FMainPageMgr.i.type,
			"g_c",FMainPageMgr.i.oldGmtCreateDic[FMainPageMgr.i.type],
			"idx",FMainPageMgr.i.countDic[FMainPageMgr.i.type]++);
	}
	
	/// <summary>
	/// The first request for each tab is always sent and its time is stored. After that, a call
	/// only 40 seconds later is skipped, and a call a minute or more later goes through
	/// GetNewMsgNow.
	/// </summary>
	public void GetNewMsg() {
		if(!FMainPageMgr.i.lastTimeDic.ContainsKey(FMainPageMgr.i.type)) {
			FMainPageMgr.i.lastTimeDic.Add(FMainPageMgr.i.type, System.DateTime.Now);
			
			GameUtils.SendMsg("familymsg","4", 
				"id",DataFactory.MyUserData.family_id, "type",FMainPageMgr.i.type,
				"g_c",FMainPageMgr.i.gmtCreateDic[FMainPageMgr.i.type]);
		}
		else 
		{
			if((System.DateTime.Now - FMainPageMgr.i.lastTimeDic[FMainPageMgr.i.type]).TotalMinutes >= 1){
				GetNewMsgNow();
			}
		}
	}
	
	/// <summary>
	/// Sends with no time check and resets the tab's one-minute timer.
	/// </summary>
	public void GetNewMsgNow()
	{
		GameUtils.SendMsg("familymsg","4", 
				"id",DataFactory.MyUserData.family_id, "type",FMainPageMgr.i.type,
				"g_c",FMainPageMgr.i.gmtCreateDic[FMainPageMgr.i.type]);
		FMainPageMgr.i.lastTimeDic[FMainPageMgr.i.type] = System.DateTime.Now;
	}
	
	/// <summary>
	/// Nothing happens without the player's own member info. Post 100 and a non-empty storage 200
	/// each show a blocking notice. Otherwise a confirm dialog runs ExitFamilyCallBack.
	/// </summary>
	private void ExitFamily() {
		if(FamilyMgr.i.selfInfo == null) return;
		if(FamilyMgr.i.selfInfo.t_post == 100) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEADER_LEAVE, LocalLang.OK);
			return;
		}
		if(StorageMgr.i.storageDic[200].Count > 0) {
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEAVE_DOGS, LocalLang.OK);
			return;
		}
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_LEAVE, LocalLang.OK, LocalLang.UITxtConst.BTNCANCEL, ExitFamilyCallBack, null, null, null);
	}
	
	/// <summary>
	/// The leave request takes its id from self_familyInfo, so clearing the user's family id and
	/// post right after it does not change what is sent. Then FamilyUI.i.GC() is called.
	/// </summary>
	public void ExitFamilyCallBack(object param) {
		GameUtils.SendMsg("familypeople","3",
		"id",FamilyMgr.i.self_familyInfo.f_id,"t_user_id",DataFactory.MyUserId
		);
		DataFactory.MyUserData.family_id = 0;
		DataFactory.MyUserData.family_post = 0;
		
		
		FamilyUI.i.GC();
	}
	
	/// <summary>
	/// Scrolls the list by simulating a press, a drag and a release on the camera: 50 units per
	/// item, 150 per page, with positive y moving forward.
	/// </summary>
	public void NextOne() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, 50));
		moveCamera.Press(false);
	}
	
	public void LastOne() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, -50));
		moveCamera.Press(false);
	}
	
	public void NextPage() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, 150));
		moveCamera.Press(false);
	}
	
	public void LastPage() {
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0, -150));
		moveCamera.Press(false);
	}
	
	/// <summary>
	/// The authority value of the player's post is a bit mask, and the PHOTO bit must be set.
	/// Otherwise an alert is shown and the native view is not opened.
	/// </summary>
	private void UploadFPhoto() {
		
		if((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory &(int)EnumFamilyAuthory.PHOTO) == 0)
		{
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FAMILY_NO_AUTHORY, LocalLang.OK);
			return;
		}
		
		
		Native.i.ActView("CameFamily",SetLocalImgPath);
	}
	

	/// <summary>
	/// The chosen file is loaded locally so it shows at once, and it is uploaded as a "u"/"26"
	/// request.
	/// </summary>
	public void SetLocalImgPath(object param)
	{
		string path = param as string;
		
		int fId = DataFactory.MyUserData.family_id;
	
		GameUtils.StartGetLocalWWW(path,LoadEndFunc,fId);
		
		JSONObject json = GameUtils.GetJSONObject("u","26");
		GameUtils.UploadImg(path,json);
		
		
		
	}
	
	/// <summary>
	/// param is the family id passed in SetLocalImgPath, and it is used to build the "family_head_"
	/// image key.
	/// </summary>
	void LoadEndFunc(WWW res,object param)
	{
		string fId = System.Convert.ToString(param);
		
		ImgData imgData = HeadImgManager.GetImgData("family_head_"+fId);
		Texture2D t2d = GameUtils.GetImgToData(imgData, res);

		photo.material.mainTexture = t2d;
	}
	
	
	public void SetPhoto(FamilyInfo data){
		
		GameUtils.GetWWW(new ImgData {HeadUrl = data.headURL, ImgVer = data.imgVer}, GetResCallback,data);
	}
	
	/// <summary>
	/// A failed load, or one with no texture, leaves the current photo unchanged.
	/// </summary>
	public void GetResCallback(WWW www, object param) {
		if(www == null || !string.IsNullOrEmpty(www.error) || null == www.texture)
		{
			return;
		}
		
		photo.material.mainTexture =  www.texture;
	}
}
