/*
 * Runs the options panel: music and sound-effect toggles, logout, close, and an about or
 * platform-center button, all drawn as GUITexture/GUIText elements. The static ToggleUI either
 * flips visibility of the live instance or loads the panel's scene, and Awake then registers the
 * instance. Start lays the elements out and ends by setting IsAct to true, which syncs the toggle
 * pictures and hides some buttons per platform. MouseDown swaps in pressed pictures. MouseUp
 * restores them and acts: toggles flip shared Constants flags and persist them with Tool.SetPrefs,
 * and logout opens a confirm dialog.
 */
using UnityEngine;

/**
 * 功能选项
 */
public class OptUI : BaseUI
{
	public Texture2D picBgWhole;	// 整体背景
	public Texture2D picMusicOn;	// 音乐开，关
	public Texture2D picMusicOnPressed;	// 音乐开，关按下状态
	public Texture2D picMusicOff;	
	public Texture2D picMusicOffPressed;
	public Texture2D picSoundEffectOn;	// 音效开，关
	public Texture2D picSoundEffectOnPressed;	// 音效开，关按下状态
	public Texture2D picSoundEffectOff;
	public Texture2D picSoundEffectOffPressed;
	public Texture2D picLogout;	// 注销
	public Texture2D picLogoutDown;	// 注销按下状态
	public Texture2D picClose;	// 关闭
	public Texture2D picCloseDown;	// 关闭按下状态
	
	// 关于我们
	public Texture2D picAbout;	
	public Texture2D picAboutDown;	
	
	// 91中心
	public Texture2D pic91Center;	
	public Texture2D pic91CenterDown;	
	
	// 附近的人
	public Texture2D picNearMeCenter;
	public Texture2D picNearMeCenterDown;	
	
	/// <summary>
	/// Built in Start. guiPlatCenter exists only on the 91 platform, while btnAbout and its label
	/// exist only when not on 91 and not PLG_WEB_DE, so either pair can stay null.
	/// </summary>
	private GUITexture	guiPlatCenter;
	private GUITexture	bgWhole;
	private GUITexture	btnMusic;
	private GUITexture	btnEffect;
	private GUITexture	btnLogout;
	private GUITexture	btnClose;
	private GUITexture	btnAbout;
	
	private GUIText m_btnMusucText; //音乐
	private GUIText m_btnSoundText; //音效 
	private GUIText m_btnLogoutText; //登出
	private GUIText m_btnAboutText; // 关于我们

	//===================================
	// 静态
	//=================================== 
	private static OptUI _i;
	public static OptUI i {
		get {
			return _i;
		}
	}
	/// <summary>
	/// With an instance present, only IsAct is flipped and paramVals are ignored; otherwise the
	/// scene is loaded and the parameters are kept under the scene name.
	/// </summary>
	public static void ToggleUI (string sence, params object[] paramVals) {

		if (i != null) {
			i.IsAct = !i.IsAct;
			return;
		}

		LoadLevel (sence);
		pVals[sence] = paramVals;

	}
	public static void Unact () {
		if (i == null)
			return;

		i.IsAct = false;
	}

	//===================================
	// 实例
	//=================================== 
	private bool isAct;
	/// <summary>
	/// Reads and writes go through this setter, so showing the panel also resyncs the toggle
	/// pictures with Constants.
	/// </summary>
	private bool IsAct {
		get {
			return isAct;
		}
		set {
			isAct = value;
			if (isAct) {
				Tool.ActComp(true, this);

				// Only the off pictures are set here; the on pictures come from the textures Start
				// builds the buttons with.
				if (!Constants.isEffectOn) {
					btnEffect.texture = picSoundEffectOff;
				}
				
				// 音乐按钮
				if (!Constants.isMusicOn) {
					btnMusic.texture = picMusicOff;
				}
				
				// 平台处理
				if (Native.i.myPlat == MyPlat.WEB_QQ || Native.i.myPlat == MyPlat.ANDROID_OPPO ||
					Native.i.myPlat == MyPlat.ANDROID_MINU || SwithPlat.IsLenovo()) {
					
					// On these platforms the about and logout buttons and their labels are hidden;
					// elsewhere only about is re-shown.
					Tool.ActComp(false, btnAbout, btnLogout,
						m_btnAboutText, m_btnLogoutText);
				} else {
					Tool.ActComp(true, btnAbout, m_btnAboutText);
				}
			}
			else {

				Tool.ActComp(false, this);
				gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Sets the singleton that ToggleUI and Unact check, and parents the panel under Global so it
	/// shares that object's lifetime.
	/// </summary>
	public void Awake () {
		transform.parent = Global.i.transform;
		_i = this;	
	}

	public void Start ()
	{
		// 资源
		const string pathClose = "Scene/ShopRes/Shop/Close";
		// ResInfo h is used as width and v as height in the layout below.
		picCloseInfo = ResInfoMgr.i.GetPic(pathClose);

		const string pathBg = "Scene/UiRes/Opt/option_panel";
		picBgWholeInfo = ResInfoMgr.i.GetPic(pathBg);
		
		const string pathBtn = "Lang/sound1";
		picLogoutInfo = ResInfoMgr.i.GetPic(pathBtn);

		
		const string pathAbout = "Scene/UiRes/Opt/about";
		// 或得基准位置
		bgWhole 	= Tool.BldGuiTt (picBgWhole, this, pathBg);
		btnMusic 	= Tool.BldGuiTt (picMusicOn, this, pathBtn);
		btnEffect 	= Tool.BldGuiTt (picSoundEffectOn, this, pathBtn);
		btnLogout 	= Tool.BldGuiTt (picLogout, this, pathBtn);
		btnClose 	= Tool.BldGuiTt (picClose, this, pathClose);

		// 文字资源
		m_btnMusucText = GameUtils.GetGUITextOrgMat (transform, "m_btnMusucText", TextAnchor.MiddleCenter, 0f, 0f, LocalLang.UITxtConst.BTNMUSIC);
		m_btnSoundText = GameUtils.GetGUITextOrgMat (transform, "m_btnSoundText", TextAnchor.MiddleCenter, 0f, 0f, LocalLang.UITxtConst.BTNSOUND);
		m_btnLogoutText = GameUtils.GetGUITextOrgMat (transform, "m_btnLogoutText", TextAnchor.MiddleCenter, 0f, 0f, LocalLang.UITxtConst.BTNLOGOUT);

		// 偏移相关
		float offX = 10f;
		float offY = 20f; 
		// Row pitch is button height plus 10. For v = 60: btnH = 70, and four rows give
		// panelButtonH = 280.
		float btnH = picLogoutInfo.v + offX;
		
		float panelButtonH = btnH * 4;		//按钮个数
		
		// Centres the four-row block vertically. For a game height of 640 and panelButtonH = 280:
		// y = 180 and topY = 460.
		float y = (Constants.CST_GAME_HEIGHT - panelButtonH)/2;
		
		float topY = y + panelButtonH;
		float bgX = (Constants.CST_GAME_WIDTH - picBgWholeInfo.h)/2 + 15f;	// 背景X坐标
		float textX= (Constants.CST_GAME_WIDTH - picLogoutInfo.h)/2;
		 
		float copyRightY = (Constants.CST_GAME_HEIGHT - picBgWholeInfo.v)/2 + 30;
		
		// 设置背景位置
		Tool.GuiEHV (bgWhole, bgX, copyRightY);
		
		ResInfo logOutTextInfo = ResInfoMgr.i.GetPic(pathBtn);
		
		// 设置音乐按钮位置
		float ccy = topY + offX - btnH;
		// Rows step down by btnH from topY + 10 - btnH. With the numbers above: music 400, effect
		// 330, logout 260, about 190. Each label is offset by half the button size, plus 20 in x.
		Tool.GuiEHV(btnMusic, textX, ccy);
		Tool.GuiEHV(m_btnMusucText, textX + logOutTextInfo.h/2 + offY, ccy + logOutTextInfo.v/2);
		
		// 设置音效按钮位置 
		ccy = ccy - btnH;
		Tool.GuiEHV(btnEffect, textX, ccy);
		Tool.GuiEHV(m_btnSoundText, textX + logOutTextInfo.h/2 + offY, ccy + logOutTextInfo.v/2);
			
		// 设置注销按钮位置
		ccy = ccy - btnH;
		Tool.GuiEHV(btnLogout, textX, ccy);
		Tool.GuiEHV(m_btnLogoutText, textX + logOutTextInfo.h/2 + offY, ccy + logOutTextInfo.v/2);

		// 设置"关于我们"按钮位置
		ccy = ccy - btnH;
		
		// The fourth row holds the 91 center on 91 builds, the about button elsewhere, and nothing
		// on PLG_WEB_DE.
		if (SwithPlat.Is91Plat()) {
			guiPlatCenter = Tool.BldGuiTt (pic91Center, this, pathAbout);
		
			Tool.GuiEHV(guiPlatCenter, textX, ccy);
		} else if (Native.i.myPlat != MyPlat.PLG_WEB_DE) {
			btnAbout = Tool.BldGuiTt (picAbout, this, pathAbout);
			Tool.GuiEHV(btnAbout, textX, ccy);
			
			m_btnAboutText = GameUtils.GetGUITextOrgMat (transform, "m_btnAboutText", TextAnchor.MiddleCenter, 0f, 0f, LocalLang.UITxtConst.BTNABOUTUS);
			Tool.GuiEHV(m_btnAboutText, textX + logOutTextInfo.h/2 + offY, ccy + logOutTextInfo.v/2);
		}
		
		// 声音设置面板上
		Tool.GuiEHV (
			btnClose, 
			bgX + picBgWholeInfo.h - picCloseInfo.h - 14f, 
			copyRightY + picBgWholeInfo.v - picCloseInfo.v - 10f
		);
		
		// The close button, placed just above, has its far corner 14 and 10 units inside the
		// background's far corner. The depth list matches whichever fourth-row element was built.
		if (SwithPlat.Is91Plat()) {
			Tool.DepthComp (9000f, bgWhole, btnMusic, m_btnMusucText, btnEffect, 
				m_btnSoundText, btnLogout, m_btnLogoutText, guiPlatCenter, btnClose);
		}else {
		Tool.DepthComp (9000f, bgWhole, btnMusic, m_btnMusucText, btnEffect, 
			m_btnSoundText, btnLogout, m_btnLogoutText, btnAbout,
			m_btnAboutText, btnClose);
		}
		
		// Must come after every element is built, because the IsAct setter writes to btnEffect,
		// btnMusic and the about/logout elements.
		IsAct = true;
	}
	
	// ResInfo
	private ResInfo picCloseInfo;

	// 窗口背景
	private ResInfo picBgWholeInfo;
	
	// 按钮信息
	private ResInfo picLogoutInfo;

	/// <summary>
	/// A label counts as a hit on its button. The pressed picture stays until MouseUp puts back the
	/// normal one.
	/// </summary>
	public override void MouseDown (GUIElement guiE, Vector3 posi)
	{
		if (guiE == btnClose) {
			btnClose.texture = picCloseDown;
		} 
		else if (guiE == btnLogout || guiE == m_btnLogoutText) {
			btnLogout.texture = picLogoutDown;  
		} 
		//联系我们被按下
		else if (guiE == btnAbout || guiE == m_btnAboutText) {
			btnAbout.texture = picAboutDown;   
		} 
		else if (guiE == guiPlatCenter) {
			if (SwithPlat.Is91Plat()) {
				guiPlatCenter.texture = pic91CenterDown;   
			} 
		} else if(guiE == btnMusic || guiE == m_btnMusucText) {
			// The pressed picture follows the current state, so a held button still shows whether
			// it is on or off.
			if (Constants.isMusicOn) {
				btnMusic.texture = picMusicOnPressed;
			} else {
				btnMusic.texture = picMusicOffPressed;
			}
		} else if (guiE == btnEffect || guiE == m_btnSoundText) {
			if (Constants.isEffectOn) {
				btnEffect.texture = picSoundEffectOnPressed;
			} else {
			    btnEffect.texture = picSoundEffectOffPressed;
			}
		}
	}
	
	public override void MouseUp (GUIElement guiE, Vector3 posi)
	{
		if (guiE == btnMusic || guiE == m_btnMusucText) {
			if (Constants.isMusicOn) {
				// Each toggle changes the flag, the picture and the stored preference together;
				// for music, playback also starts or stops. The value is stored as "1" or "0".
				Constants.isMusicOn	= false;
				btnMusic.texture 	= picMusicOff;
				SoundManager.Instance.StopMusic ();		
				Tool.SetPrefs ("music", "0");
			} else {
				Constants.isMusicOn	= true;
				btnMusic.texture 	= picMusicOn;
				SoundManager.Instance.PlayMusic ();
				Tool.SetPrefs ("music", "1");
			}
			
		} else if (guiE == btnEffect || guiE == m_btnSoundText) {
			if (Constants.isEffectOn) {
				Constants.isEffectOn = false;
				btnEffect.texture = picSoundEffectOff;
				Tool.SetPrefs ("soundEffect", "0");
			} else {
				Constants.isEffectOn = true;
				btnEffect.texture = picSoundEffectOn;
				Tool.SetPrefs ("soundEffect", "1");
			}
		} else if(guiE == btnLogout || guiE == m_btnLogoutText) {
			TimelimitActivityMgr.i.ClearAllActivityData();
			btnLogout.texture = picLogout;
			// An empty uId leads to a bind prompt whose confirm runs BindLogout. HuaWei builds
			// only show a hint. Other builds ask for confirmation before Native.i.Logout.
			if(string.IsNullOrEmpty(LoadMgr.i.uId))
			{
				MsgConfirmUI.i.Alert (false, BindLogout,
						null, "10152");	
			}
			else if(SwithPlat.IsHuaWei())
			{
				MsgConfirmUI.i.AlertMsg(LocalLang.CommConst.STR_PROMPT,LocalLang.SWITCH_ACCOUNT_HINT_HUWEI);
			}
			else 
			{
				MsgConfirmUI.i.Alert (true, Native.i.Logout, true, null, null, "10037"); // 弹出“你确定要退出游戏吗？”的对话框
			}
		} else if (guiE == btnClose) {
			btnClose.texture = picClose;
			// Hides the panel. The instance and its singleton stay, so a later ToggleUI shows it
			// again without reloading the scene.
			IsAct = false;
		} 
		//联系我们条目被单击
		else if (guiE == btnAbout || guiE == m_btnAboutText) {
			btnAbout.texture = picAbout; 
			
			Native.i.AboutUs();
		} else if(guiE == guiPlatCenter) {
			if(SwithPlat.Is91Plat()) {
				guiPlatCenter.texture = pic91Center; 
				
				MobileNative.i.Enter91();
			}
		}
	}
	
	/// <summary>
	/// Marks the login screen for binding before logging out, so the flag is set when the logout
	/// flow runs.
	/// </summary>
	private void BindLogout(object param) {
		LoginUi.isBind = true;
		Native.i.Logout(true);
	}
}	
