/*
 * Holds one award message: the item and message ids plus optional ok, cancel and close callbacks,
 * each with the argument it is called with. The message text is built from a template using the
 * achievement name.
 */
using UnityEngine;

public class MsgAward {
		public AchieveItem achieveItem;
		public string itemId;
		public string itemIndex;
		private string itemName;
		public string msgId;
		public string[] paramValues;
		public OkFunction OkFunc;
		public object OkParam;
		public CancelFunction CancelFunc;
		public object cancelParam;//Cancel回调函数的参数。
		public CloseFunction closeFunc;
		public object closeParam;
		/// <summary>
		/// Looked up in ItemMgr on first read and cached. While the cached value is null, each read
		/// looks it up again.
		/// </summary>
		public string ItemName {
				get {
						if (itemName == null) {
								itemName = ItemMgr.i [itemId].name;
						}
						return itemName;
				}
		}

		public string GetMsgContent(){
			
				// Fills the template with exactly one parameter: the achievement name, or null
				// when achieveItem is unset.
				return MsgManager.GetMsgContent (msgId, new string[]{
					achieveItem == null ? null : achieveItem.Name
				});
		}

		public bool IsEmpty(){
				return itemId == null || itemId.Length == 0;
		}
}
