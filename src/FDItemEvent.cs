/*
 * Shows one device row's level and donation value from its DeviceInfo, gives it one of two
 * background sprites, and shows or hides its input box for editing. The list owner sets data and
 * index before calling InitUI.
 */
using UnityEngine;

public class FDItemEvent : MonoBehaviour {
	public YxInput yx_input;
	public TextMesh txt_lv;
	public TextMesh txt_juanxian;
	
	private int lv;
	private int juanXian;
	public DeviceInfo data;
	public UISprite bg;
	[HideInInspector]
	public int index;
	
	private void Start () {
		InitFont();				
    }
	
	public void InitFont(){
		yx_input.label.font = Global.i.nFont;
		yx_input.label.gameObject.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txt_lv.font = Global.i.nFont;
		txt_lv.GetComponent<Renderer>().material = Global.i.nFontMat;
		
		txt_juanxian.font = Global.i.nFont;
		txt_juanxian.GetComponent<Renderer>().material = Global.i.nFontMat;
	}
	
	public void InitUI() {
		txt_lv.text = data.lv.ToString();
		txt_juanxian.text = data.juanxian.ToString();
		// index arrives as 0 or 1, which is the row number modulo 2 in FDeviceMgrUI; any other
		// value leaves the sprite unchanged.
		if (index == 0) {
			bg.spriteName = "itembg";
		}
		else if (index == 1) {
			bg.spriteName = "itembg2";
		}
		// Each refresh puts the row back out of edit mode with its input hidden.
		Selected(false);
	}
	
	public void Selected(bool isSelelcted){
		NGUITools.SetActive(yx_input.gameObject,isSelelcted);
	}
}
