/*
 * One dialog edits the family declaration, bulletin or name, picked by the static type field set
 * before it opens. FreshUI fills the title, the current text and the matching input from
 * FamilyMgr's self_familyInfo. ClickBtn reads the input, sends it Base64-encoded as a familylist
 * message, updates the matching FInfoMgrUI label at once and hides the dialog. Awake stores the
 * instance in a static field, so OpenUI and i work only after this object has woken once.
 */
using UnityEngine;

public class FDelcareUI : MonoBehaviour {
	public Transform btn_ok;
	public TextMesh txt_btn;
	public TextMesh txt_content;
	public TextMesh txt_title;
	public YxInput yx_input;
	public const int TYPE_XUANYAN = 0;
	public const int TYPE_GG = 1;
	public const int TYPE_MODIFY_NAME = 2;
	[HideInInspector]
	public static string newContent = string.Empty;
	/// <summary>
	/// Mode set by OpenUI or directly by FInfoMgrUI: 0 declaration, 1 bulletin, 2 name, matching
	/// the TYPE_ constants. FreshUI and ClickBtn both switch on it, and any other value shows
	/// nothing new and sends nothing.
	/// </summary>
	public static int type;
	
	public YxInput yxInputName;
	public TextMesh txtMNameTitle;
	public TextMesh txtMNameDes;
	
	/// <summary>
	/// Characters per line when wrapping the current text inside this dialog; the info panel wraps
	/// the same text at 20.
	/// </summary>
	public const int LINENUM = 30;
	
	private bool state = false;
	
	private static FDelcareUI _i;
	public static FDelcareUI i{
		get{
			return _i;
		}
	}
	
	public static void OpenUI(int type){
		FDelcareUI.type = type;
		// type is stored even when the dialog is already active, but FreshUI only runs on the
		// hidden-to-shown path, so an already open dialog keeps its old contents.
		if(!i.isAct){
			i.SetAwake(true);
		}
	}
	
	[HideInInspector]
	public bool isAct{
		get{
			return this.gameObject.active;
		}
	}
	
	private void Awake () {
		_i = this;
    }
	
	private void Start () {
		// When FInfoMgrUI activates this object for the first time it assigns type after
		// activation; Start runs later than that, so this FreshUI sees the new type.
		FreshUI();
		InitFont();
    }
	
	void InitFont(){
		txt_title.font = Global.i.btnFont;
		txt_title.GetComponent<Renderer>().material = Global.i.btnMat;
		
		txt_btn.font = Global.i.btnFont;
		txt_btn.GetComponent<Renderer>().material = Global.i.btnMat;
		
		txt_content.font = Global.i.nFont;
		txt_content.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txtMNameDes.font = Global.i.nFont;
		txtMNameDes.GetComponent<Renderer>().material = Global.i.nFontMat;
		txtMNameDes.text = LocalLang.FAMILY_NAME_MODIFY_DES;
		
		txtMNameTitle.font = Global.i.nFont;
		txtMNameTitle.GetComponent<Renderer>().material = Global.i.nFontMat;
		txtMNameTitle.text = LocalLang.FAMILY_INPUT_NAME_TAG;
	}
	
	public void SetAwake(bool isShow) {
		NGUITools.SetActive(this.gameObject,isShow);
		if(isShow){
			FreshUI();
		}
	}
	public void FreshUI() {	
		state = false;
		txt_btn.text = LocalLang.PUBLISH;
		switch(type){
			case 0:
				Tool.NGUIActive(true,yx_input.gameObject);
				Tool.NGUIActive(false,yxInputName.gameObject,txtMNameDes.gameObject,txtMNameTitle.gameObject);
				txt_title.text = LocalLang.FAMILY_DECLARATION;
				if(string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.f_declare)){
					txt_content.text = LocalLang.FAMILY_NO_DECLARTION;
					yx_input.labelText = string.Empty;
				}
				else{
					// The stored text is wrapped at 30 characters for display, while the
					// input receives the stored text without inserted line breaks.
					txt_content.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_declare,LINENUM);
					// The default hint is cleared only when stored text exists, so an empty entry
					// keeps whatever hint the input already had.
					yx_input.mDefaultText = string.Empty;
					yx_input.labelText = FamilyMgr.i.self_familyInfo.f_declare;
				}
				break;
			case 1:
				Tool.NGUIActive(true,yx_input.gameObject);
				Tool.NGUIActive(false,yxInputName.gameObject,txtMNameDes.gameObject,txtMNameTitle.gameObject);
				txt_title.text = LocalLang.FAMILY_GONGGAO;
				if(string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.f_bulletin)){
					txt_content.text = LocalLang.FAMILY_NO_BULLETIN;
					yx_input.labelText = string.Empty;
				}
				else{
					txt_content.text = Tool.BreakLine(FamilyMgr.i.self_familyInfo.f_bulletin,LINENUM);
					yx_input.mDefaultText = string.Empty;
					yx_input.labelText = FamilyMgr.i.self_familyInfo.f_bulletin;
				}
				break;
				case 2:
				Tool.NGUIActive(false,yx_input.gameObject);
				Tool.NGUIActive(true,yxInputName.gameObject,txtMNameDes.gameObject,txtMNameTitle.gameObject);
				txt_title.text = LocalLang.FAMILY_NAME;
				if(string.IsNullOrEmpty(FamilyMgr.i.self_familyInfo.f_name)){
					yxInputName.labelText = LocalLang.FAMILY_NO_BULLETIN;
				}
				else{
					yxInputName.mDefaultText = string.Empty;
					yxInputName.labelText = FamilyMgr.i.self_familyInfo.f_name;
				}
				break;
		}
	}
	
	private void SetBtnText(){
		if(!state){
			txt_btn.text = LocalLang.OK;
		}
		else if(state){
			txt_btn.text = LocalLang.PUBLISH;
		}	
	}
	
	private void ClickBtn(){
		switch(type){
			case 0:
				newContent = yx_input.text;
				// Message 6 carries the family id and the Base64-encoded declaration, 7 the
				// bulletin, 16 the name. The info panel label is updated right away, wrapped at 20
				// characters, without waiting for a reply.
				GameUtils.SendMsg("familylist", "6", new object[]{"id",FamilyMgr.i.self_familyInfo.f_id,"declaration",CommonUtils.Base64Encode(newContent)});
				FInfoMgrUI.i.txtMsgXY.text = Tool.BreakLine(newContent,20);
				break;
			case 1:
				newContent = yx_input.text;
				GameUtils.SendMsg("familylist", "7", new object[]{"id",FamilyMgr.i.self_familyInfo.f_id,"bulletin",CommonUtils.Base64Encode(newContent)});
				FInfoMgrUI.i.txtMsgGG.text = Tool.BreakLine(newContent,20);
				break;
			case 2:
				newContent = yxInputName.text;
				GameUtils.SendMsg("familylist", "16", new object[]{"id",FamilyMgr.i.self_familyInfo.f_id,"name",CommonUtils.Base64Encode(newContent)});
				FInfoMgrUI.i.txtFName.text = newContent;
				break;
		}
		// The dialog hides after every type; SetAwake(false) skips FreshUI.
		SetAwake(false);
	}
	private void Close() {
		SetAwake(false);
	}
	
	public static void ShowTiShi(string text){
		TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,text,LocalLang.OK);
	}
	
	
}
