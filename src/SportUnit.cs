using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One stacked section of the stadium; Upd refills its props, ad boards and viewer textures for the
/// section index held in updCnt.
/// </summary>
public class SportUnit : MonoBehaviour {

	public Transform[] boards; // propBoards and decorate board
	public Transform seat1, seat2, seat3, seat4;
	public Transform race;
	public Transform viewerDad;

	public Texture2D raceTt;
	public Texture2D raceTtN;
	public List<PropGroup> groups;
	public Transform[] viewers;
	public string adTtPath;
	
	public int updCnt, adNum; // unitNum from 0, advertisement board number from 1

	public void Awake() {
		_Start();
	} // Get things that don't need to regenerate.
	
	private void _Start() {
		groups = new List<PropGroup>();
		// GetComponentsInChildren also returns viewerDad itself, which is why the viewer loop
		// skips it. Inactive viewers are included too.
		viewers = viewerDad.GetComponentsInChildren<Transform>(true);
	} // _Start
	
	public void Init() {
		Upd(0, 1);
		Tool.ActComp(true, viewerDad);
	} // Init
	
	public void Upd() {
		// Continues from the current unit's counters, which that unit already moved past its own
		// section and ad boards.
		Upd(Sport.i.currUnit.updCnt, Sport.i.currUnit.adNum);
	} // Update
	
	private void Upd(int _updCnt, int _adNum) {
		updCnt = _updCnt; adNum = _adNum;
		name = updCnt.ToString(); // unitCnt from 0

		// Start create props.
		Tool.Destroy(groups);
		groups.Clear();
		// Bottom of this section. For example, updCnt 3 with unitH 10 gives 30.
		float minY = updCnt * Sport.i.unitH;
		while (true) {
			PropData data = SportMgr.i.GetProp();
			if (data == null) break;
			PropType type = data.type;
			float relH = data.midH - minY;
			// A prop above the section top is not passed, so the next section picks it up. For
			// example, midH 45 gives relH 15, which is more than 10.
			if (relH > Sport.i.unitH) break;
			PropGroup go = Sport.i.BldPropGroup(type.name, this, relH + type.offset);
			go.Init(data);
			NGUITools.SetActive(go.gameObject, true);
			groups.Add(go);
			SportMgr.i.PassProp(); // pass for go to next data
		} // while for props

		// Start create texture.
		foreach (Transform board in boards) board.GetComponent<Renderer>().material.mainTexture = BldAdTt();

		// Start create viewers.
		int cnt = Sport.i.viewerTts.Count;
		int start = Tool.Rdm(cnt);
		int jump;
		while (true) {
			jump = Tool.Rdm(6); // 0~5
			// Jump 1 is always accepted. Jump 0 is accepted only when the start texture is not
			// noneTt, and it gives every viewer the same clothes. Jumps 2 to 5 are accepted only
			// when cnt is not a multiple of them.
			if (jump == 1 
			    || jump == 0 && Sport.i.viewerTts[start] != DarkUi.i.noneTt  // switch clothes
			    || jump != 0 && cnt % jump != 0 // if trip and cnt can't divide by jump, jump!
			    ) break;
		} // while get jump
		foreach (Transform viewer in viewers) {
			if (viewer == viewerDad) continue;
			// Wrap the index back into range. For example, with cnt 7, start 6 and jump 3, the
			// next index 9 becomes 2.
			int tmp = start - cnt;
			if (tmp > -1) start = tmp;
			viewer.GetComponent<Renderer>().material.mainTexture = Sport.i.viewerTts[start];
			start += jump;
		} // for viewers

		// Add data.
		updCnt++;
	} // _Upd

	private Texture2D BldAdTt() {
		Texture2D rtn = Store.i.GetRes<Texture2D>(adTtPath + adNum); // proper file name from 1
		if (rtn == null) {
			Debug.Log("[SportUnit.BldAdTt] Get last advertisement board texture and goto loop.");
			// A missing file 1 ends the recursion with a fallback and leaves adNum at 1. Any later
			// missing number restarts the loop at 1.
			if (adNum == 1) { // error, because first file of advertisement board is none 
				Debug.LogWarning("[SportUnit.BldAdTt] First advertisement board texture is none.");
				return Sport.i.blueTt; // what ever
			} else {
				adNum = 1; // loop
			} // goto loop
			return BldAdTt();
		} // not exists
		adNum++; // next
		return rtn;
	} // BldAdTt

	/// <summary>
	/// Writes sharedMaterial, so every renderer using these materials changes. Festival takes
	/// priority over day and night. Also sets adTtPath, which Upd reads for the ad boards.
	/// </summary>
	public void Dress() {
		if (Constants.isFest) {
			// seat
			seat1.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("sport/seat1");
			seat2.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("sport/seat2");
			seat3.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("sport/seat3");
			seat4.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("sport/seat4");
			// race
			race.GetComponent<Renderer>().sharedMaterial.mainTexture = Store.i.GetFestTt("sport/race");
			// ad
			adTtPath = "updImg/ad/sportBoardF";
		}
		else if (Global.i.isDay) {
			// seat
			seat1.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.purpleTt;
			seat2.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.purpleTtD;
			seat3.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.blueTt;
			seat4.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.blueTtD;
			// race
			race.GetComponent<Renderer>().sharedMaterial.mainTexture = raceTt;
			// ad
			adTtPath = "updImg/ad/sportBoardD";
		} else {
			// seat
			seat1.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.purpleTt;
			seat2.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.purpleTtD;
			seat3.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.blueTt;
			seat4.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.blueTtD;
			// race
			race.GetComponent<Renderer>().sharedMaterial.mainTexture = raceTtN;
			// ad
			adTtPath = "updImg/ad/sportBoardN";
		}
		foreach (Transform board in boards) board.GetComponent<Renderer>().sharedMaterial.mainTexture = Sport.i.blueTt; // default board
	} // Dress

	public void Gc() { } // duplicate with groups
	
} // SportUnit
