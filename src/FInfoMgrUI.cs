/*
 * Shows the player's family summary (level, name, leader, money, member count, fix value, wrapped
 * bulletin and declaration, and a photo) from FamilyMgr's self_familyInfo, and opens the
 * FDelcareUI dialog in one of its three modes. The first time that dialog is needed its object is
 * activated and the static type is set; later opens go through FDelcareUI.OpenUI. Declaration and
 * bulletin edits check a post authority bit first, while the name edit does not. FDelcareUI writes
 * submitted text back into this panel's labels through its static instance.
 */
using UnityEngine;
public class FInfoMgrUI : MonoBehaviour {
	
	public Transform tfDelcareUI;
	
	//工会名称
	public TextMesh txtFName;
	//会长名称
	public TextMesh txtFLeadName;
	public TextMesh txtLvl;
	//资金
	public TextMesh txtMoney;
	//维护资金
	public TextMesh txtFix;
	public TextMesh txtGongxian;

	//人数
	public TextMesh txtNum;
	
	//修改宣言
	public TextMesh txtTitleXY;
	//修改公告
	public TextMesh txtTitleGG;
	//公告内容
	public TextMesh txtMsgGG;
	//宣言内容
	public TextMesh txtMsgXY;
	
	public UITexture uiPhoto;
	
	public const int LINENUM = 20;
	
	public TextMesh txtTitle;
	
	
	private static FInfoMgrUI _i;
	public static FInfoMgrUI i{
		get{
			return _i;
		}
	}
	
	public static void OpenUI() {
		// OpenUI depends on Awake having stored the instance.
		i.SetAwake(true);
	}
	
	public void Awake () {
		_i = this;
	}
	
	public void Start () {
		// The text is refreshed before the fonts are assigned; the font setup runs only once, in
		// Start.
		SetAwake(true);
		txtTitleGG.font = Global.i.nFont;
		txtTitleGG.GetComponent<Renderer>().material = Global.i.nFontMat;
		txtTitleGG.text = LocalLang.FAMILY_GONGGAO;
		
		txtTitleXY.font = Global.i.nFont;
		txtTitleXY.GetComponent<Renderer>().material = Global.i.nFontMat;
		txtTitleXY.text = LocalLang.FAMILY_DECLARATION;
		
		txtLvl.font = Global.i.nFont;
		txtLvl.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtFName.font = Global.i.nFont;
		txtFName.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtFLeadName.font = Global.i.nFont;
		txtFLeadName.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtMoney.font = Global.i.nFont;
		txtMoney.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtNum.font = Global.i.nFont;
		txtNum.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtFix.font = Global.i.nFont;
		txtFix.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtMsgGG.font = Global.i.nFont;
		txtMsgGG.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtMsgXY.font = Global.i.nFont;
		txtMsgXY.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtTitle.font = Global.i.nFont;
		txtTitle.GetComponent<Renderer>().material = Global.i.nFontMat;
		txtTitle.text = LocalLang.FAMILY_MGR;
	}
	
	//0 : 取消  1 : 显示
	private void SetAwake(bool state) {
		
		// FreshUI runs when hiding as well as when showing.
		Tool.NGUIActive(state, gameObject);
		FreshUI();
	}
	
	private void FreshUI() {
		// A null family info leaves every label and the photo as they were.
		if(FamilyMgr.i.self_familyInfo != null) {
			txtLvl.text = FamilyMgr.i.self_familyInfo.f_level.ToString();
			txtFName.text = FamilyMgr.i.self_familyInfo.f_name;
			txtFLeadName.text = FamilyMgr.i.self_familyInfo.f_leaderName;
			txtMoney.text = FamilyMgr.i.self_familyInfo.f_money.ToString();
			txtNum.text = FamilyMgr.i.self_familyInfo.f_num.ToString();
			txtFix.text = FamilyMgr.i.self_familyInfo.f_fix.ToString();
			txtMsgGG.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin,LINENUM);
			txtMsgXY.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_declare,LINENUM);
			SetPhoto(FamilyMgr.i.self_familyInfo);
		}
		
	}
	
	public void SetPhoto(FamilyInfo data){
		// The photo is requested through GameUtils.GetWWW with the head URL and image version; the
		// family info is passed along as the callback parameter, and the result arrives later in
		// GetResCallback.
		GameUtils.GetWWW(new ImgData(){HeadUrl = data.headURL,ImgVer = data.imgVer},GetResCallback,data);
	}
	
	public void GetResCallback(WWW www,object param){
		// A null response, error text or missing texture all leave the current photo in place.
		if(www == null || !string.IsNullOrEmpty(www.error) || www.texture == null){
			return;
		}		
		uiPhoto.material.mainTexture = www.texture;
	}
	
	public void OnModifyXY(){
		if((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & (int)EnumFamilyAuthory.CAN_MODIFY_DECLARTION) == 0){
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.FAMILY_NO_AUTHORY,LocalLang.OK);
			return;
		}
		
		// When no FDelcareUI has woken yet, activating tfDelcareUI runs its Awake; type is
		// assigned afterwards and is read by the dialog's Start, which runs later.
		if(FDelcareUI.i == null){
			Tool.NGUIActive(true,tfDelcareUI);
			FDelcareUI.type = FDelcareUI.TYPE_XUANYAN;
		}
		else{
			FDelcareUI.OpenUI(FDelcareUI.TYPE_XUANYAN);
			
		}
	}
	public void OnModifyGG(){
		if((FamilyPostMgr.i.postAuthoryDic[FamilyMgr.i.selfInfo.t_post].authory & (int)EnumFamilyAuthory.CAN_MODIFY_BULLETIN) == 0){
			TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.FAMILY_NO_AUTHORY,LocalLang.OK);
			return;
		}
		
		if(FDelcareUI.i == null){
			Tool.NGUIActive(true,tfDelcareUI);
			FDelcareUI.type = FDelcareUI.TYPE_GG ;
		}
		else{
			FDelcareUI.OpenUI(FDelcareUI.TYPE_GG);
			
		}
	}
	
	/// <summary>
	/// Unlike the two handlers above, the name edit opens with no authority check.
	/// </summary>
	public void OnModifyFName(){
		if(FDelcareUI.i == null){
			Tool.NGUIActive(true,tfDelcareUI);
			FDelcareUI.type = FDelcareUI.TYPE_MODIFY_NAME ;
		}
		else{
			FDelcareUI.OpenUI(FDelcareUI.TYPE_MODIFY_NAME);
			
		}
	}
	
	
	
	/// <summary>
	/// Closing hides this panel and reopens the main page and the family manager panel.
	/// </summary>
	public void Close() {
		SetAwake(false);
		FMainPageUI.OpenUI();
		FamilyMgrUI.OpenUI();
	}
	
	
}
