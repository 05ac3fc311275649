/*
 * One authority checkbox row for the post selected in FPostMgrUI; toggling it sets or clears this
 * authority's id in that post's authority mask in FamilyPostMgr.
 */
using UnityEngine;

public class FPRItemEvent : MonoBehaviour  {
	[HideInInspector]
	public bool isChecked;
	
	public TextMesh txt_typeName;	
	public UICheckbox checkBox;
	public Transform t_cannotClick;
	
	public FamilyAuthory data;
	
	private void Start () {
		InitFont();
    }
	
	private void InitFont() {
		txt_typeName.font = Global.i.nFont;
		txt_typeName.GetComponent<Renderer>().material = Global.i.nFontMat;
	}

	public void SetBoxActive(bool isActive){
		NGUITools.SetActive(t_cannotClick.gameObject,isActive);
	}
	
	public void InitUI(){
		txt_typeName.text = data.name;
		// The checkbox and isChecked both follow data.isHave, so redrawing a row discards any
		// unsaved toggle on it.
		if(data.isHave){
			checkBox.isChecked = true;
			isChecked = true;
		}
		else{
			checkBox.isChecked = false;
			isChecked = false;
		}
	}
	
	void OnActivate(bool isCheck){
		isChecked = isCheck;
		AddPostAuthory(isChecked);
	}
	
	void AddPostAuthory(bool isAdd){
		// With a post manager present but no post selected, a toggle only updates isChecked.
		if(FPostMgrUI.i != null && FPostMgrUI.i.selectedObj == null){
			return;
		}
		FPLItemEvent fpItem = FPostMgrUI.i.selectedObj.GetComponent<FPLItemEvent>();
		if(FamilyPostMgr.i.postAuthoryDic.ContainsKey(fpItem.data.postId)){
			if(isAdd){
				// The bit test guards both add and remove, so for a single-bit id, mask 5 with id
				// 2 becomes 7 and a second add leaves 7; removing id 2 from 5 changes nothing.
				if((FamilyPostMgr.i.postAuthoryDic[fpItem.data.postId].authory & this.data.id) == 0){
					FamilyPostMgr.i.postAuthoryDic[fpItem.data.postId].authory += this.data.id;
				}
			}
			else{
				if((FamilyPostMgr.i.postAuthoryDic[fpItem.data.postId].authory & this.data.id) != 0){
					FamilyPostMgr.i.postAuthoryDic[fpItem.data.postId].authory -= this.data.id;
				}
			}
		}
		
	}
}
