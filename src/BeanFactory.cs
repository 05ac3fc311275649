/*
 * Finds the handler for each reply kind named by the "m" field: makers maps a kind string to a
 * function that produces its handler, and actions caches what each function returned, keyed by
 * kind. GetAction checks the cache first and runs the maker only on a miss, so a kind keeps one
 * handler until LogoutGC empties the cache. Several makers hand back a shared manager through its
 * i or Instance property instead of building a new object, so clearing the cache only drops the
 * references for those kinds.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The action that handles the replies of each message kind ("m"), one instance each.
/// </summary>
public class BeanFactory {

	/// <summary>
	/// ACTTYPE_MONEY and ACTTYPE_PAY each build their own PayAction, because the cache is keyed by
	/// kind, not by handler type.
	/// </summary>
	private static readonly Dictionary<string, Func<AbstractBaseAction>> makers = new Dictionary<string, Func<AbstractBaseAction>>() {
		{ ProtocolConstants.ActType.ACTTYPE_LOGIN_CMD, () => new LoginAction() },
		{ ProtocolConstants.ActType.ACTTYPE_POLLER, () => new PollerAction() },
		{ ProtocolConstants.ActType.ACTTYPE_USER_DATA, () => new UserDataAction() },
		{ ProtocolConstants.ActType.ACTTYPE_USER, () => ParkMgr.i },
		{ ProtocolConstants.ActType.BEAUTY_PARK, () => new BeautyParkAction() },
		{ ProtocolConstants.ActType.ACTTYPE_SHOP, () => ShopMgr.i },
		{ ProtocolConstants.ActType.ACTTYPE_DOG, () => new DogAction() },
		{ ProtocolConstants.ActType.ACTTYPE_BAG, () => new BagAction() },
		{ ProtocolConstants.ActType.ACTTYPE_COIN, () => new CoinAction() },
		{ ProtocolConstants.ActType.ACTTYPE_USER_PROP, () => new UserPropAction() },
		{ ProtocolConstants.ActType.ACTTYPE_PACKAGE, () => new PackageAction() },
		{ ProtocolConstants.ActType.ACTTYPE_MONEY, () => new PayAction() },
		{ ProtocolConstants.ActType.ACTTYPE_PAY, () => new PayAction() },
		{ ProtocolConstants.ActType.ACTTYPE_ACHIEVE, () => AchieveManager.i },
		{ ProtocolConstants.ActType.ACTTYPE_MSG, () => MsgManager.Instance },
		{ ProtocolConstants.ActType.ACTTYPE_EXP, () => new ExpAction() },
		{ ProtocolConstants.ActType.ACTTYPE_PHB, () => CPhbDataMgr.i },
		{ ProtocolConstants.ActType.ACTTYPE_NOTICE_USER, () => NoticeMgr.i },
		{ ProtocolConstants.ActType.ACTTYPE_EMAIL, () => NoticeMgr.i },
		{ ProtocolConstants.ActType.ACTTYPE_BATTLE_MSG, () => ClientBattleManager.i },
		{ ProtocolConstants.ActType.ACTTYPE_BATTLE_RECD_MSG, () => ClientBattleManager.i },
		{ ProtocolConstants.ActType.ACTTYPE_MARKET, () => MarketMgr.i },
		{ ProtocolConstants.ActType.ACTTYPE_AUCTION_STREET, () => AuctionStreetMgr.i },
		{ ProtocolConstants.ActType.ACTTYPE_QQ, () => new QQAction() },
		{ ProtocolConstants.ActType.ACTTYPE_SETTLE, () => new SettleAction() },
		{ ProtocolConstants.ActType.ACTTYPE_RWD, () => new RwdAction() },
		{ ProtocolConstants.ActType.ACTTYPE_SHIT, () => new ShitAction() },
		{ ProtocolConstants.ActType.ACTTYPE_TASK, () => new TaskAction() },
		{ ProtocolConstants.ActType.ACTTYPE_GIFT, () => new GiftAction() },
		{ ProtocolConstants.ActType.ACTTYPE_INTER, () => new InterAction() },
		{ ProtocolConstants.ActType.ACTTYPE_GAME, () => new LittleGameAction() },
		{ ProtocolConstants.ActType.ACTTYPE_LOTTERY, () => new LotteryMsgReceive() },
		{ ProtocolConstants.ActType.ACTTYPE_TREE, () => new TreeAction() },
		{ ProtocolConstants.ActType.ACTTYPE_FAMILY_LIST, () => new FamilyListAction() },
		{ ProtocolConstants.ActType.ACTTYPE_FAMILY_PEOPLE, () => new FamilyPeopleAction() },
		{ ProtocolConstants.ActType.ACTTYPE_FAMILY_MSG, () => new FamilyMsgAction() },
		{ ProtocolConstants.ActType.ACTTYPE_FAMILY_POST, () => new FamilyPostAction() },
		{ ProtocolConstants.ActType.ACTTYPE_FARM_MSG_NEW, () => new FarmMsgAction() },
		{ ProtocolConstants.ActType.TIMELIMIT_ACTIVITY, () => new TimelimitActivityAction() },
		{ ProtocolConstants.ActType.CHILDREN_ACTIVITY_REGISTER, () => new ChildrenRegisterAction() },
	};
	/// <summary>
	/// Filled lazily by GetAction; only kinds listed in makers ever get an entry here.
	/// </summary>
	private static readonly Dictionary<string, AbstractBaseAction> actions = new Dictionary<string, AbstractBaseAction>();

	/// <summary>The action for a message kind, made on first use; null for a kind that has none.</summary>
	public static AbstractBaseAction GetAction(string msg) {
		AbstractBaseAction a;
		// A null kind cannot be a dictionary key, so it is answered before any lookup.
		if (msg == null) return null;
		// A cached null is skipped, so a maker that returned null is run again on the next call
		// instead of sticking.
		if (actions.TryGetValue(msg, out a) && a != null) return a;
		Func<AbstractBaseAction> make;
		// Unknown kinds return null and leave the cache untouched.
		if (!makers.TryGetValue(msg, out make)) return null;
		a = make();
		// Indexer assignment rather than Add, so it overwrites a null stored by an earlier call.
		actions[msg] = a;
		return a;
	}

	/// <summary>Forgets the actions made, so each is made again after a logout.</summary>
	public static void LogoutGC() { actions.Clear(); }

} // BeanFactory
