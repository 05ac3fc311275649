/*
 * Turns server replies to farm commands into client state and UI feedback. DoSuccess reads the
 * command and target user through GetSend and updates shared static state: DataFactory.MyUserData
 * money, power, exp and level; the garden dictionaries in FarmManager for the player or a visited
 * user; flower counts; and bag items. It then asks FarmManager to redraw the affected cell and
 * shows a notice. DoFail only shows failure notices, except that a failed watering can still mark
 * the cell watered. ParseDataNew with ParseLandCell, and ParseData with ParseTable, build
 * LandCellAttr records from two different reply layouts. ParseTable also derives growth stage,
 * care windows and care flags from dates and the "farope" string.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 农场操作数据返回的解析处理
/// </summary>
public class FarmMsgAction : AbstractBaseAction
{
	/// <summary>
	/// Takes a cell index. Each case in DoSuccess and DoFail builds one of these as an anonymous
	/// delegate and calls it at once, so its work runs right away, before the case's break.
	/// </summary>
	public delegate void PostDelegate(int index);

	/// <summary>
	/// 构造
	/// </summary>
	public FarmMsgAction() {}
	
	#region 响应服数时回调数据解析函数

	/// <summary>
	/// 农场CMD命令发送成功时回调
	/// </summary>
	/// <param name="json"></param>
	public override void DoSuccess(JSONObject json)
	{
		// The base handling runs first. Everything below reads values from the same json and
		// updates state that FarmManager then redraws.
		base.DoSuccess(json);
		// cmd chooses the case below. userID (from "faru") decides whose garden is touched and is
		// passed on to every UpdateOneCellInfo call.
		string cmd = json.GetSend<string>("cmd");
		string userID = json.GetSend<string>("faru");
		switch (cmd)
		{
			case CMDConst.CMD_EXCHANGE:
				// The "bd" block adds one bag item and alerts the player with a count of 1. The
				// refresh of FarmCreationUI below runs whether or not "bd" is present.
				if(json.RecdHasKey("bd"))
				{//特价交易成功 
					var bdHash = json.GetRecd<Hashtable>("bd");
					string id = bdHash.GetVal<string>("i");
					string index = bdHash.GetVal<string>("idx");
					
					BagMgr.i.AddItem(id, index);
					string content = string.Format(LocalLang.EXCHANGE_SUCCESS
					                               ,1, ItemMgr.i[id].name);
					TipDlg.i.AlertMsg(content);
				}

				// FarmCreationUI.i is checked for null, so a successful exchange does not need
				// that panel to be open.
				if(FarmCreationUI.i != null)
				{
					//更新当前页面
					FarmCreationUI.i.RefreshPanel();
				}
				break;
			case CMDConst.CMD_GET_USER_DATA:
				//请求全部用户数据
				ParseDataNew(json, userID);
				// The cells are redrawn only after ParseDataNew has replaced the dictionary
				// entries, so the UI reads the new data.
				FarmManager.i.UpdateAllCellInfo(false, userID);
				break;
			case CMDConst.CMD_CONNTENT_EARTH:
				//解锁土地
				int cellIdx = json.GetSend<int>("fari");
				// The reply's "md" table holds the new absolute balances, which overwrite both
				// money fields before the cell is updated.
				var dataH = json.GetRecd<Hashtable>("md");
				DataFactory.MyUserData.gameMoney = dataH.GetVal<int>("gm");
				DataFactory.MyUserData.rmbMoney = dataH.GetVal<int>("rmb");
				string earthBadTM = json.GetRecd<string>("farexp");
				PostDelegate handler = delegate(int index) {
					if(FarmManager.userGurdenData.ContainsKey(index))
					{
						// An empty "farexp" or the all-zero date string means no expiry was sent.
						// The lease then defaults to 30 days from the local clock; otherwise the
						// string is parsed.
						if(earthBadTM == string.Empty || earthBadTM == "0000-00-00 00:00:00")
						{
							FarmManager.userGurdenData[index].badTime = DateTime.Now.AddDays(30);
						}
						else
						{
							FarmManager.userGurdenData[index].badTime = CommonUtils.DateParse(earthBadTM);
						}
						// The cell changes only if it is already in userGurdenData. An unknown
						// index leaves the garden as it is, although the money above has already
						// been updated.
						FarmManager.userGurdenData[index].plantInfo.ResetInfo();
						FarmManager.userGurdenData[index].isUnLocked = true;
						FarmManager.i.UpdateOneCellInfo(index, userID);
					}
				};
				handler(cellIdx);
				break;
			case CMDConst.CMD_SOW:
				//播种
				cellIdx = json.GetSend<int>("fari");
				// The plant id comes from the request ("farit"), not the reply, and is applied
				// with SetInfo after any "fard" cell from the reply has replaced the stored entry.
				string pltIdx = json.GetSend<string>("farit");
				var upda = json.GetRecd<Hashtable>("upda");
				if(upda != null)
				{
					DataFactory.MyUserData.power = upda.GetVal<int>("p");
				}
				if(json.RecdHasKey("fard"))
				{
					Hashtable bHash = json.GetRecd<Hashtable>("fard");
					LandCellAttr cell = ParseLandCell(bHash);
					// The reply's cell record replaces the player's stored cell outright, keyed by
					// the cellID parsed from the reply.
					FarmManager.userGurdenData[cell.cellID] = cell;
				}
				handler = delegate(int index)
				{
					if(FarmManager.userGurdenData.ContainsKey(cellIdx))
					{
						NoticeUi.iNote(LocalLang.Farm.success_plant);
						FarmManager.userGurdenData[cellIdx].plantInfo.SetInfo(pltIdx);
						FarmManager.i.UpdateOneCellInfo(cellIdx, userID);
					}
				};
				handler(cellIdx);
				break;
			case CMDConst.CMD_WATER:
				//浇水
				Debug.LogError("CMD_WATER : " + json.RecdDataJosn);
				var upda1 = json.GetRecd<Hashtable>("upda");
				if(upda1 != null)
				{
					DataFactory.MyUserData.power = upda1.GetVal<int>("p");
				}
				// Watering can target another user's garden. userGurdenData1 then points at that
				// user's dictionary in vistUserGurdenDatas, which relies on an entry for userID
				// already being there, such as one added by ParseDataNew.
				int cellIdx1 = json.GetSend<int>("fari");
				var md1 = json.GetRecd<Hashtable>("md");
				// The "agm" and "add_bind_rmb" values from "md" are increments. They are passed
				// through to UpdateOneCellInfo rather than written to MyUserData.
				int addCoin1 = md1.GetVal<int>("agm");
				int addBindBone1 = md1.GetVal<int>("add_bind_rmb");
				Dictionary<int, LandCellAttr> userGurdenData1 = FarmManager.userGurdenData;
				if(userID != DataFactory.MyUserId)
				{
					userGurdenData1 = FarmManager.vistUserGurdenDatas[userID];
				}
				if(json.RecdHasKey("fard"))
				{
					Hashtable bHash = json.GetRecd<Hashtable>("fard");
					LandCellAttr cell = ParseLandCell(bHash);
					userGurdenData1[cell.cellID] = cell;
				}
				handler = delegate(int index) { 
					if(userGurdenData1.ContainsKey(cellIdx1))
					{
						NoticeUi.iNote(LocalLang.Farm.success_water1);
					
						// The flags are set on the dictionary entry after any replacement from
						// "fard", so they win over what the reply's cell record held.
						userGurdenData1[index].plantInfo.isNeedWatered = false;
						userGurdenData1[index].plantInfo.isWatered = true;
						FarmManager.i.UpdateOneCellInfo(index, userID, addCoin1, addBindBone1);
					}
                };
                handler(cellIdx1);
                break;
            case CMDConst.CMD_BUG:
                //捉虫
                int cellIdx2 = json.GetSend<int>("fari");
                var upda2 = json.GetRecd<Hashtable>("upda");
                if (upda2 != null)
                {
                    DataFactory.MyUserData.power = upda2.GetVal<int>("p");
                }

                var md2 = json.GetRecd<Hashtable>("md");
                int addCoin2 = md2.GetVal<int>("agm");
                int addBindBone2 = md2.GetVal<int>("add_bind_rmb");
                // The garden is chosen the same way as for watering: the player's own, or the
                // visited user's when userID differs from MyUserId.
                Dictionary<int, LandCellAttr> userGurdenData2 = FarmManager.userGurdenData;
                if (userID != DataFactory.MyUserId)
                {
                    userGurdenData2 = FarmManager.vistUserGurdenDatas[userID];
                }
                if (json.RecdHasKey("fard"))
                {
                    Hashtable bHash = json.GetRecd<Hashtable>("fard");
                    LandCellAttr cell = ParseLandCell(bHash);
                    userGurdenData2[cell.cellID] = cell;
                }

                handler = delegate(int index)
                {
                    if (userGurdenData2.ContainsKey(cellIdx2))
                    {
                        NoticeUi.iNote(LocalLang.Farm.new_success_bug);
                        // Catching bugs raises the care count by one and flips the need flag off
                        // and the done flag on, the same pairing ParseTable uses when it reads
                        // "farope".
                        userGurdenData2[cellIdx2].plantInfo.iCareCount += 1;
                        userGurdenData2[cellIdx2].plantInfo.isNeedInsects = false;
                        userGurdenData2[cellIdx2].plantInfo.isInsects = true;
                        FarmManager.i.UpdateOneCellInfo(cellIdx2, userID, addCoin2, addBindBone2);
                    }
                };
                handler(cellIdx2);
	            break;
	          case CMDConst.CMD_COMPOST:
	              //施肥
                int cellIdx3 = json.GetSend<int>("fari");
                var upda3 = json.GetRecd<Hashtable>("upda");
                if (upda3 != null)
                {
                    DataFactory.MyUserData.power = upda3.GetVal<int>("p");
                }

                // Money and exp are captured before the reply is applied, so the handler can show
                // the gain. Example: gameMoney 500 before and "gm" 520 in the reply gives 20; exp
                // 100 before and "exp" 130 gives 30.
                int giveGold3 = DataFactory.MyUserData.gameMoney;
                int giveExp3 = DataFactory.MyUserData.exp;

                var md3 = json.GetRecd<Hashtable>("md");
                // Here "gm" is an absolute balance and is written straight to gameMoney, while
                // "agm" is kept as an increment for the cell update.
                DataFactory.MyUserData.gameMoney = md3.GetVal<int>("gm");
                int addCoin3 = md3.GetVal<int>("agm");
                int addBindBone3 = md3.GetVal<int>("add_bind_rmb");

                //施肥操作之后玩家经验数据有变化所以需要重新解析 upgrade节点中的数据
                upda3 = json.GetRecd<Hashtable>("upda");
                if (upda3 != null)
                {
                    // exp and level change only when "upda" is present. Without it giveExp3 ends
                    // up as 0 in the notice.
                    DataFactory.MyUserData.exp = upda3.GetVal<int>("exp");
                    DataFactory.MyUserData.level = upda3.GetVal<int>("lvl");
                }

	                handler = delegate(int index) { 
	                    // This branch reads and writes only the player's own garden, even though
	                    // userID is passed to UpdateOneCellInfo.
	                    if(FarmManager.userGurdenData.ContainsKey(cellIdx3))
	                    {
                            giveGold3 = DataFactory.MyUserData.gameMoney - giveGold3;
                            giveExp3 = DataFactory.MyUserData.exp - giveExp3;
                            string str = string.Empty;
                            // The format receives four arguments in order: the money gain, the
                            // money label, the exp gain and the exp label.
                            str = string.Format(LocalLang.Farm.success_fert, new object[] { giveGold3.ToString(), LocalLang.CommConst.STR_MONEY, giveExp3.ToString(), LocalLang.CommConst.STR_EXP});
                            NoticeUi.iNote(str);
                            FarmManager.userGurdenData[cellIdx3].plantInfo.iCareCount += 1;
                            FarmManager.userGurdenData[cellIdx3].plantInfo.isNeedFertilize = false;
			                FarmManager.userGurdenData[cellIdx3].plantInfo.isFertilized = true;
			                FarmManager.i.UpdateOneCellInfo(cellIdx3, userID, addCoin3, addBindBone3);
		                }
	                };
	                handler(cellIdx3);
	                break;
                case CMDConst.CMD_PULL:
                    //清除
		            var data0 = json.GetRecd<Hashtable>("upda");
		            if (data0 != null)
		            {
			            DataFactory.MyUserData.power = data0.GetVal<int>("p");
		            }
			        cellIdx = json.GetSend<int>("fari");
		            handler = delegate(int index)
		            {
			            if(FarmManager.userGurdenData.ContainsKey(cellIdx))
			            {
                            // The plant is cleared on the stored entry, written back through
                            // UpdateGurdenDataById, and then redrawn. Clearing is the same reset
                            // used after a harvest.
                            LandCellAttr landCellAttr = FarmManager.userGurdenData[cellIdx];
                            landCellAttr.plantInfo.ResetInfo();
							FarmManager.i.UpdateGurdenDataById(landCellAttr.cellID, ref landCellAttr);
			                FarmManager.i.UpdateOneCellInfo(cellIdx, userID);
			            }
		            };
		            handler(cellIdx);
                    break;
	            case CMDConst.CMD_HARVEST:
	            // The literal "12" is handled exactly like CMD_HARVEST.
	            case "12":
		            //收获
	                int flowerNum = json.GetRecd<int>("flower");
	                cellIdx = json.GetSend<int>("fari");
	                var upda4 = json.GetRecd<Hashtable>("upda");
	                if (upda4 != null)
	                {
	                    DataFactory.MyUserData.power = upda4.GetVal<int>("p");
	                }

	                string flowerId = json.GetSend<string>("i");
	                if (flowerId != null && flowerId != string.Empty)
	                {
	                    if (FarmManager.userFlowerData.ContainsKey(flowerId))
	                    {
	                        // Flower totals accumulate per id. A first harvest of an id creates
	                        // the entry with flowerNum.
	                        FarmManager.userFlowerData[flowerId] += flowerNum;
	                    }
	                    else
	                    {
	                        FarmManager.userFlowerData[flowerId] = flowerNum;
	                    }
	                }

	                string items = string.Empty;
	                if (json.RecdHasKey("bd"))
	                {
	                    Hashtable bdTable = json.GetRecd<Hashtable>("bd");
	                    foreach (string key in bdTable.Keys)
	                    {
	                        Hashtable table = bdTable.GetVal<Hashtable>(key);
	                        string bdsid = table.GetVal<string>("i");
	                        int num = 0;
	                        string bdstrIndex = table.GetVal<string>("idx");
	                        // The bag is looked up by the key "id_idx" before AddItem, so the
	                        // previous count can be subtracted afterwards.
	                        BagItem myBagITem = BagMgr.i[bdsid + "_" + bdstrIndex];
	                        int oldNum = 0;
	                        if (myBagITem != null)
	                        {
	                            oldNum = myBagITem.num;
	                        }

	                        BagItem bag = BagMgr.i.AddItem(bdsid, bdstrIndex);
	                        // For stackable items (maxNum > 1), the reply's "n" is the new total
	                        // and the gain is the difference. For example, old 3 and "n" 5 gives
	                        // 2. Non-stackable items always count as 1.
	                        if (bag.std.maxNum > 1)
	                        {
	                            bag.num = table.GetVal<int>("n");
	                            num = bag.num - oldNum;
	                        }
	                        else
	                        {
	                            num = 1;
	                        }
	                        // Each item adds one formatted fragment to items. The flower fragment,
	                        // if any, is appended last, and a single alert shows them all.
	                        items += string.Format(LocalLang.ITEM_NUM, num, ItemMgr.i[bdsid].name);
	                    }
	                }

	                if (flowerNum > 0)
	                {
	                    items += string.Format(LocalLang.ITEM_NUM, flowerNum, LocalLang.FLOWER);
	                }

	                // No alert is shown when there were neither bag items nor flowers.
	                if (!CommonUtils.IsEmpty(items))
	                {
	                    TipDlg.i.AlertMsg(string.Format(LocalLang.Farm.harvest_flower, items));
	                }

	                var md4 = json.GetRecd<Hashtable>("md");
	                int addCoin4 = md4.GetVal<int>("agm");
	                int addBindBone4 = md4.GetVal<int>("add_bind_rmb");
	                handler = delegate(int index)
	                {
	                    if (FarmManager.userGurdenData.ContainsKey(cellIdx))
	                    {
	                        LandCellAttr landCellAttr = FarmManager.userGurdenData[cellIdx];
	                        // After a harvest the cell's plant is reset, and the coin and bind
	                        // increments from "md" go to the redraw.
	                        landCellAttr.plantInfo.ResetInfo();
	                        FarmManager.i.UpdateGurdenDataById(landCellAttr.cellID, ref landCellAttr);
	                        FarmManager.i.UpdateOneCellInfo(cellIdx, userID, addCoin4, addBindBone4);
	                    }
	                };
	                handler(cellIdx);
	                break;
            case "10":
                //延长土地期限
                cellIdx = json.GetSend<int>("fari");
                // The empty or all-zero expiry rule is the same as for unlocking. Unlike the other
                // cases, this one writes the date back without calling UpdateOneCellInfo.
                string earthBadTM1 = json.GetRecd<string>("farexp");
                handler = delegate(int index)
                {
                    if (FarmManager.userGurdenData.ContainsKey(cellIdx))
                    {
                        NoticeUi.iNote(LocalLang.Farm.success_add_power);
                        LandCellAttr landCellAttr = FarmManager.userGurdenData[cellIdx];
                        if (earthBadTM1 == string.Empty || earthBadTM1 == "0000-00-00 00:00:00")
                        {
                            landCellAttr.badTime = DateTime.Now.AddDays(30);
                        }
                        else
                        {
                            landCellAttr.badTime = CommonUtils.DateParse(earthBadTM1);
                        }
                        FarmManager.i.UpdateGurdenDataById(landCellAttr.cellID, ref landCellAttr);
                    }
                };
                handler(cellIdx);
                break;
		    // Commands not listed here get only the base handling.
		    default:
			    break;
		}
	}
	
	/// <summary>
	/// 农场CMD命令发送失败时回调
	/// </summary>
	/// <param name="json"></param>
	public override void DoFail(JSONObject json)
    {
		// Most failures only show a notice. Only the watering failure changes a cell.
		base.DoFail(json);
        string cmd = json.GetSend<string>("cmd");
        string userID = json.GetSend<string>("faru");
        switch (cmd)
        {
            case CMDConst.CMD_GET_USER_DATA:
                NoticeUi.iNote(LocalLang.Farm.fail_getData);
                break;
            case CMDConst.CMD_CONNTENT_EARTH:
                NoticeUi.iNote(LocalLang.Farm.fail_unlockEarth);
                break;
            case CMDConst.CMD_SOW:
                NoticeUi.iNote(LocalLang.Farm.fail_plant); //种植失败
                break;
            case CMDConst.CMD_WATER:
                // A failed watering is reported as already watered. Unless the stage is SEEDING or
                // HALF_MATURE, the cell is marked watered and redrawn.
                NoticeUi.iNote(LocalLang.Farm.already_water);
                int uindex = json.GetSend<int>("fari");
                Debug.Log("water fail");
                PostDelegate handler = delegate(int index)
                {
                    if (FarmManager.userGurdenData.ContainsKey(uindex))
                    {
                        // SEEDING and HALF_MATURE are the stages in which ParseTable can set
                        // isNeedWatered. In those stages the stored flags are left untouched.
                        if (FarmManager.userGurdenData[index].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_SEEDING
                            || FarmManager.userGurdenData[index].plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_HALF_MATURE)
                        {
                            return;
                        }
                        FarmManager.userGurdenData[index].plantInfo.isNeedWatered = false;
                        FarmManager.userGurdenData[index].plantInfo.isWatered = true;
                        FarmManager.i.UpdateOneCellInfo(index, userID);
                    }
                };

                handler(uindex);
                break;
            case CMDConst.CMD_BUG:
                NoticeUi.iNote(LocalLang.Farm.fail_bug);
                break;
            case CMDConst.CMD_COMPOST:
                NoticeUi.iNote(LocalLang.Farm.fail_fert);
                break;
            case CMDConst.CMD_PULL:
                NoticeUi.iNote(LocalLang.Farm.fail_remove);
                break;
            case CMDConst.CMD_HARVEST:
                NoticeUi.iNote(LocalLang.Farm.fail_harvest);
                break;
            // The literal "9" and "10" commands have their own failure notices.
            case "9":
                NoticeUi.iNote(LocalLang.Farm.fail_changeState);
                break;
            case "10":
                NoticeUi.iNote(LocalLang.Farm.fail_chargeEarth);
                break;
        }
    }

	#endregion

	/// <summary>
	/// 非CMD返回数据解析
	/// </summary>
	/// <param name="list"></param>
	/// <param name="userId"></param>
	public void ParseData(ArrayList list, string userId)
	{
		// Each element is cast to Hashtable by the foreach and parsed with ParseTable, the layout
		// that carries "farope" and "farexp".
		foreach (Hashtable table1 in list)
		{
			LandCellAttr land = ParseTable(table1);
			// For the player, each parsed cell is inserted or replaced in userGurdenData, keyed by
			// cellID. Cells missing from the list keep their old entries.
			if (userId == DataFactory.MyUserId)
			{
				if (FarmManager.userGurdenData.ContainsKey(land.cellID))
				{
					FarmManager.userGurdenData[land.cellID] = land;
				}
				else
				{
					FarmManager.userGurdenData.Add(land.cellID, land);
				}
			}
			else
			{
				// A visited user's first list creates that user's garden dictionary and a visit
				// timestamp. Every parsed cell then refreshes the timestamp.
				if (!FarmManager.vistUserGurdenDatas.ContainsKey(userId))
				{
					FarmManager.vistUserGurdenDatas.Add(userId, 
					                                   new Dictionary<int, LandCellAttr>());
					//记录被访问时的时间
					FarmManager.vistUserGurdenTime.Add(userId, DateTime.Now);
				}

				if (FarmManager.vistUserGurdenDatas[userId].ContainsKey(land.cellID))
				{
					FarmManager.vistUserGurdenDatas[userId][land.cellID] = land;
				}
				else
				{
					FarmManager.vistUserGurdenDatas[userId].Add(land.cellID, land);
				}
				FarmManager.vistUserGurdenTime[userId] = DateTime.Now;
			}
		}
	}
	
    /// <summary>
    /// 从CMD返回数据解析
    /// </summary>
    /// <param name="json"></param>
    /// <param name="userId"></param>
    public static void ParseDataNew(JSONObject json, string userId)
    {
        // A null json is ignored. The "fard" entry and its "farm_data_json" table are then read
        // without further checks.
        if (json == null) { return; }

        Hashtable mainHashtable = json.GetRecd<Hashtable>("fard");
        // Each key of "farm_data_json" except "flower" holds one cell's table, parsed by
        // ParseLandCell. The cell is stored under the parsed cellID, not under the key.
        Hashtable farm_data_json = mainHashtable.GetVal<Hashtable>("farm_data_json");

        //土地的数据
        foreach (string key in farm_data_json.Keys)
        {
            //鲜花数据另行解析
            if (key == "flower")
            {
                continue;
            }

            Hashtable table = farm_data_json.GetVal<Hashtable>(key);

            LandCellAttr land = ParseLandCell(table);
            
            if (userId == DataFactory.MyUserId)
            {
                //重置自己的农场数据
                FarmManager.userGurdenData[land.cellID] = land;
            }
            else
            {
                //如果是访问数据
                if (!FarmManager.vistUserGurdenDatas.ContainsKey(userId))
                {
                    //新建数据
                    FarmManager.vistUserGurdenDatas.Add(userId, 
                                                       new Dictionary<int, LandCellAttr>());
                    //记录被访问时的时间
                    FarmManager.vistUserGurdenTime.Add(userId, DateTime.Now);
                }

                // The indexer replaces or adds the cell, and the visit time moves to now on each
                // cell.
                FarmManager.vistUserGurdenDatas[userId][land.cellID] = land;
                FarmManager.vistUserGurdenTime[userId] = DateTime.Now;
            }
        }

        if (farm_data_json.ContainsKey("flower") && userId == DataFactory.MyUserId)
        {
            Hashtable flowerHashtable = farm_data_json.GetVal<Hashtable>("flower");
            // The flower totals are replaced, not merged, whenever the reply carries them. This
            // happens only when the data loaded belongs to the player.
            FarmManager.userFlowerData.Clear();
            foreach (string strIndex in flowerHashtable.Keys)
            {
                FarmManager.userFlowerData[strIndex] = flowerHashtable.GetVal<int>(strIndex);
            }
        }
    }

    /// <summary>
    /// 根据对应属性解析出土地信息（解析CMD返回数据）
    /// </summary>
    /// <param name="hash"></param>
    /// <returns></returns>
    public static LandCellAttr ParseLandCell(Hashtable hash)
    {
        // A fresh LandCellAttr is the result even for a null table, so callers always get an
        // object. Its plantInfo is filled in directly below.
        LandCellAttr landCell = new LandCellAttr();

        if (hash == null)
        { return landCell; }

        landCell.cellID = hash.GetVal<int>("fari");
        // Only a "fars" value of 1 counts as unlocked.
        landCell.isUnLocked = hash.GetVal<int>("fars") == 1 ? true : false;

        landCell.plantInfo.plantSid = hash.GetVal<string>("farit");
        landCell.plantInfo.plantNid = CommonUtils.ParseInt16(landCell.plantInfo.plantSid);

        // An empty or single-space "farit" means no plant. The id, number and name are cleared,
        // and stage, grow time and death time are not set.
        if (landCell.plantInfo.plantSid == string.Empty || landCell.plantInfo.plantSid == " ")
        {
            landCell.plantInfo.plantSid = string.Empty;
            landCell.plantInfo.plantNid = 0;
            landCell.plantInfo.plantName = string.Empty;
        }
        else
        {
            landCell.plantInfo.plantName = ItemMgr.i[landCell.plantInfo.plantSid].name;
            landCell.plantInfo.growStage = (GrowStage)hash.GetVal<int>("farst");

            //"opt_time": "2014-05-26 14:43:38"
            if (hash.ContainsKey("opt_time"))
            {
                // Grow time is computed only when "opt_time" is present, measured from that time
                // to BaseData.nowServerDateTime.
                landCell.lastOptionTime = hash.GetVal<DateTime>("opt_time");
                UpdatePlantGrowTime(landCell.plantInfo, BaseData.nowServerDateTime, landCell.lastOptionTime);
            }

            //"fardeath": "23 May 14:32:26"
            string strTm = hash.GetVal<string>("fardeath");
            landCell.plantInfo.dieTM = CommonUtils.DateParse(strTm);
        }

        return landCell;
    }

    /// <summary>
    /// 根据最后操作时间与当前时间相差的小时数计算PlantInfo中的成熟度
    /// </summary>
    /// <param name="plantInfo"></param>
    /// <param name="nowTime"></param>
    /// <param name="lastOptTime"></param>
    public static void UpdatePlantGrowTime(PlantInfo plantInfo, DateTime nowTime, DateTime lastOptTime)
    {
        // Nothing is changed for an empty plant id or one that ItemMgr has no data for. Stages not
        // listed in the switch also leave growTimeByHours as it was.
        if (plantInfo.plantSid == string.Empty)
        {
            return;
        }

        if(ItemMgr.i.HasntData(plantInfo.plantSid))
        {
            return;
        }

        // The total grow time in hours is maxGrowDays times 24. Each stage adds a fixed base share
        // of it and then the hours since the last operation, capped at 0.2 of the total.
        float fullGrowTime = ItemMgr.i[plantInfo.plantSid].maxGrowDays * 24;

        switch (plantInfo.growStage)
        {
            case GrowStage.PLANT_GROW_STAGE_SEEDING:
                plantInfo.growTimeByHours = 0;
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:     // 长到50%
                plantInfo.growTimeByHours = Mathf.Min((float)(nowTime - lastOptTime).TotalHours
                                                      , 0.2f * fullGrowTime);
                break;
            case GrowStage.PLANT_GROW_STAGE_HALF_MATURE:     // 50%
                // Example: maxGrowDays 5 gives 120 hours. With 10 hours elapsed this is 24 +
                // min(10, 24) = 34. With 30 hours elapsed the cap gives 24 + 24 = 48.
                plantInfo.growTimeByHours = 0.2f * fullGrowTime 
                    + Mathf.Min((float)(nowTime - lastOptTime).TotalHours, 0.2f * fullGrowTime);
                break;
            case GrowStage.PLANT_GROW_STAGE_TO_MATURE:       // 长到100%
                plantInfo.growTimeByHours = 0.4f * fullGrowTime
                    + Mathf.Min((float)(nowTime - lastOptTime).TotalHours, 0.2f * fullGrowTime);
                break;
            case GrowStage.PLANT_GROW_STAGE_MATURE:      // 100%
                plantInfo.growTimeByHours = 0.6f * fullGrowTime
                    + Mathf.Min((float)(nowTime - lastOptTime).TotalHours, 0.2f * fullGrowTime);
                break;
            case GrowStage.PLANT_GROW_STAGE_HARVEST:     // 收获阶段
                // In the harvest stage the elapsed hours are not capped, so the value keeps
                // growing past 0.8 of the total.
                plantInfo.growTimeByHours = 0.8f * fullGrowTime
                    + (float)(nowTime - lastOptTime).TotalHours;
                break;
            case GrowStage.PLANT_GROW_STAGE_DIE:
                plantInfo.growTimeByHours = 0;
                break;
        }

    }
	
	/// <summary>
	/// 根据对应属性解析出土地信息（非CMD命令操作返回）
	/// </summary>
	/// <param name="table"></param>
	/// <returns></returns>
	public static LandCellAttr ParseTable(Hashtable table)
	{
		// This builds a cell from the list layout, then reclassifies growing stages by the local
		// clock and reads care history from "farope".
		LandCellAttr landCell = new LandCellAttr();
		//LandCell
		landCell.cellID = table.GetVal<int>("fari");
		// Here "fars" is read as a bool, while ParseLandCell compares it with 1.
		landCell.isUnLocked = table.GetVal<bool>("fars");
		string strTm = table.GetVal<string>("farexp");

		// An empty, null or all-zero "farexp" gives a lease of 30 days from now.
		if (strTm == string.Empty 
		    || strTm == "0000-00-00 00:00:00" 
		    || strTm == null)
		{
			landCell.badTime = DateTime.Now.AddDays(30);
		}
		else
		{
			landCell.badTime = CommonUtils.DateParse(strTm);
		}
		//PlantInfo
		landCell.plantInfo.plantSid = table.GetVal<string>("farit");
		landCell.plantInfo.plantNid = CommonUtils.ParseInt16(landCell.plantInfo.plantSid);
		switch (landCell.plantInfo.plantSid)
		{
			case "":
			case " ":
				landCell.plantInfo.plantSid = string.Empty;
				landCell.plantInfo.plantNid = 0;
				landCell.plantInfo.plantName = string.Empty;
				break;
			default:
				landCell.plantInfo.plantName = ItemMgr.i[landCell.plantInfo.plantSid].name;
				break;
		}

		//以下几项需特别处理
		landCell.plantInfo.growStage = (GrowStage)table.GetVal<int>("farst");
		string strFardeath = table.GetVal<string>("fardeath");
		// An all-zero "fardeath" sets the death time to now.
		if(strFardeath == "0000-00-00 00:00:00")
		{
			landCell.plantInfo.dieTM = DateTime.Now;
		}
		else
		{
			landCell.plantInfo.dieTM = CommonUtils.DateParse(strFardeath);
		}
		switch(landCell.plantInfo.growStage)
		{
			case GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE:			
				// dieTime1 is the death time moved back by maxDieDays[0] days. Example: death in 3
				// days with maxDieDays[0] = 2 gives dieTime1 one day ahead, so the stage stays
				// TO_HALF_MATURE and badTime becomes that day.
				DateTime dieTime1 = landCell.plantInfo.dieTM.AddDays(-1 * ItemMgr.i[landCell.plantInfo.plantSid].maxDieDays[0]);

				// A death time already past turns the plant into DIE regardless of its stage from
				// the server.
				if(DateTime.Now > landCell.plantInfo.dieTM)
				{//当前时间大于死亡时间  种子死亡
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_DIE;
					landCell.plantInfo.badTime = DateTime.Now;
				}
				else if(dieTime1 > DateTime.Now)
				{	// 当前时间小于死亡时间，同时距离成熟度低于50%    半成熟度时间
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE;
					landCell.plantInfo.badTime = landCell.plantInfo.dieTM.AddDays(-1 * ItemMgr.i[landCell.plantInfo.plantSid].maxDieDays[0]);
				}
				else if(dieTime1 < DateTime.Now)
				{ //当前时间小于死亡时间，同时距离成熟度大于50%
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_HALF_MATURE;
					landCell.plantInfo.badTime = landCell.plantInfo.dieTM;
				}
				break;
			case GrowStage.PLANT_GROW_STAGE_TO_MATURE:
				// The same split applies with maxDieDays[1] for the TO_MATURE stage.
				DateTime dieTime2 = landCell.plantInfo.dieTM.AddDays(-1 * ItemMgr.i[landCell.plantInfo.plantSid].maxDieDays[1]);
				
				if(DateTime.Now > landCell.plantInfo.dieTM)
				{
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_DIE;
					landCell.plantInfo.badTime = DateTime.Now;
				}
				else if( dieTime2 > DateTime.Now)
				{
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_TO_MATURE;
					landCell.plantInfo.badTime = landCell.plantInfo.dieTM.AddDays(-1 * ItemMgr.i[landCell.plantInfo.plantSid].maxDieDays[1]);
					break;
				}
				else if(dieTime2 < DateTime.Now)
				{
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_MATURE;
					landCell.plantInfo.badTime = landCell.plantInfo.dieTM;
					
					//此种情况需要设置成熟
					landCell.plantInfo.isWatered = true;
					landCell.plantInfo.isFertilized = true;
                    landCell.plantInfo.isInsects = true;
				}
				break;
			default:
				// Every other stage gets a badTime of now, which also anchors the care windows
				// below.
				landCell.plantInfo.badTime = DateTime.Now;
				break;
		}

		if(landCell.plantInfo.plantSid != string.Empty && landCell.plantInfo.plantSid != " ")
		{

			// The care windows are measured back from badTime in days. Example: maxGrowDays 10
			// gives insects from badTime minus 1 day to badTime, and fertilizing from minus 4 days
			// to minus 2 days.
			landCell.plantInfo.insectsTMBegin = landCell.plantInfo.badTime.AddDays(ItemMgr.i[landCell.plantInfo.plantSid].maxGrowDays * -0.1f);
			landCell.plantInfo.insectsTMEnd = landCell.plantInfo.badTime;
		
			landCell.plantInfo.fertilizeTMBegin = landCell.plantInfo.badTime.AddDays(ItemMgr.i[landCell.plantInfo.plantSid].maxGrowDays * -0.4f);
			landCell.plantInfo.fertilizeTMEnd = landCell.plantInfo.badTime.AddDays(ItemMgr.i[landCell.plantInfo.plantSid].maxGrowDays * -0.2f);	
		}
		else
		{
			// Without a plant, all four window bounds collapse to now.
			landCell.plantInfo.insectsTMBegin = DateTime.Now;
			landCell.plantInfo.insectsTMEnd = DateTime.Now;
			landCell.plantInfo.fertilizeTMBegin = DateTime.Now;
			landCell.plantInfo.fertilizeTMEnd = DateTime.Now;
		}

		//农田操作记录：浇水,施肥,捉虫
		string tmpDsc = table.GetVal<string>("farope");

		// "farope" must hold three comma-separated "a_b" pairs: water, fertilize, bugs. Any other
		// count resets the plant to SEEDING with no care done.
		string[] values = tmpDsc.Split(',');

		Debug.Log("_________________[cellid]:" + landCell.cellID + "___________________" + tmpDsc);
		switch (values.Length)
		{
			case 3: 
				string[] waters = values[0].Split('_');
			    if (waters.Length == 2)
			    {
			        // A water pair of "1_1" means watered. "1_0" counts as watered only in
			        // TO_HALF_MATURE.
			        if (waters[0] == "1" && waters[1] == "1")
			        {
			            landCell.plantInfo.isWatered = true;
			        }
			        else if (waters[0] == "1" && waters[1] == "0")
			        {
                        if (landCell.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_TO_HALF_MATURE)
                        {
                            landCell.plantInfo.isWatered = true;
                        }
                        else
                        {
                            landCell.plantInfo.isWatered = false;
                        }
			        }
					else if(waters[0] == "0" && waters[1] == "0")
			        {
						// A water pair of "0_0" resets to SEEDING and clears the flags. The break
						// leaves the switch, so the fertilize and bug pairs are not read.
						landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_SEEDING;
						landCell.plantInfo.isWatered = false;
						landCell.plantInfo.isFertilized = false;
						landCell.plantInfo.isInsects = false;
						break;
					}
			        else
			        {
			            // Any other two-part water value marks the plant dead. Parsing still
			            // continues with the other two pairs, which can set flags again.
			            landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_DIE;
			            landCell.plantInfo.isWatered = false;
                        landCell.plantInfo.isFertilized = false;
                        landCell.plantInfo.isInsects = false;
			        }
			    }
			    else
			    {
					// A water entry that does not split into exactly two parts resets to SEEDING
					// and, as with "0_0", skips the other pairs.
					landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_SEEDING;
					landCell.plantInfo.isWatered = false;
					landCell.plantInfo.isFertilized = false;
					landCell.plantInfo.isInsects = false;
					break;
			    }

				string[] manures = values[1].Split('_');
			    if (manures.Length == 2)
			    {
			        // "1_1" adds 2 to the care count and "1_0" adds 1 unless the stage is
			        // TO_MATURE. Any other pair except "0_0" adds 1. The bug pair below follows
			        // the same rules.
			        if (manures[0] == "1" && manures[1] == "1")
			        {
			            landCell.plantInfo.isFertilized = true;
			            landCell.plantInfo.iCareCount += 2;
			        }
			        else if (manures[0] == "1" && manures[1] == "0")
			        {
			            if (landCell.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_TO_MATURE)
			            {
			                landCell.plantInfo.isFertilized = false;
			            }
			            else
			            {
                            landCell.plantInfo.isFertilized = true;
			                landCell.plantInfo.iCareCount += 1;
			            }
			        }
                    else if(manures[0] == "0" && manures[1] == "0")
                    {
                        landCell.plantInfo.isFertilized = false;
                    }
			        else
			        {
			            landCell.plantInfo.isFertilized = true;
                        landCell.plantInfo.iCareCount += 1;
			        }
			    }
			    else
			    {
			        landCell.plantInfo.isFertilized = false;
			    }

				string[] bugs = values[2].Split('_');
			    if (bugs.Length == 2)
			    {
			        // Example: "1_1,1_0,0_0" at stage MATURE gives watered, fertilized with care
			        // count +1, and no bug care.
			        if (bugs[0] == "1" && bugs[1] == "1")
			        {
			            landCell.plantInfo.isInsects = true;
			            landCell.plantInfo.iCareCount += 2;
			        }
			        else if (bugs[0] == "1" && bugs[1] == "0")
			        {
                        if (landCell.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_TO_MATURE)
                        {
                            landCell.plantInfo.isInsects = false;
                        }
                        else
                        {
                            landCell.plantInfo.isInsects = true;
                            landCell.plantInfo.iCareCount += 1;
                        }
			        }
                    else if (bugs[0] == "0" && bugs[1] == "0")
                    {
                        landCell.plantInfo.isInsects = false;
                    }
			        else
			        {
			            landCell.plantInfo.isInsects = true;
			            landCell.plantInfo.iCareCount += 1;
			        }
			    }
			    else
			    {
			        landCell.plantInfo.isInsects = false;
			    }
			    break;
		    default: 
				landCell.plantInfo.growStage = GrowStage.PLANT_GROW_STAGE_SEEDING;
				landCell.plantInfo.isWatered = false;
				landCell.plantInfo.isFertilized = false;
				landCell.plantInfo.isInsects = false;
				break;
		}

		// The need flags are derived last, from the final stage and care flags. Watering is needed
		// only in SEEDING or HALF_MATURE.
		landCell.plantInfo.isHarvested = table.GetVal<bool>("fissh");
		landCell.plantInfo.isNeedWatered = ((!landCell.plantInfo.isWatered)
		                                        &&(landCell.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_SEEDING
		                                           ||(landCell.plantInfo.growStage == GrowStage.PLANT_GROW_STAGE_HALF_MATURE)))? true : false;

		// Insect and fertilizer needs also depend on plantInfo.inInsectsDuration and
		// inFertilizeDuration, which read the windows set above.
		landCell.plantInfo.isNeedInsects = (!landCell.plantInfo.isInsects && landCell.plantInfo.inInsectsDuration) ? true : false;
		landCell.plantInfo.isNeedFertilize = (!landCell.plantInfo.isFertilized && landCell.plantInfo.inFertilizeDuration) ? true : false;
        // The buy condition is looked up in FarmManager.BuyConditions by the parsed cellID.
        landCell.buyCondtion = FarmManager.BuyConditions[landCell.cellID];
	    return landCell;
	}
}
