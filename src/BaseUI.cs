/*
 * Holds UI name constants and a static table of values keyed by scene name. LoadLevel consults
 * this table before loading a scene. RemoveData and LogoutGC drop entries, so a later LoadLevel
 * for that scene loads it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class BaseUI : MouseUi {

	public const string ICON_DATA_VIEW_UI = "IconDataViewUI";
	public const string ICON_VIEW_TIER = "IconViewTier";

    public const string TASK_COM_UI = "TaskComUI";
    public const string SETTLE_UI = "SettleUI";
    public const string NEWS_UI = "NewsUI";
    public const string NEW_MSG_UI = "NewMsgUI";
    public const string CENTER_UI = "CenterUI";
    public const string INFO_UI = "InfoUI";
    public const string OPT_UI = "OptUI";
    public const string GIFT_UI = "GiftUI";
    public const string INTER_UI = "InterUI";
	public const string GG_UI = "GGUI";
	public const string RWD_UI = "RwdUI";
	public const string BABY_UI = "BabyUI";
	public const string PHB_UI = "PhbUI";
    public const string BEAUTY_UI = "BeautyUI";
    public const string AD_UI = "AdUi";

    /// <summary>
    /// Static, so entries outlive any single BaseUI instance until RemoveData or LogoutGC clears
    /// them.
    /// </summary>
    public static Dictionary<string, object[]> pVals = new Dictionary<string, object[]>();
	public static void LoadLevel(string sence) {
		// A non-empty array stored for the scene skips loading; a missing key, a null entry or an
		// empty array all fall through to Native.i.LoadLv.
		if (pVals.ContainsKey(sence) && pVals[sence] != null && pVals[sence].Length > 0) {
			return;
		}
		Native.i.LoadLv(sence);
	}

    public void RemoveData(string sence) {
        if (pVals.ContainsKey(sence)) pVals.Remove(sence);
    }
    public static void LogoutGC() { pVals.Clear(); }

} // BaseUI
