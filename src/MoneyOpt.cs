 /*
  * A coin-settlement item with four states: START (idle, can start a settlement), PROCESS (timer
  * running), COLLECT (coins ready) and TIMEOUT (left too long). The NowType setter switches
  * textures and visibility for each state. Outside callers drive time through UpdateFunc (PROCESS
  * to COLLECT), UpdatePerMin (COLLECT to TIMEOUT), UpdateCoinVisible and UpdateHideTag. Touches
  * open the settlement UI, collect, or clear a timeout by sending requests with SendMsgToServer.
  * Server replies come back through Started, CltNow, Collected, GenCoins and TimeNoReched.
  * AwakeFunc must run first, since it builds the timer display that later calls use.
  */
 using UnityEngine;
using System.Collections;
using System;

public class MoneyOpt : ItemBase {

	#region Unity method
	
	public const int MONEY_TYPE_NONE = 0;
	public const int MONEY_TYPE_START = 1;
	public const int MONEY_TYPE_COLLECT = 2;
	public const int MONEY_TYPE_PROCESS = 3;
	public const int MONEY_TYPE_TIMEOUT = 4;

	/// <summary>
	/// Backing field for NowType. Assigning it directly, as TimeNoReched does, skips the setter's
	/// visual changes.
	/// </summary>
	int nowType;
	BagItem _itemData;
	Transform timeShow;
	Shalou shalou;
	NumberGO numberGO;
	NumberGO hourGO;
	NumberGO minGO;
	NumberGO secGO;
	NumberGO markColonOne;
	NumberGO markColonTwo;
	bool showProcess;

	#endregion

	/// <summary>
	/// Also passes the data to shalou, so this can only be set after AwakeFunc has created shalou.
	/// </summary>
	public BagItem itemData {
		get { return _itemData; }
		set {
			_itemData = value;
			shalou.data = value;
		}
	}

	#region implemented abstract members of GameDataItem

	/// <summary>
	/// Builds the hidden timer display timeShow: an hourglass, numberGO for the total duration, and
	/// hours, minutes, seconds and two colons drawn at 0.7 size.
	/// </summary>
	public override void AwakeFunc() {
		base.AwakeFunc();
		timeShow = Store.i.GetGo("other/find_coin2", this).transform;
		shalou = Store.i.GetGo("other/shalou", timeShow).GetComponent<Shalou>();
		shalou.transform.localPosition = new Vector3(-40, 3, 0);
		numberGO = GameUtils.NewNumber(3);
		numberGO.transform.parent = timeShow;
		hourGO = GameUtils.NewNumber(3);
		hourGO.transform.parent = timeShow;
		minGO = GameUtils.NewNumber(3);
		minGO.transform.parent = timeShow;
		secGO = GameUtils.NewNumber(3);
		secGO.transform.parent = timeShow;
		markColonOne = GameUtils.NewNumber(3);
		markColonOne.transform.parent = timeShow;
		markColonTwo = GameUtils.NewNumber(3);
		markColonTwo.transform.parent = timeShow;
		hourGO.SetSize(0.7f);
		minGO.SetSize(0.7f);
		secGO.SetSize(0.7f);
		markColonOne.SetSize(0.7f);
		markColonTwo.SetSize(0.7f);
		timeTagTime = 0;
		Tool.ActComp(false, timeShow);
		colorAFlg = 1;
		collectFlag = false;
	}

	#endregion

	/// <summary>
	/// Remaining seconds are settleLeft minus the time since settleNow. For example, 3725 left
	/// gives hour 1, min (3725 % 3600) / 60 = 2 and sec 5. timeShow is moved to the item's spot as
	/// its sibling. The digits are laid out from hours at x=3 to seconds at x=-21. Setting
	/// timeTagTime starts the fade that UpdateHideTag drives.
	/// </summary>
	public void ShowProcessTime() {
		timeShow.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/time_going");
		shalou.SetTexture("other/fbx/Textures/shalou");
		
		var processCost = itemData.settleLeft - DateTime.Now.Subtract(itemData.settleNow).TotalSeconds;
		var hour = (int)(processCost / 3600);
		var min = (int)((processCost % 3600) / 60);
		var sec = (int)((processCost % 60));
		hourGO.ChgNumber(hour);
		minGO.ChgNumber(min);
		secGO.ChgNumber(sec);
		markColonOne.SetMark("colon");
		markColonTwo.SetMark("colon");
		
		timeShow.parent = transform.parent;
		timeShow.localPosition = transform.localPosition;
        shalou.transform.localPosition = new Vector3(-40, 3, 0);
		hourGO.transform.parent = timeShow;
		hourGO.transform.localPosition = new Vector3(3, 6, 8);
		markColonOne.transform.parent = timeShow;
		markColonOne.transform.localPosition = new Vector3(-1, 6, 8);
		minGO.transform.parent = timeShow;
		minGO.transform.localPosition = new Vector3(-9, 6, 8);
		markColonTwo.transform.parent = timeShow;
		markColonTwo.transform.localPosition = new Vector3(-12, 6, 8);
		secGO.transform.parent = timeShow;
		secGO.transform.localPosition = new Vector3(-21, 6, 8);
		Tool.ActComp(true, timeShow);
		Tool.ActComp(false, numberGO);
		timeTagTime = Time.time;
		showProcess = true;
	}

	public void SetTimePos() {
        
		timeShow.parent = transform.parent;
		timeShow.localPosition = transform.localPosition;
		numberGO.transform.parent = timeShow;
		numberGO.transform.localPosition = new Vector3(1, 6, 2);
        Tool.ActComp(false, timeShow, numberGO);
	}

	/// <summary>
	/// For START and COLLECT, assigning NowType to itself reruns the setter and restores that
	/// state's look. A false flag hides the component instead.
	/// </summary>
	public void ActTarget(bool flag) {
		if (flag) {
			switch (NowType) {
				case MONEY_TYPE_START: 
				case MONEY_TYPE_COLLECT: NowType = NowType; break;
				default: break;
			}
		} else
			Tool.ActComp(flag, this);
	}

	/// <summary>
	/// PROCESS becomes COLLECT once the time since settleNow reaches settleLeft.
	/// </summary>
	public void UpdateFunc() {
		switch (NowType) {
			case MoneyOpt.MONEY_TYPE_PROCESS:
				if (DateTime.Now.Subtract(itemData.settleNow).TotalSeconds < itemData.settleLeft) return;
				Enabled = true;
				NowType = MoneyOpt.MONEY_TYPE_COLLECT;
				break;
			default:
				break;
		}
	}
	/// <summary>
	/// COLLECT becomes TIMEOUT when the time past settleLeft reaches the prototype's timeout, given
	/// in minutes. For example, with settleLeft 3600 and timeout 30, this happens 3600 + 1800 =
	/// 5400 seconds after settleNow. It never happens during the guide or when timeout is 0.
	/// </summary>
	public void UpdatePerMin() {
		switch (NowType) {
			case MoneyOpt.MONEY_TYPE_COLLECT:
				if (TaskManager.IsOnGuide || SettleMgr.GetSettlePrototype(itemData.settleType).timeout == 0 ||
				    DateTime.Now.Subtract(itemData.settleNow).TotalSeconds - itemData.settleLeft < SettleMgr.GetSettlePrototype(itemData.settleType).timeout * 60) 
					return;
				NowType = MoneyOpt.MONEY_TYPE_TIMEOUT;
				break;
			default:
				break;
		}
	}

	public int NowType {
		get { return nowType; }
		// Each state change first hides timeShow. Only PROCESS shows it again, through
		// ShowProcessTime.
		set {
			nowType = value;
			Tool.ActComp(false, timeShow);
			switch (nowType) {
				case MoneyOpt.MONEY_TYPE_START:
					Enabled = Global.i.IsMyRoom;
					GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin");
					GetComponent<Renderer>().material.color = Color.white;
					break;
				case MoneyOpt.MONEY_TYPE_PROCESS:
					timeShow.GetComponent<Renderer>().material = GetTimeMat(itemData.settleType);
					Enabled = false;
					Tool.ActComp(true, hourGO, minGO, secGO);
					showProcess = true;
					ShowProcessTime();
					ChgTimeAlpha(1);
					if (Global.i.IsMyRoom) timeTagTime = Time.time;
					break;
				case MoneyOpt.MONEY_TYPE_COLLECT:
					Enabled = true;
					GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/coin_ready");
					break;
				case MoneyOpt.MONEY_TYPE_TIMEOUT:		
					Enabled = true;
					GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/no_coin");
					break;
			}	
		}
	}

	/// <summary>
	/// Durations of an hour or more show whole hours, so 7200 shows 2. Shorter durations show whole
	/// minutes, so 1800 shows 30.
	/// </summary>
	Material GetTimeMat(int type) {
		Material mat = null;
		var time = SettleMgr.GetTime(type);
		if (time >= 3600) {
			mat = Store.i.GetRes<Material>("other/fbx/Materials/time_hr");
			numberGO.ChgNumber(time / 60 / 60);
		} else {
			mat = Store.i.GetRes<Material>("other/fbx/Materials/time_min");
			numberGO.ChgNumber(time / 60);
		}
		
		return mat;
	}
    
    int colorAFlg;
	/// <summary>
	/// Each call moves alpha by 0.008. It turns back at 0.3 and at 1, so one sweep takes about 88
	/// calls.
	/// </summary>
	public void UpdateCoinVisible() {
		if (NowType != MONEY_TYPE_COLLECT) return;
		var color = GetComponent<Renderer>().material.color;
		color.a += colorAFlg * 0.004f * 2;
		if (color.a <= 0.3f) {
			colorAFlg = 1;
		} else if (color.a >= 1) {
			color.a = 1;
			colorAFlg = -1;
		}
		GetComponent<Renderer>().material.color = color;
	}

	/// <summary>
	/// Uses seconds since timeTagTime. The tag fades in over 0 to 2 seconds, holds until 4, then
	/// fades out. Past 5 seconds it is hidden and timeTagTime is reset to 0, which stops further
	/// calls from doing anything.
	/// </summary>
	public void UpdateHideTag() {
		if (timeTagTime <= 0) return;
		var time = Time.time - timeTagTime;
		var alpha = 0f;
		if (time <= 2) {
			alpha = time / 2;
			ChgTimeAlpha(alpha);
		} else if (time < 4) {
			return;
		} else {
			alpha = 1 - (time - 4);
			if (alpha < 0) {
				Tool.ActComp(false, timeShow);
				ChgTimeAlpha(0);
				timeTagTime = 0;
			} else
				ChgTimeAlpha(alpha);
		}
	}

	/// <summary>
	/// Remaining time is worked out again here, so the digits stay current while fading. Without
	/// showProcess, only numberGO fades.
	/// </summary>
	void ChgTimeAlpha(float alpha) {
		timeShow.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
		
		shalou.SetAlpha(alpha);
		if (showProcess) {
			var processCost = itemData.settleLeft - DateTime.Now.Subtract(itemData.settleNow).TotalSeconds;
			var hour = (int)(processCost / 3600);
			var min = (int)((processCost % 3600) / 60);
			var sec = (int)((processCost % 60));
			hourGO.ChgNumber(hour);
			minGO.ChgNumber(min);
			secGO.ChgNumber(sec);
			hourGO.ChgAlpha(alpha);
			minGO.ChgAlpha(alpha);
			secGO.ChgAlpha(alpha);
			markColonOne.ChgAlpha(alpha);
			markColonTwo.ChgAlpha(alpha);
		} else
			numberGO.ChgAlpha(alpha);
	}

	/// <summary>
	/// Write-only. Shows or hides both the renderer and the component.
	/// </summary>
	public bool Enabled {
		set {
			GetComponent<Renderer>().enabled = value;
			Tool.ActComp(value, this);
		}
	}

	/// <summary>
	/// Shows the pressed variant of the current state's texture; FingerTouchEnd or the next state
	/// change replaces it.
	/// </summary>
	public override void FingerTouchBegin(FingerTouch evt) {
		base.FingerTouchBegin(evt);
		switch (NowType) {
			case MoneyOpt.MONEY_TYPE_START:
				GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin2");
				break;
			case MoneyOpt.MONEY_TYPE_COLLECT:
				GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/coin_ready2");
				break;
			case MoneyOpt.MONEY_TYPE_TIMEOUT:
				GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/no_coin2");
				break;
			default:
				break;
		}
	}

	public override void FingerTouchEnd(FingerTouch evt) {
		base.FingerTouchEnd(evt);
		switch (NowType) {
			// A touch on START resets collectFlag and returns early when CatShopUI.IsTypeAct(2) is
			// set or the item has expired. Otherwise it opens the settlement UI.
			case MoneyOpt.MONEY_TYPE_START:					
				collectFlag = false;
				GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin");
				if (CatShopUI.IsTypeAct(2)) return;
				if (itemData.isExpire) {
					GameUtils.AlertExpire(itemData);
					return;
				}

				//设置任务标记
				SettleUi.OpenUI("SettleUI", itemData);
                TaskManager.OptFunc(32);
                if (TaskManager.IsCurrentTask("10012"))
                    NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_SETTLE_END_MSG);
			break;
		case MoneyOpt.MONEY_TYPE_COLLECT:
            ItemManager.ShakeItem(transform.parent, itemData.std.shakeType);
			//转移金币
			Collect();
			break;
			case MoneyOpt.MONEY_TYPE_TIMEOUT:
                ItemManager.ShakeItem(transform.parent, itemData.std.shakeType);
				Timeout();
				break;
		}
	}

	/// <summary>
	/// The parent's name is split on '_' into item id and index. A name with no '_' would make
	/// parInfo[1] throw. Only in one's own room does this send command "5".
	/// </summary>
	public void Timeout() {
		GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/find_coin");
		NowType = MoneyOpt.MONEY_TYPE_START;
		if (Global.i.IsMyRoom) {
			MsgConfirmUI.i.Alert("10075");
			var parInfo = transform.parent.name.Split('_');
			SendMsgToServer("5", parInfo[0], parInfo[1], null);
		} else {
			MsgConfirmUI.i.Alert("10076");
		}
	}

	bool collectFlag;

	/// <summary>
	/// In task "10012", the note is shown and the state reset to START, but collecting still goes
	/// on below. collectFlag blocks repeat collects until the next START touch end. Visiting costs
	/// USE_POWER_TWO rather than USE_POWER_ONCE. It is also refused when the lowest interaction is
	/// below level 2. The request carries the highest interaction.
	/// </summary>
	public void Collect() {
        if (TaskManager.IsCurrentTask("10012")) {
            NoticeUi.iNote(LocalLang.TaskConst.TASK_SETTLE_MID_MSG);
            NowType = MoneyOpt.MONEY_TYPE_START;
        }
		if (collectFlag) return;

		GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>("other/fbx/Textures/coin_ready");
		var useVal = Constants.USE_POWER_ONCE;
		if (!Global.i.IsMyRoom) useVal = Constants.USE_POWER_TWO;
        if (DataFactory.MyUserData.power < useVal) {
            GameUtils.AlertPower("10013", DataFactory.MyGameData.Name); //体力不足
            return;
        }
        InterData interData = null;
        if (!Global.i.IsMyRoom) {
            // While the host's friend card is unexpired, only a park friend may collect.
            if (!ParkMgr.i.HasFrdByYxId(DataFactory.VisitUserId) && !DataFactory.OUserData.isCardFrdExpire) {
                MsgConfirmUI.i.Alert("10171");
                return;
            }
            interData = InterMng.Instance.GetMinInterData(DataFactory.MyUserId, DataFactory.VisitUserId);
			
            if (interData != null && interData.dbData) {
				if (interData.GetLvl() < 2) { //不是圈子密友
    				MsgConfirmUI.i.Alert("10081", DataFactory.GetData<UserData>(DataFactory.VisitUserId).NickName);
					return;
				}
			}
        }

		interData = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, DataFactory.VisitUserId);

		var parInfo = transform.parent.name.Split('_');
		if (!SendMsgToServer("3", parInfo[0], parInfo[1], interData)) return;
		// Set only after a request has actually gone out, so a refused send can be retried.
		collectFlag = true;
        if (!Global.i.IsMyRoom)
            TaskManager.TaskExecute(15, 1);
	}

	/// <summary>Whether the request went out: none does at a host whose defence cat bars stealing.</summary>
	public bool SendMsgToServer(string cmd, string itemId, string itemIdx, InterData interData) {
		var jsonReq = new JSONObject();
		// The item id and index are added in every case. The visit fields are added only away from
		// one's own room, and the interaction fields only when interData is non-null.
		jsonReq.Add("m", "st");
		jsonReq.Add("cmd", cmd);
		if (!Global.i.IsMyRoom) { //别人家
			jsonReq.Add("u", DataFactory.VisitUserId);
			if (interData != null) {
				jsonReq.Add("v", interData.Val);
				jsonReq.Add("di", interData.dogId);
				jsonReq.Add("tdi", interData.tDogId);
                jsonReq.Add("tib", interData.IsBoy);
                if (!DataFactory.OUserData.userBattleData.defenceCat.IsNull && 
                    DataFactory.OUserData.userBattleData.defenceCat.index != 0)
                {
                    var dogData = DataFactory.GetData<GameData>(DogMgr.mySltName);
                    if (ClientBattleManager.i.CanSteal(DataFactory.MyUserId, dogData.dogId)) {
                        var args = dogData.UserId + "_" + dogData.dogId;
                        var val =  DataFactory.OUserData.userBattleData.defenceCat.ToString();
                        jsonReq.Add("recdfriendgp", args);
                        jsonReq.Add("recdenmgp", val);
                    } else {
                        return false;
                    }
                }
			}
		}
		jsonReq.Add("i", itemId);
		jsonReq.Add("idx", itemIdx);
		GameUtils.SendMsg(jsonReq);
		return true;
	}

    /// <summary>
    /// The full prototype value is always added to itemData.money. When visiting, the dropped coins
    /// are scaled by the interaction's add rate and then by 3/10. For example, 100 with addPer 20
    /// gives 100*120/100*3/10 = 36. A negative rate stops before any coins drop, leaving settleType
    /// and the state unchanged.
    /// </summary>
    public void GenCoins() {
		if (itemData == null) return;
		var settleVO = SettleMgr.GetSettlePrototype(itemData.settleType);
		if (settleVO == null) return;
		var money = settleVO.val;
		itemData.money += money;
		BagMgr.i.UpdItem(itemData);

		if (!Global.i.IsMyRoom) {
			var interData = InterMng.Instance.GetMaxInterData(DataFactory.MyUserId, DataFactory.VisitUserId);

            var addPer = interData.GetMoneyAddRate();

            if (addPer < 0) {
                MsgConfirmUI.i.Alert("10081");
                return;
            }
			money = Mathf.FloorToInt(money * (100 + addPer)/100 * 3 / 10);
		}
		var val = money;
		var parName = "dog";
		if (Global.i.IsMyRoom) parName = transform.parent.name;
		ItemFactory.DropCoin(transform.position, val, parName);
		itemData.settleType = 0;
		NowType = MoneyOpt.MONEY_TYPE_START;
	}

	/// <summary>
	/// Like GenCoins for another MoneyOpt, but with no rate check. The drop is always 7/10 of the
	/// value, so 100 gives 70.
	/// </summary>
	public void GenOtherCoins(MoneyOpt moneyOpt) {
		if (moneyOpt.itemData == null) return;
		var settleVO = SettleMgr.GetSettlePrototype(moneyOpt.itemData.settleType);
		if (settleVO == null) return;
		var money = settleVO.val;
		moneyOpt.itemData.money += money;
		BagMgr.i.UpdItem(moneyOpt.itemData);
		money = Mathf.FloorToInt(money * 7 / 10);
		var val = money;
		var parName = "dog";
		if (Global.i.IsMyRoom) parName = moneyOpt.transform.parent.name;
		ItemFactory.DropCoin(moneyOpt.transform.position, val, parName);
		moneyOpt.itemData.settleType = 0;
		moneyOpt.NowType = MoneyOpt.MONEY_TYPE_START;
	}

	public void Collected() {
		itemData.settleType = 0;
		NowType = MoneyOpt.MONEY_TYPE_START;
	}

	/// <summary>
	/// Enters PROCESS without running the NowType setter, so it only hides the item and no timer is
	/// shown.
	/// </summary>
	public void TimeNoReched() {
		nowType = MoneyOpt.MONEY_TYPE_PROCESS;
		Enabled = false;
	}

	/// <summary>
	/// The settlement type comes from the reply's "st". Its duration restarts the countdown from
	/// now, and its cost is taken from game money before the state turns to PROCESS.
	/// </summary>
	public void Started(JSONObject respData) {
		ItemManager.ShakeItem(transform.parent, itemData.std.shakeType);
        itemData.settleType = respData.GetSend<int>("st");
        itemData.settleNow = DateTime.Now;
        itemData.settleLeft = SettleMgr.GetTime(itemData.settleType);
		DataFactory.MyUserData.SubGameMoney(SettleMgr.GetSettlePrototype(itemData.settleType).cost, false);
		NowType = MoneyOpt.MONEY_TYPE_PROCESS;
	}

	/// <summary>
	/// Sets settleLeft to 0 and moves straight to COLLECT. If the reply has "md", the rmb balance
	/// is refreshed from it.
	/// </summary>
	public void CltNow(JSONObject respData) {
		ItemManager.ShakeItem(transform.parent, itemData.std.shakeType);
		itemData.settleLeft = 0;
		if (respData.RecdHasKey("md")) {
			var ht = respData.GetRecd<Hashtable>("md");
			DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(ht, "rmb");
		}
		NowType = MoneyOpt.MONEY_TYPE_COLLECT;
	}

	int GetSettleTime(int settleType) {
		var time = SettleMgr.GetTime(settleType);
		return time;
	}
	
	int GetGameMoney(int settleType) {
		var val = SettleMgr.GetVal(settleType);
		return val;
	}

	/// <summary>
	/// Renderer.material returns per-renderer material copies, and both of these are destroyed here
	/// along with numberGO.
	/// </summary>
	public override void GC() {
		base.GC();
		Tool.Destroy(GetComponent<Renderer>().material, 
		             timeShow.GetComponent<Renderer>().material);
		numberGO.GC();
		numberGO = null;
	}

	#region private method
	float timeTagTime;
	#endregion
}
