/*
 * One post row in the post manager list: it shows a post name and, in edit mode, a right-hand
 * button that switches between a modify icon and a save icon while an input box is open for
 * renaming. Saving writes a non-empty input into FamilyPostMgr's entry for the row's postId, and
 * FPostMgrUI is told when a row starts or stops editing.
 */
using UnityEngine;

public class FPLItemEvent : MonoBehaviour {
	public YxInput yx_input;
	public TextMesh txt_name;
	public Transform btn_right;
	
	public bool state=false;
	public FamilyPostAuthory data;
	
		
	private void Start () {
		InitFont();
    }
	
	private void InitFont() {
		yx_input.label.font = Global.i.nFont;
		yx_input.label.gameObject.GetComponent<Renderer>().material = Global.i.nFontMat;

		txt_name.font = Global.i.nFont;
		txt_name.GetComponent<Renderer>().material = Global.i.nFontMat;
	}
	
	
	public void InitUI(FamilyPostAuthory data){
		this.data = data;
		txt_name.text = data.postName;
	}
	
	//是否被选中，用于编辑
	public void Selected(bool isSelected){
		if(isSelected){
			// Entering edit mode always starts in the not-editing state with the input hidden.
			state = false;
			NGUITools.SetActive(btn_right.gameObject,true);
			Transform bg =  btn_right.Find("bg");
			UISprite uiSprite = bg.gameObject.GetComponent<UISprite>();
			uiSprite.spriteName = "modify";	
			NGUITools.SetActive(yx_input.gameObject,false);
		}
		else{
			NGUITools.SetActive(btn_right.gameObject,false);
			NGUITools.SetActive(yx_input.gameObject,false);
		}
	}
	
	private void ClickRight() {
		Debug.LogWarning("clickRight ......");
		// state true means the input was open, so this click is a save: an empty input is refilled
		// with the post's current name, otherwise the new name goes into FamilyPostMgr's entry.
		if(state){
			if(string.IsNullOrEmpty(yx_input.text)){
				yx_input.text = data.postName;
			}
			else{
				FamilyPostMgr.i.postAuthoryDic[data.postId].postName = yx_input.text;
			}
		}
		state = !state;
		
		Transform bg =  btn_right.Find("bg");
		UISprite uiSprite = bg.gameObject.GetComponent<UISprite>();
		
		if(state){
			NGUITools.SetActive(yx_input.gameObject,true);
			uiSprite.spriteName = "sava";	
			// FPostMgrUI is passed false while this row is editing and true again after the save.
			FPostMgrUI.i.FreshRightClick(false);
		}
		else{
			NGUITools.SetActive(yx_input.gameObject,false);
			uiSprite.spriteName = "modify";	
			FPostMgrUI.i.FreshRightClick(true);
		}
		
	}
	
	
	/// <summary>
	/// A row counts as editing whenever its input object is active.
	/// </summary>
	public bool isEdit(){
		return yx_input.gameObject.active;
	}
}
