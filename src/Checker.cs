/*
 * Lazily created singleton that gates startup in three stages. Stage one: login, load and parse
 * callbacks each set a flag, and once all three are set ChkPrep calls Global.i.AdoptDog. Stage
 * two: AdoptOk leads to Global.i.LoadScene. Stage three: ref, ui and house callbacks lead to
 * Global.i.EnterScene. Within a stage the callbacks may arrive in any order. Each check also calls
 * LoadUi.GoFaster. LogoutGC drops the instance, so the next access starts with all flags false.
 */
using UnityEngine;

public class Checker {
	
	private bool isLogin, isLoad, isParse;
	private bool isAdopt, isRef, isUi, isHouse;

	private static Checker _i;
	private Checker() {}
	public static Checker i { get { if (_i == null) _i = new Checker(); return _i; } }
    public static void LogoutGC() { _i = null; }

	public void LoginOk() {
		Debug.Log("[Checker.LoginOk]");
		// The alert appears only when LoginUi.isSwitch and the SwithPlat platform check both hold.
		// It shows nickname, level and last login time.
		if (LoginUi.isSwitch && SwithPlat.IsHuaWei()) TipDlg.i.AlertMsg(string.Format(LocalLang.GAME_INFO, DataFactory.MyUserData.NickName, DataFactory.MyUserData.level, CommonUtils.GetFormatDate(UserData.LastLoginTime, "yyyy-MM-dd HH:mm:ss")));
		isLogin = true;
		ChkPrep();
	} // LoginOk
	public void LoadOk() {
		Debug.Log("[Checker.LoadOk]");
		isLoad = true;
		ChkPrep();
	} // LoadOk
	public void ParseOk() {
		Debug.Log("[Checker.ParseOk]");
		isParse = true;
		ChkPrep();
	} // ParseOk
	private void ChkPrep() {
		LoadUi.i.GoFaster(); // speed up progress time
		if (isLogin && isLoad && isParse) {
			Debug.Log("[Checker.ChkPrep] Preparation is ok and start to adopt puppy.");
			// Flags are cleared before AdoptDog, so stray repeat callbacks cannot trigger adoption
			// again until all three arrive anew.
			isLogin = isLoad = isParse = false;
			Global.i.AdoptDog();
		} // pre prepair 
	} // ChkPrep
	
	public void AdoptOk() {
		Debug.Log("[Checker.AdoptOk]");
		isAdopt = true;
		ChkAdopt();
	} // AdoptOk
	private void ChkAdopt() {
		if (LoadUi.i != null) LoadUi.i.GoFaster();
		if (isAdopt) {
			Debug.Log("[Checker.ChkAdopt] Puppy is ok and start to load scene.");
			isAdopt = false;
			Global.i.LoadScene();
		} // adopt
	} // ChkAdopt

	public void RefOk() {
		Debug.Log("[Checker.RefOk]");
		isRef = true;
		ChkScene();
	} // RefOk
	public void UiOk() {
		Debug.Log("[Checker.UiOk]");
		isUi = true;
		ChkScene();
	} // UiOk
	public void HouseOk() {
		Debug.Log("[Checker.HouseOk]");
		isHouse = true;
		ChkScene();
	} // HouseOk
	private void ChkScene() {
		if (LoadUi.i != null) LoadUi.i.GoFaster();
		if (isRef && isUi && isHouse) {
			Debug.Log("[Checker.ChkScene] Scenes is ok and start to enter game.");
			isRef = false;
			isUi = false;
			isHouse = false;
			Global.i.EnterScene();
		} // scenes
	} // ChkScene

} // Checker
