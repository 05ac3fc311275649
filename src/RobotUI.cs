/*
 * Shows a dialog that displays a card-expiry message and toggles whether strangers may message the
 * player. OpenUI loads the "RobotUINew" level only when no instance is registered; Awake registers
 * it, and CloseUI sends the chosen mustFriendLeaveMsg value, clears the handle and destroys the
 * object, which lets OpenUI load it again.
 */
using UnityEngine;

/// <summary>
/// 强制设置私信界面
/// </summary>
public class RobotUI : MonoBehaviour {
	//===================================
	//属性
	//===================================
	public TextMesh txtTopic; //标题
	public TextMesh txtContent;	//内容
	public TextMesh txtBtn; //按钮

	//句柄
	private static RobotUI _i;
	/// <summary>
	/// Returns _i in both branches, so null simply means no dialog is open.
	/// </summary>
	public	static RobotUI i {
		get {
			if (_i != null) {
				return _i;
			} else {
				return null;
			}
		}

	}

	//- - - - - - - - - - - - - - - - - - - - - -  -  -  -  -  -  -  -  -  -
	//启动
	//- - - - - - - - - - - - - - - - - - - - - -  -  -  -  -  -  -  -  -  -
	/// <summary>
	/// 打开"私信"界面
	/// </summary>
	public static void OpenUI() {
		if (_i != null) {
			return;
		}
		Native.i.LoadLv("RobotUINew");
	}
	/// <summary>
	/// 关掉"私信"界面
	/// </summary>
	public void CloseUI() {
		// Sends the current setting on close; clearing _i before destroy lets the next OpenUI
		// reload the level.
		GameUtils.SendMsg("up","11",new object[]{"mfrdlmsg",DataFactory.MyUserData.prop.mustFriendLeaveMsg});
		_i=null;
		Tool.Destroy(this.gameObject);
	}

	//加载 private
	private void Awake() {
		_i = this;
		transform.parent = Global.i.transform;
	}
	
	//打开这个界面时调用该方法。 private
	private void Start () {
		//刷新显示标题
		txtTopic.text = LocalLang.TIPS;
		//刷新显示内容，text_word_23===>《星座领地》 你的VIP 年卡/月卡 还有 {0} 天到期哦～记得续费噢。
		MsgProp mp = MsgManager.GetMsgProp("10252");
		//比如： "《星座领地》 你的VIP年卡还有 253 天到期哦～记得续费噢。
		string str = Tool.BreakLine(mp.GetMsgContent(new string[]{DataFactory.MyUserData.cardFrdExpire}),23);
		txtContent.text=str;

		//刷新显示按钮
		if(DataFactory.MyUserData.prop.mustFriendLeaveMsg == 1) {
			txtBtn.text = LocalLang.FORBID_STRANGER_MSG;
		}
		else if(DataFactory.MyUserData.prop.mustFriendLeaveMsg == 0) {
			txtBtn.text = LocalLang.ALLOW_STRANGER_MSG;
		}

	}


	/// <summary>
	/// 允许陌生人发消息，每点击一次后，状态就发生相应转换.
	/// 如果当前状态是"允许陌生人发消息"，那么点击之后，我们要改变为"屏蔽陌生人发消息"。
	/// 如果当前状态是"屏蔽陌生人发消息"，那么点击之后，我们要改变为"允许陌生人发消息"。
	/// </summary>
	public void ClickBtn() {
		//如果是屏蔽陌生人消息，设置成允许陌生人发消息
		if (DataFactory.MyUserData.prop.mustFriendLeaveMsg == 1) {
			// Flips 1 and 0; other values stay unchanged, and the label below is then not updated
			// either.
			DataFactory.MyUserData.prop.mustFriendLeaveMsg = 0;
		}
		else if(DataFactory.MyUserData.prop.mustFriendLeaveMsg == 0) {
			DataFactory.MyUserData.prop.mustFriendLeaveMsg = 1;
        }
		//刷新显示按钮
		if(DataFactory.MyUserData.prop.mustFriendLeaveMsg == 1) {
			txtBtn.text = LocalLang.FORBID_STRANGER_MSG;
		}
		else if(DataFactory.MyUserData.prop.mustFriendLeaveMsg == 0) {
			txtBtn.text = LocalLang.ALLOW_STRANGER_MSG;
		}
		
	}

}
