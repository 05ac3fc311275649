/*
 * Manages the family device list with two tabs, storage (0) and shop (1), each drawn from
 * FDeviceMgrMsg's list under that key. SwitchUI leaves edit mode and rebuilds the rows under
 * t_listView, reusing existing child rows and instantiating the prefab for extra ones. ClickOk,
 * gated by a post authority bit, toggles rows into edit mode and on confirm copies each row's
 * input into its DeviceInfo, then packs the tab's five donation values into a pipe-separated
 * string, stores it on the family info and sends it to the server. The paging methods scroll by
 * simulating drags on the draggable camera.
 */
using UnityEngine;
using System.Collections.Generic;

public class FDeviceMgrUI : MonoBehaviour {
	//0:家族仓库 1:家族商店
	private int tab;
	
	public Transform t_tabStorage;
	public TextMesh txt_tabStroage;
	
	public Transform t_tabShop;
	public TextMesh txt_tabShop;
	
	public Transform t_modifyOk;
	public TextMesh txt_modifyOk;
	
	public Transform t_listView;
	public Transform t_listViewRoot;
	public UIDraggableCamera moveCamera;
	public GameObject prefab;
	
	public TextMesh txt_ins;
	public TextMesh txt_title;
	
	[HideInInspector]
	public bool isAct = false; 
	
	private int state = -1;//-1:非修改状态，1:修改状态
	
	
	private static FDeviceMgrUI _i;
	public static FDeviceMgrUI i{
		get{
			return _i;
		}
	}
	
	public static void OpenUI() {
		if(!i.isAct){
			i.SetAwake(true);
		}
	}
	
	private void Awake () {
		_i = this;
		// Awake marks the panel active so Start shows the list root with it; SetAwake keeps the
		// two in step afterwards.
		isAct = true;
    }
	
	private void Start () {
		NGUITools.SetActive(t_listViewRoot.gameObject,isAct);
		InitFont();
		FreshUI();
    }
	
	private void InitFont(){
		txt_tabShop.font = Global.i.btnFont;
		txt_tabShop.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_tabShop.text = LocalLang.FAMILY_SHOP;
		
		txt_tabStroage.font = Global.i.btnFont;
		txt_tabStroage.GetComponent<Renderer>().material = Global.i.btnMat;
		txt_tabStroage.text = LocalLang.FAMILY_STORAGE;

		txt_modifyOk.font = Global.i.btnFont;
		txt_modifyOk.GetComponent<Renderer>().material = Global.i.btnMat;

		txt_ins.font = Global.i.nFont;
		txt_ins.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_ins.text = LocalLang.FAMILY_DEVICE_INS;
		
		txt_title.font = Global.i.nFont;
		txt_title.GetComponent<Renderer>().material = Global.i.nFontMat;
		txt_title.text = LocalLang.FAMILY_DEVMRG;
		
	}
	
	public void SetAwake(bool isShow) {
		isAct = isShow;
		NGUITools.SetActive(this.gameObject,isAct);
		NGUITools.SetActive(t_listViewRoot.gameObject,isAct);
		if(isAct){
			FreshUI();
		}
	}
	public void FreshUI() {	
		// Every open lands on the storage tab.
		tab = 0;
		SwitchUI();
	}
	
	private void SwitchUI() {
		//设备恢复成未修改状态
		state = -1;
		txt_modifyOk.text = LocalLang.MODIFY;
		switch(tab){
			case 0:				
				InitStorageUI();
				break;
			case 1:				
				InitShopUI();
				break;
		}
		
	}
	
	private void InitShopUI(){
		t_tabShop.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
		t_tabStorage.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
		// Key 1 holds the shop rows and key 0 the storage rows.
		InitPanelList(FDeviceMgrMsg.i.fdeviceMsgDic[1],t_listView);
	}
	
	private void InitStorageUI(){
		t_tabShop.GetComponentInChildren<UISlicedSprite>().spriteName = "unselect";
		t_tabStorage.GetComponentInChildren<UISlicedSprite>().spriteName = "select";
		InitPanelList(FDeviceMgrMsg.i.fdeviceMsgDic[0],t_listView);
	}
	
	private void Close(){
		SetAwake(false);
		FMainPageUI.OpenUI();
	}
	
	/// <summary>
	/// A click from any other object leaves tab unchanged but still rebuilds the current tab and
	/// drops edit mode.
	/// </summary>
	private void ClickTabBtn(GameObject obj){
		Transform trans = obj.transform;
		if(trans == t_tabShop){
			tab = 1;
		}
		else if(trans == t_tabStorage){
			tab = 0;
		}
		SwitchUI();
	}
	
	
	/// <summary>
	/// Each paging method fakes a press, drag and release on the camera: 50 units for one row, 150
	/// for a page, positive y for Next and negative for Last.
	/// </summary>
	public void NextOne(){
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0,50));
		moveCamera.Press(false);
	}
	public void LastOne(){
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0,-50));
		moveCamera.Press(false);
	}
	public void NextPage(){
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0,150));
		moveCamera.Press(false);
	}
	public void LastPage(){
		moveCamera.Press(true);
		moveCamera.Drag(new Vector2(0,-150));
		moveCamera.Press(false);
	}
	
	private void ClickOk(){
		// Bit 128 of the post's authority mask gates this button; without it neither entering edit
		// mode nor confirming happens.
		if((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & 128) == 0){
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.FAMILY_NO_AUTHORY,LocalLang.OK);
			return;
		}
		switch(state){
			case -1://非修改状态，进入修改模式
				state = 1;
				ShowModifyStateUI(true);
				txt_modifyOk.text = LocalLang.OK;
				break;
			case 1://确定状态
				state = -1;
				ShowModifyStateUI(false);
				txt_modifyOk.text = LocalLang.MODIFY;
				//将可修改的数据存起来
				for(int i=0;i<t_listView.GetChildCount();i++){
					Transform t_item = t_listView.GetChild(i);
					FDItemEvent fdEvent = t_item.GetComponent<FDItemEvent>();
					fdEvent.data.juanxian = CommonUtils.ParseInt(fdEvent.yx_input.text);
				}
				if(tab == 0){
					//仓库
					int[] jx_s=new int[5];
					// Each device fills slot lv-1, so levels must be 1 to 5 or the array index
					// throws; a missing level stays 0 and a repeated level keeps the last value.
					foreach(DeviceInfo dInfo in FDeviceMgrMsg.i.fdeviceMsgDic[0]){
						jx_s[dInfo.lv-1]=dInfo.juanxian;
					}
					// Values are joined with '|' and no leading separator; levels 1 to 5 holding
					// 10, 0, 30, 0, 50 give "10|0|30|0|50".
					string valueStr=string.Empty;
					for(int i=0;i<jx_s.Length;i++){
						if(i==0){
							valueStr+= jx_s[i];
						}
						else{
							valueStr = valueStr + "|" + jx_s[i];
						}
					}
					FamilyMgr.i.self_familyInfo.device_store = valueStr;
					// The local family info is updated before message 13 sends the storage values;
					// the shop tab sends message 14 with shop_vals.
					GameUtils.SendMsg("familylist", "13", new object[]{"id",FamilyMgr.i.self_familyInfo.f_id,"store_vals",valueStr});
				}
				else if(tab == 1){
					//商店
					int[] jx_s=new int[5];
					foreach(DeviceInfo dInfo in FDeviceMgrMsg.i.fdeviceMsgDic[1]){
						jx_s[dInfo.lv-1]=dInfo.juanxian;
					}
					string valueStr=string.Empty;
					for(int i=0;i<jx_s.Length;i++){
						if(i==0){
							valueStr+= jx_s[i];
						}
						else{
							valueStr = valueStr + "|" + jx_s[i];
						}
					}
					FamilyMgr.i.self_familyInfo.device_shop = valueStr;
					GameUtils.SendMsg("familylist", "14", new object[]{"id",FamilyMgr.i.self_familyInfo.f_id,"shop_vals",valueStr});
				}
				break;
		}
	}
	
	//更改输入状态切换
	public void ShowModifyStateUI(bool isShow){
		// Only active rows change mode, so rows hidden by InitPanelList stay as they are.
		for(int i=0,max=t_listView.GetChildCount();i<max;i++){
			Transform t_child = t_listView.GetChild(i);
			if(t_child.gameObject.active){
				FDItemEvent fdItem = t_child.GetComponent<FDItemEvent>();
				fdItem.Selected(isShow);
			
			}

		}
	}
	
	//仓库和商店公能
	//隐藏多余的
	private void InitPanelList(List<DeviceInfo> s,Transform listviewParent){
		// An empty or null list hides every existing row and moves it to zero, leaving the grid
		// and camera untouched.
		if(s == null || s.Count == 0){
			for (int i = 0; i < listviewParent.GetChildCount(); i++) {
				NGUITools.SetActive(listviewParent.GetChild(i).gameObject,false);
				listviewParent.GetChild(i).localPosition = Vector3.zero;
			}
			return;
		}
		
		// All existing rows are shown and moved to zero before layout; rows beyond the data count
		// are hidden again further down.
		int num = listviewParent.GetChildCount();
		//初始化位置到初始值
		for(int i=0;i<num;i++){
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject,true);
			listviewParent.GetChild(i).localPosition = Vector3.zero;
		}
		
		int count = s.Count;
		for(int i=0;i<count;i++){
			Transform t = null;
			if(i>=num){
				t = null;
				// Rows past the existing child count are created from the prefab.
				AddPanelListItem(null,s[i],i,listviewParent);
			}
			else{
				t = listviewParent.GetChild(i);
				AddPanelListItem(t.gameObject,s[i],i,listviewParent);
			}
		}
		for(int i=count;i<num;i++){
			NGUITools.SetActive(listviewParent.GetChild(i).gameObject,false);
		}
		// Reposition lays out the active rows; the SpringPosition, when present, is disabled, and
		// the camera is moved back to its local origin.
		listviewParent.GetComponent<UIGrid>().Reposition();
		SpringPosition spi = listviewParent.GetComponent<SpringPosition>();
		if(spi != null){
			spi.enabled = false;
		}
		moveCamera.transform.localPosition = Vector3.zero;
	}
	
	private void AddPanelListItem (GameObject item,DeviceInfo data,int index,Transform t) {
		if(item == null){
			// A new row takes the parent's layer and is parented with unit scale, zero position
			// and zero rotation.
			item = Object.Instantiate(prefab) as GameObject;
			item.layer = t.gameObject.layer;
			item.transform.parent = t;
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;
			item.transform.localEulerAngles = Vector3.zero;
		}
		item.transform.localScale = Vector3.one;
		// Every row drags the shared moveCamera, so dragging on a row scrolls the list.
		item.GetComponent<UIDragCamera>().draggableCamera = moveCamera;
		FDItemEvent fsEvent = item.GetComponent<FDItemEvent>();
		fsEvent.data = data;
		// Rows alternate 0 and 1, e.g. rows 0 to 3 get 0, 1, 0, 1, choosing between the two
		// background sprites.
		fsEvent.index = index % 2;
		fsEvent.InitUI();
	}
	
	
	
}
