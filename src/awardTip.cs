/*
 * Shows award messages one at a time from a queue. AlertShare picks the middle-button label and
 * queues the message. When nothing is on screen, Next takes the head of the queue, and AlertMsg
 * fills the content, requests the item icon and makes the tip visible. Dismissing through the
 * middle button or close runs the matching callback of the current message, hides the tip and
 * shows the next queued message.
 */
using UnityEngine;
using System.Collections.Generic;

// 抽蛋或者招龙女之后，弹出的获取道具提示
public class AwardTip : MonoBehaviour
{
		/// <summary>
		/// Width passed to Tool.BreakLine when wrapping the content.
		/// </summary>
		private const int WORD_NUM_PER_LINE = 24;
		public static AwardTip _i;

		public TextMesh txt_title;
		public TextMesh txt_content;
		public TextMesh txt_btnMid;
		public Material mat;

		public UITexture pic;

		private List<MsgAward> msgList;
		private MsgAward nowMsgData;
		
		private bool _isAct = false; 
		public bool IsAct{
				get {
						return _isAct;
				}
				set {
						// Setting the current value again does nothing, so the GameObject is not
						// toggled twice.
						if (value == _isAct) return;
						_isAct = value; 
						OnShow (_isAct);
				}
		}
		
		public static AwardTip i
		{
				get
				{
						return AwardTip._i;
				}
		}
		
		private void OnShow(bool isAct){
				NGUITools.SetActive (gameObject, isAct);		
		} 
		
		void Awake ()
		{
				AwardTip._i = this;
		}

		public void AlertShare(bool isShare, MsgAward msgAward){
			// The share label needs both the caller's request and platform support; otherwise the
			// label is OK.
			if (isShare && SwithPlat.IsShare ()) {
				txt_btnMid.text = LocalLang.UITxtConst.BTNSHARE;
			} else {
				txt_btnMid.text = LocalLang.UITxtConst.BTNOK;
			}

			PushMsgData (msgAward);
		}


		
		private void AlertMsg (MsgAward msgAward)
		{
				if (msgAward == null) return;
				string msg = msgAward.GetMsgContent ();

				string content = Tool.BreakLine (msg, WORD_NUM_PER_LINE);
				txt_content.text = content;
			
				// The icon arrives through a callback and may be applied after the text is already
				// showing.
				Store.i.GetIconTt (msgAward.itemId, new ResCallback ((string path, object obj, object param1) => {
						pic.material.mainTexture = obj as Texture;
						return;
				}));				
				IsAct = true;
		}

		private void PushMsgData(MsgAward msgData){
				if (msgList == null) msgList = new List<MsgAward> ();
				msgList.Add (msgData);
				// While a tip is visible, the new message waits in the queue.
				if (!IsAct) Next ();
		}


		
		/// <summary>
		/// An empty queue leaves the tip hidden.
		/// </summary>
		void Next ()
		{
				if (msgList.Count > 0) {
						MsgAward nextMsg = msgList [0];
						nowMsgData = nextMsg;
						msgList.RemoveAt (0);
						AlertMsg (nextMsg);
				}
		}
		
		void Start ()
		{
				// The queue is created here unless PushMsgData already created it.
				if (msgList == null) msgList = new List<MsgAward> ();
				InitFont ();
				// hidden until an award is shown
				OnShow (IsAct);
				
		}
		
		private void InitFont ()
		{
				Tool.InitBtnTextMesh (txt_title, LocalLang.CommConst.STR_PROMPT);//道具           提示
				Tool.InitContentTextMesh (txt_content, null);//蛋内容
				Tool.InitBtnTextMesh (txt_btnMid, null);//知道按钮
		}
		
		private void OnClickMid ()
		{
				// The ok callback runs before the tip hides and the next message appears.
				if (nowMsgData != null && nowMsgData.OkFunc != null)
						nowMsgData.OkFunc (nowMsgData.OkParam);
				this.IsAct = false;
				Next ();    
		}
		
		private void OnClose ()
		{
				this.IsAct = false;
				if (nowMsgData != null) {
						// A close callback takes precedence. The cancel callback runs only when no
						// close callback is set.
						if (nowMsgData.closeFunc != null) {
								nowMsgData.closeFunc (nowMsgData.closeParam);
						} else if (nowMsgData.CancelFunc != null) {
								nowMsgData.CancelFunc (nowMsgData.cancelParam);
						}
						
				}
				Next ();
		}

		void Update ()
		{
				
		}
}
