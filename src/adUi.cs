/*
 * Shows an advertisement window. The static setURL stores the image address, download link, image
 * version, platform and whether to alert, all read from a JSON record. OpenUI then loads the AD_UI
 * level only when an ad is due and no instance exists. Awake registers the instance, and Start
 * lays out the textures and texts, hides the window and starts downloading the ad image.
 * GetResCallback reveals the window once the image arrives. Clicks close the window, open the
 * download link and close, or toggle a "do not remind" preference tied to the current inner
 * version.
 */
using System;
using UnityEngine;

public class AdUi : BaseUI
{
		public GUITexture bgBtm;
		public GUITexture bgMid2;
		public GUITexture bgTopTask;
		
		public GUITexture ad;
		
		public GUITexture mark;
		
		public GUITexture box;
		private GUIText remindText;
		
		public GUITexture btnClose;
		private GUIText m_btnCloseText;
		public Texture2D btnCloseTt;
		public Texture2D btnCloseOnTt;
		
		public GUITexture btnURL;
		private GUIText m_btnURLText;
		
		private float initX;
		
		private ResInfo bgBtmInfo = null;
		private ResInfo bgMidInfo = null;
		private ResInfo bgTopInfo = null;
		
		private ResInfo btnCloseInfo = null;
		private ResInfo btnCloseInfo2 = null;
		
		private ResInfo adInfo = null;
		
		
		/// <summary>
		/// True only when setURL read an "isalert" value of exactly "0".
		/// </summary>
		public static bool haveAd = false;
		private static string img_url;
		private static string down_url;
		private static int img_v;
		private static int plat;
		/// <summary>
		/// Checkbox state, false for each new instance. The mark texture is visible only while it
		/// is true.
		/// </summary>
		private bool noRemind = false;
		
		private static AdUi _i;
		
		private ResInfo picBtmInfo;
		
		public AdUi() { }

		// 单件
		public static AdUi i {
				get {
						return AdUi._i;
				}
		}
	
		//是否要开启
		public static void OpenUI(bool mustOpen = false)
		{
				Debug.Log("[OpenUI.OpenUI]");
				Debug.Log("[OpenUI.OpenUI] have ad : " + haveAd +", no remind today : " + noRemindToday());
				// Unless mustOpen is set, opening needs an ad and no stored opt-out for this
				// version. The MyCard and existing-instance checks apply either way.
				if (!mustOpen && (!haveAd || noRemindToday())) return;
				if (SwithPlat.IsMyCard ()) {
						return;
				}
				if (AdUi.i != null) {
						return;
				}
				LoadLevel(AD_UI);
		}
		private bool _isAct;

		public bool IsAct{
				get {
						return _isAct;
				}
				set {
						this._isAct = value;
						Tool.ActComp (_isAct, this);

						// With no download link, the URL button and its text are hidden. The close
						// text is moved to 480, and the button to 480 minus half of
						// btnCloseInfo.h. This relies on Start having loaded btnCloseInfo before
						// the first activation.
						if (_isAct) {
								if (CommonUtils.IsEmpty(down_url)) {
										Tool.ActComp(false, m_btnURLText, btnURL);	
										Tool.GuiEH(m_btnCloseText, 480f);
										Tool.GuiEH(btnClose, 480f - btnCloseInfo.h / 2);	
								}
						}
				}
		}
		public static bool IsOpen
		{
				get
				{
						return AdUi.i != null && AdUi.i.IsAct;
				}
		}

		public void Awake()
		{
				AdUi._i = this;
				this.transform.parent = Global.i.transform;
		}
		/// <summary>
		/// Clears the singleton so a later OpenUI can load the window again.
		/// </summary>
		public void GC()
		{
				Tool.Destroy(this);
				AdUi._i = null;
		}
	
		public void Start()
		{
				string bgPath = "Scene/UiRes/Ad/bg_bottom";
				bgBtmInfo = ResInfoMgr.i.GetPic(bgPath);
				string bgPath2 = "Scene/UiRes/Ad/bg_top";
				bgTopInfo = ResInfoMgr.i.GetPic(bgPath2);
				//关闭
				string bgPath3 = "Lang/Close";
				btnCloseInfo = ResInfoMgr.i.GetPic(bgPath3);		
				
				//关闭
				string bgPath4 = "Scene/ShopRes/Shop/Close";
				btnCloseInfo2 = ResInfoMgr.i.GetPic(bgPath4);
				
				initX = 200f;
				
				//bg之类的
				Tool.InitGuiTt (bgBtm, initX, 0, bgPath);		
				// Vertical layout on a 640 height. For example, with a bottom 100 tall and a top
				// 80 tall, the middle starts at 97 and is stretched to 466, ending at 563. The top
				// starts at 560, so each seam overlaps by 3.
				Tool.InitGuiTt (bgMid2, initX, bgBtmInfo.v - 3, "Scene/UiRes/Ad/bg_mid");
				Tool.InitGuiTt (bgTopTask, initX, 640f - bgTopInfo.v, bgPath2);	
				Tool.GuiTtV (bgMid2, 640f - bgTopInfo.v - bgBtmInfo.v + 6);	
				
				//ad
				Tool.InitGuiTt (ad, initX + 25, 150, "Scene/UiRes/Ad/ad");
				
				// Box and mark share one position, so the mark shows inside the box when ticked.
				Tool.InitGuiTt (box, initX + 205 - 10, btnCloseInfo.v / 2 + 50 + 45, "Scene/UiRes/Ad/box");
				Tool.InitGuiTt (mark, initX + 205 - 10, btnCloseInfo.v / 2 + 50+ 45, "Scene/UiRes/Ad/mark");
				
				remindText = GameUtils.GetGUITextBtnMat (transform, "remindText", TextAnchor.MiddleLeft,initX+205 + 50,50+btnCloseInfo.v / 2 + 50+18, LocalLang.UITxtConst.REMINDME);//不再提示
				
				
				//关闭按钮
				int dis = 130;
				// Buttons sit dis either side of initX + 205 = 405: close at 535 and the URL
				// button at 275. Both use the close-button picture.
				Tool.InitGuiTt (btnClose, initX + 205 + dis, 50, bgPath3);
				Tool.InitGuiTt (btnURL, initX + 205 - dis, 50, bgPath3);
				
				m_btnCloseText = GameUtils.GetGUITextBtnMat (transform, "m_btnCloseText", TextAnchor.MiddleCenter,initX+205 + dis+ btnCloseInfo.h / 2,50+btnCloseInfo.v / 2, LocalLang.UITxtConst.BTNCLOSE);
					
				if (LocalLang.myLang == MyLang.TW) {
						m_btnURLText = GameUtils.GetGUITextBtnMat (transform, "m_btnURLText", TextAnchor.MiddleCenter,initX+205 - dis+ btnCloseInfo.h / 2,50+btnCloseInfo.v / 2, LocalLang.AD_DETAIL);//立即召喚
				} else {
						m_btnURLText = GameUtils.GetGUITextBtnMat (transform, "m_btnURLText", TextAnchor.MiddleCenter,initX+205 - dis+ btnCloseInfo.h / 2,50+btnCloseInfo.v / 2, LocalLang.UITxtConst.BTNDOWNGAME);//立即下载龙女
				}
				
				// The ad and the stretched middle share depth 25000, and every other part uses
				// 25100.
				Tool.DepthComp (25000, ad, bgMid2);
				Tool.DepthComp (25100, bgBtm, bgTopTask, btnClose, m_btnCloseText, btnURL, m_btnURLText, box, mark, remindText);

				// Stays hidden until the ad image has downloaded and GetResCallback activates it.
				IsAct = false;
				SetPhoto ();
		}

		private void InitGUIText (GUIText text, string txtName, Material mat, TextAnchor anchor)
		{
				text.name = txtName;	
				text.anchor = anchor;
				text.font = Global.i.font;
				text.material = mat;
		}
		
		
		public override void MouseDown(GUIElement guiE, Vector3 posi)
		{
				// Pressing a button or its label swaps in the pressed texture.
				if (guiE == btnClose || guiE == m_btnCloseText) {
						btnClose.texture = btnCloseOnTt;
				} else if (guiE == btnURL || guiE == m_btnURLText) {
						btnURL.texture = btnCloseOnTt;
				}
		}
		
		/// <summary>
		/// Releasing restores the normal texture. The URL button opens the link only when one
		/// exists, but closes the window either way.
		/// </summary>
		public override void MouseUp(GUIElement guiE, Vector3 posi)
		{
				if (guiE == btnClose || guiE == m_btnCloseText) {
						btnClose.texture = btnCloseTt;
						close();
				} else if (guiE == btnURL || guiE == m_btnURLText) {
						btnURL.texture = btnCloseTt;
						if (!CommonUtils.IsEmpty (down_url)) {
								Application.OpenURL (down_url);
						}

						close();
						
				} else if (guiE == box || guiE == mark || guiE == remindText) {
						// Ticking stores the current inner version, so noRemindToday stays true
						// until that version changes. Unticking deletes the key.
						noRemind = !noRemind;
						Tool.ActComp (noRemind, mark);
						
						if (noRemind) {
								Tool.SetPrefs ("adNoRemindData", getInnerVer());
						} else {
								if (Tool.HasPrefs ("adNoRemindData")) {
										Tool.DelPrefs ("adNoRemindData");
								}
						}
				}
		}
		
		public static void setURL(JSONObject json)
		{
				// The image address is URL-decoded, and the download link is Base64-decoded from
				// the "dapp" field.
				img_url =CommonUtils.URLDecode(json.GetRecd<string>("img_url"));
				down_url =json.GetRecdBase64Decode("dapp");
				img_v=json.GetRecd<int>("img_v");
				plat = json.GetRecd<int>("ad_plat");
				haveAd=json.GetRecd<string>("isalert")=="0";
				Debug.Log("game ad :  haveAd="+haveAd+"  img_url"+img_url+"   down_url="+down_url+"  img_v="+img_v);
		}
		public void close()
		{		
				GC();
				IsAct=false;
		}
		public static string getInnerVer()
		{
				return Constants.innerVer;
		}

		//加图
		public void SetPhoto()
		{	
				GameUtils.GetWWW(new ImgData(){HeadUrl=img_url,ImgVer=img_v},GetResCallback);
		}
		public void GetResCallback(WWW www, object param)
		{
				// On any download failure the window stays hidden.
				if (www == null || !CommonUtils.IsEmpty(www.error) || www.texture == null) {
						Debug.LogWarning("down ad picture failure!!!!");
						return;
				}

				// Only platform values 0 and 1 show the ad. Other values leave it hidden.
				if (plat != 0 && plat != 1) {
						return;
				}

				ad.texture = www.texture;
				IsAct = true;
				
				Tool.ActComp (noRemind, mark);
				// Showing the ad removes any stored opt-out. The opt-out therefore only survives
				// if the box is ticked during this showing.
				if (Tool.HasPrefs("adNoRemindData")) {
						Tool.DelPrefs("adNoRemindData");
				}
		}
		
		//是否已经不弹了 
		public static bool noRemindToday ()
		{
				// True when the stored opt-out equals the current inner version.
				return getInnerVer () == Tool.GetStrPrefs ("adNoRemindData");
		}
}
