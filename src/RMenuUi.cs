/*
 * Drives the right-side item menu: a fold box (boxC) that opens into a column of menu buttons
 * whose last entry is the shop. Setting isAct starts the OpenMenu coroutine, which shows or hides
 * buttons one at a time and then opens or closes CatShopUI. Update runs the Move easing counter
 * and the flash poll. Mouse handlers map a button to its index through its object name. Dust and
 * pack Down/Up pairs show drop-target pieces while an item is dragged and report whether the
 * highlighted piece was active on release.
 */
using UnityEngine;
using System.Collections;

/*
 * 道具菜单
 */
public class RMenuUi : MouseUi
{
	/// <summary>
	/// Indices into menus and picMenus, and the values matched by the MouseUp switch.
	/// </summary>
	public const int    FEED        = 0;        // 饲料按钮
    public const int    DRESS       = 1;        // 服装按钮
    public const int    PAINT       = 2;        // 玩具按钮
    public const int    BONE        = 3;        // 骨头按钮，已经存在于DB（luckyPacket）属性中，现更名为 magicWand（魔法棒）
    /// <summary>
    /// Only indices below this get a position from InitGuiTt in Start.
    /// </summary>
    public const int MAX_V      = 4;        // 最大菜单数
	
	public Texture2D[]  picMenus;
	public Texture2D[]  picMenuOns;
	/// <summary>
	/// The last entry is kept as shop and gets neither a name nor the item layer, so only HitTest
	/// reaches it.
	/// </summary>
	private GUITexture[]	menus;		// 菜单集
	
	public GUITexture 	menuBg;		// 菜单背景
	
	public GUITexture	boxBg;		// 打开菜单背景
	
	public Texture2D	picBoxC;
	public Texture2D	picBoxCOn;
	private GUITexture	boxC;		// 折叠菜单
	
	public Texture2D	picBoxCC;
	public Texture2D	picBoxCCC;
	private GUITexture	boxCC;		// 折叠菜单背景
	private GUITexture	boxCCC;		// 折叠菜单背景2
	
	public Texture2D	picBoxOB;
	public Texture2D	picBoxOBOn;
	private GUITexture	boxOB;		// 打开菜单
	
	
	
	public Texture2D	picDustCC;
	public Texture2D	picDustCCC;
	private GUITexture	dustCC;		// 折叠菜单背景
	private GUITexture	dustCCC;		// 折叠菜单背景2
	
	private GUITexture	shop;
	
	//===================================
	// 静态
	//=================================== 
	public static RMenuUi i;
	
	
	// 相应的提示消息（工具中的4个按钮的提示消息）
	private string[]	tips = new string[]{};

	//===================================
	// 实例
	//=================================== 
	private bool	_isAct;				// 是否活动
	// 是否活动
	public bool isAct {
		// Repeating the current value does nothing, so the sound, the coroutine and the move
		// offset run once per real change.
		set	{
			if (_isAct == value) {
				return;
			}
			
			_isAct = value;
			if (value) {
				// 打开菜单
				moveVal 	+= maxV;
				moveTime 	= 0.2f;
				
				isFold 		= false;
				isFlash		= true;
				if(Global.i.IsMyRoom) {
					Tool.ActComp(true, boxOB, menuBg);
				} else {
					Tool.ActComp(true, boxOB, menuBg);
				}
				Tool.ActComp(false, boxC);
				
				TaskManager.OptFunc(11);
			} else {
				
				// Closing also closes the shop before the buttons fold away.
				CatShopUI.Unact();
				
				// 关闭菜单
				moveVal 	-= maxV;
				moveTime 	= 0.1f;
				
				isExt 		= false;
				
				Tool.ActComp(false, menuBg);
				TaskManager.OptFunc(0);
			}
			
			// Each change starts its own coroutine; earlier ones see the new preState and stop
			// early.
			StartCoroutine(OpenMenu(value));
			
			
			SoundManager.Instance.PlaySound ("openui", false);
			
			//怕什么加载不了，加个强硬的设置
			FixUi.i.OnRMenu(value);
			
			isMove 		= true;
		}
		
		get {
			return _isAct;
		}
	}
	
	
	
	/**
	 * 开启菜单
	 */
	private IEnumerator OpenMenu(bool state) {
		// Buttons appear last to first and disappear first to last, 0.05 s apart. preState is a
		// shared field, so a reversal mid-run breaks the loop and sets openShopUI to the new
		// direction. Example: opening then closing within 0.1 s stops the opening run with
		// openShopUI false, which then closes the shop and the box.
		float time = 0.05f;

		preState = state;
		openShopUI = state;
		
		if(state) {
			for (int i = menus.Length - 1; i >= 0; i--) {
				if(!preState) {
					openShopUI = false;
					break;
				}
				
				Tool.ActComp(state, menus[i]);
				
				yield return new WaitForSeconds(time);
			}
		} else {
			for (int i = 0; i < menus.Length; i++) {
				if(preState) {
					openShopUI = true;
					break;
				}
				
				Tool.ActComp(state, menus[i]);
				
				yield return new WaitForSeconds(time);
			}
		}
		
		// 打开商店
		if(openShopUI) {
			CatShopUI.OpenUI(0);
		} else {
			CatShopUI.Unact();
			CloseBox();
		}
		
	}
	
	/// <summary>
	/// Latest requested direction, read by running OpenMenu coroutines to notice a reversal.
	/// </summary>
	private bool preState = true;

	
	// Use this for initialization
	public void Awake () {	
		transform.parent = Global.i.transform;
		
		i = this;
		
		Native.i.LoadLv("House");
		
			// One tip per menu index. Start reads tips[i] for every built menu.
			tips = new string[]{
				LocalLang.RMenuUi.tip_feed,
				LocalLang.RMenuUi.tip_dress,
				LocalLang.RMenuUi.tip_paint,
				LocalLang.RMenuUi.tip_shop
			};			
		
	}
	
	
	public void Start () {
		isFold 			= true;
		
		// 上部分
		ResInfo tmpr 	= ResInfoMgr.i.GetPic("Scene/UiRes/RMenu/BoxBg");
		Tool.InitGuiTt (boxBg, Constants.CST_GAME_WIDTH - tmpr.h, 0f, "Scene/UiRes/RMenu/BoxBg");
		Tool.InitGuiTt (menuBg, Constants.CST_GAME_WIDTH - 70, 78f, "Scene/UiRes/RMenu/MenuBg");
		
		tmpr 			= ResInfoMgr.i.GetPic("Scene/UiRes/RMenu/BoxC");
		float tmpX		= (Constants.CST_GAME_WIDTH - tmpr.h);
		boxC			= Tool.BldGuiTt (picBoxC, tmpX, 0f, this, "Scene/UiRes/RMenu/BoxC");
		boxCC			= Tool.BldGuiTt (picBoxCC, tmpX, 0f, this, "Scene/UiRes/RMenu/BoxCC");
		boxCCC			= Tool.BldGuiTt (picBoxCCC, tmpX, 0f, this, "Scene/UiRes/RMenu/BoxCC");
		boxOB			= Tool.BldGuiTt (picBoxOB, tmpX, 0f, this, "Scene/UiRes/RMenu/BoxOB");
		dustCC			= Tool.BldGuiTt (picDustCC, tmpX-40, 5f, this, "Scene/UiRes/RMenu/DustCC");
		dustCCC			= Tool.BldGuiTt (picDustCCC, tmpX-40, 5f, this, "Scene/UiRes/RMenu/DustCCC");
		
		// 下部分
		int tmpL 		= picMenus.Length;
		menus = new GUITexture[tmpL];

		// Non-shop buttons are named by their index and put on LAYER_ITEM, which is how MouseDown
		// and MouseUp recover the index.
		for (int i = 0; i < tmpL; i++) {
			menus[i] = Tool.BldGuiTt (
				picMenus[i], this, 
				"Scene/UiRes/RMenu/Paint");
			
			
			GUITexture tmpMenu = menus[i];
			MsgRecvr tMsgR 	= tmpMenu.gameObject.AddComponent<MsgRecvr>();
			
			if(i==(tmpL-1)) {
				shop = menus[i];
			} else {
				tmpMenu.name = i.ToString();
				tmpMenu.gameObject.layer = Constants.LAYER_ITEM;
			}
			
			
			tMsgR.tipDir = Dir.L;
			tMsgR.tipTxt = tips[i];
			
			// Rows sit 80 apart from y 340: 340, 260, 180, 100. After the loop, maxV is 80 ×
			// (count − 1) + 123; for four menus that is 363, the amount isAct adds to or removes
			// from moveVal.
			maxV = 80 * i;
			
			int posiY = 340 - maxV;
			
			
			if(i < MAX_V) {
				// 普通菜单设置位置
				Tool.InitGuiTt (tmpMenu, Constants.CST_GAME_WIDTH - 70, posiY, this, "Scene/UiRes/RMenu/Paint");
			}
		}
		
		// 设置起始位置
		maxV += 123;
		
		// 设置为默认不活动（不显示）
		Tool.ActComp (false, menuBg, menus, boxOB, boxCC, boxCCC, dustCC, dustCCC);
		
		// 此处是设置图片的深度
		Tool.DepthComp (10000, boxBg, boxC, menuBg, menus, boxOB, boxCC, boxCCC, dustCC, dustCCC);
		
		Checker.i.UiOk();
		
	}
	
	/// <summary>
	/// Both flags are set by the isAct setter. Move clears isMove, and isFlash when the menu is
	/// closed.
	/// </summary>
	public void Update () {
		if (isMove) {
			Move ();
		}
		
		if (isFlash) {
			PollFlash ();
		}
		
	}
	
	/**
	 * 鼠标按下
	 * @param	guiE	
	 */
	public override void MouseDown (GUIElement guiE, Vector3 posi) {
		// 如果点击其他按钮 需要隐藏winff的太阳

		if(TreeInfoUI.i != null) {
			TreeInfoUI.i.ShowPanel(false);

		}

		if(TreeCtrlUI.i != null) {
			TreeCtrlUI.i.HidePanel();
		}

		
		if (guiE == boxC) {
			boxC.texture = picBoxCOn;
			return;
		} 
		
		if (guiE == boxOB) {
			boxOB.texture = picBoxOBOn;
			return;
		}
		
		// Item buttons carry their index as the object name, set in Start.
		if (guiE.gameObject.layer == Constants.LAYER_ITEM) {
			int dx = CommonUtils.ParseInt(guiE.name);
			this.menus[dx].texture = picMenuOns[dx];
			return;
		}
		
		// 鼠标在商店上面按下
		if(isAct && shop.HitTest(posi)) {
			// The shop is hit-tested only while the menu is open.
			shop.texture = picMenuOns[3];
			
			return;
		}
		
	}


	/**
	 * 鼠标松开
	 * @param	guiE	
	 * @param	posi	
	 */
	public override void MouseUp(GUIElement guiE, Vector3 posi) {
		// No menu action runs until icon resources are loaded; the user gets a notice instead.
		if(!LoadMgr.i.IsLoadResourceComplete(ResourceModule.RM_ICON))
		{
			NoticeUi.iNote(LocalLang.Battle.down_load_resource);
			return;
		}

		if (guiE == boxC) {
			boxC.texture 	= picBoxC;
			
			isAct 			= true;
			return;
		}
		
		if (guiE == boxOB) {
			boxOB.texture 	= picBoxOB;
			
			isAct 			= false;
			return;
		}
		
		if (guiE.gameObject.layer == Constants.LAYER_ITEM) {
			int dx = int.Parse (guiE.name);
		
        	// Outside the player's own room, the PAINT button is refused: its picture is reset and
        	// a notice is shown.
        	if (dx == PAINT) {
                string msg = null;
                if (!Global.i.IsMyRoom)
				{
					msg = LocalLang.RMenuUi.oBan;
				}
				if (msg != null)
				{
					menus[dx].texture = picMenus[dx];
					NoticeUi.iNote(msg);
					return;
				}
		 	}

			switch(dx) {
				
				case FEED:	
					// 砸蛋
					CatShopUI.OpenUI(0);
				 	break;
				case DRESS:	
					// 装饰
					CatShopUI.OpenUI(1);
					
					TaskManager.OptFunc(14);
				 	break;
				case PAINT:	
					// 狗粮
					if(Global.i.loc == Locale.Park)
					{
						CatShopUI.OpenUI(2);
					}
					else
					{
						CatShopUI.OpenUI(2);
					}
				 	break;
				case BONE:	
					CatShopUI.OpenUI(5, 2);
				 	break;
			}
			
			// Remembers the index so UnsetMenu can put back its normal picture.
			nowSltIdx = dx;
			i.UnsetMenu();
			
			return;
		}
		
		if (guiE.gameObject.layer == Constants.LAYER_BG) {
			
			CatShopUI.Unact();
		
			return;
		}

		// Falls through to here when no other case matched; releasing over the shop opens shop tab
		// 5.
		if(shop.HitTest(posi)) {
			shop.texture = picMenus[3];
			
			CatShopUI.OpenUI(5);
		}
		
		
		
	}
	
	private bool	bUnact;	// 是否强行不活动
	private int		nowSltIdx;
	
	
	//===================================
	// 内部实现
	//=================================== 
	public bool isExt;	// 展开状态
	
	
	public bool isFold;
	public bool isMove;
	
	public float moveSpeed;
	
	public float moveTime;
	public float moveVal;
	
	public int 	maxV;
	public int 	starIdx;
	
	public bool isFlash;
	public int flashCnt;
	
	private bool openShopUI = false;

	/**
	 * 移动（代替缓动）
	 */
	private void Move () {
		// Each frame SmoothDamp takes a step from 0 toward moveVal and subtracts it, shrinking
		// moveVal until its size is under 1. That ends the move and settles isExt (open) or
		// isFlash (closed).
		if (Mathf.Abs (moveVal) < 1f) {
			isMove = false;
			
			moveSpeed = 0f;
			
			if (isAct) {
				isExt = true;
			} else {
				isFlash = false;
			}
			
			return;
		}
		
		
		// 平滑值
		float tmpVal = Mathf.SmoothDamp (0f, moveVal, 
			ref moveSpeed, moveTime);
		
		moveVal -= tmpVal;
		
	}
	


	/**
	 * 关闭
	 */
	void CloseBox () {
		// A forced Unact keeps boxC hidden and skips Revert; otherwise the fold button comes back.
		if (!bUnact) {
			Revert ();
		}
		
		Tool.ActComp (false, boxOB);
		Tool.ActComp (!bUnact, boxC);
		
		isFold = true;
	}
	
	/**
	 * 轮训轮询
	 */
	private void PollFlash () {
		// flashCnt counts frames and wraps to 0 every fifth call; nothing else here reacts to the
		// wrap.
		flashCnt++;
		
		if (flashCnt < 5) {
			return;
		}
		
		flashCnt = 0;
	}
	public void SetMenu () {}
	public void UnsetMenu () {
		// Resets only the last selected button.
		int i = nowSltIdx;
		menus[i].texture = picMenus[i];
	}
	
	/**
	 * 垃圾桶被按下 
	 */
	public void DustDown (Vector3 posi) {
		// Closes the menu. While folded, shows the dust piece that matches the pointer: dustCCC
		// when hit, else dustCC.
		isAct = false;
		
		Tool.ActComp(false, boxC, boxCC, boxCCC);
		
		if (isFold) {
			if (dustCCC.HitTest(posi)) {
				Tool.ActComp(true, dustCCC);
				Tool.ActComp(false, dustCC);
			} else {
				Tool.ActComp(true, dustCC);
				Tool.ActComp(false, dustCCC);
			}
		}
	}
	
	/**
	 * 垃圾桶被松开 
	 * @return	垃圾桶是否被点击
	 */
	public bool DustUp (Vector3 posi) {
		// The result is read before the pieces are hidden; reading it after would always see them
		// inactive.
		bool result = Tool.CompAct(dustCCC);
		
		Tool.ActComp(true, boxC);
		Tool.ActComp(false, dustCC, dustCCC);
		
		return result;
	}
	
	/**
	 * 包裹被按下
	 */
	public void PackDown (Vector3 posi) {
		// Ignored during the two guided tasks so the guide flow is not interrupted.
		if (TaskManager.IsOnGuide && (TaskManager.IsCurrentTask("10005") ||
		    TaskManager.IsCurrentTask("10004")) ) {
    		return;	
		}
		
		isAct = false;
		
		Tool.ActComp(false, boxC);
		
		if (isFold) {
			Tool.ActComp(boxCCC.HitTest(posi), boxCCC);
			Tool.ActComp(true, boxCC);
		}
	}
	
	/**
	 * 包裹被松开
	 */
	public bool PackUp (Vector3 posi) {
		// Same order as DustUp: read boxCCC, then restore boxC and hide the pack pieces.
		bool result = Tool.CompAct(boxCCC);
		
		Tool.ActComp(true, boxC);
		Tool.ActComp(false, boxCC, boxCCC);
		
		return result;
	}
	

	/**
	 * 关闭整个面板
	 */
	public void Unact () {
		// Setting bUnact after isAct lets the later CloseBox from OpenMenu keep boxC hidden.
		isAct = false;
		bUnact = true;
		Tool.ActComp(false, boxBg, boxC);
	}
	/**
	 * 显示整个面板
	 */
	public void Revert () {
		// Clears the forced-hidden state so CloseBox and later folds show boxC again.
		bUnact = false;
		Tool.ActComp(true, boxC);
		Tool.ActComp(false, boxBg);
	}
	
}
