/*
 * Lays out and fills a row of house slots for one of two locales, chosen in Awake from
 * BeautyPark.loc: a three-slot park view, or a nine-slot beauty view whose players and chairs are
 * cloned from templates. Init or UpdRoom takes a starting id, which sets the window minId..maxId.
 * Each slot is then filled from BeautyParkMgr data or hidden. The rooms, users and nums arrays run
 * in parallel, indexed by slot position. Refresh re-reads the same window without moving it, and
 * Gc hands each room's dog and skin to DogMgr.GcButyDog.
 */
using UnityEngine;

public class BeautyParkUnit : MonoBehaviour {

	public Transform byPass;

    public const int ROOM_CNT = 3;
    public const int ROOM_H_CNT = 1;
    public const int B_ROOM_CNT = 9;
    /// <summary>
    /// Index of the slot that keeps the bPlayer template itself, the middle of nine.
    /// </summary>
    public const int B_ROOM_H_CNT = 4;

    /// <summary>
    /// Horizontal spacing between beauty-view player slots; slot i sits B_ROOM_H * (B_ROOM_H_CNT -
    /// i) from the template.
    /// </summary>
    public const float B_ROOM_H = 111;

    public BeautyParkUnitRoom[] rooms;
    public TextMesh[] nums;
    public Transform bChair;
    public BeautyParkUnitRoom bPlayer;
    public Transform[] bChairs;
    public Texture2D[] bChairTts;
    public User[] users;
    public NbType type;

    /// <summary>
    /// Inclusive bounds of the id window currently shown; UpdPark and UpdBeauty set them, and
    /// UpdRoom() and Refresh read them.
    /// </summary>
    public int minId;
    public int maxId;

    /// <summary>
    /// Layout runs in Awake so the slot arrays exist before Init or UpdRoom is called; any other
    /// locale leaves the arrays as assigned in the inspector.
    /// </summary>
    public void Awake() {
        _Start();
    }

	void _Start(){
		switch (BeautyPark.loc) {
		case Locale.BeautyPark:
            StartPark();
			break;
		case Locale.Buty:
            StartBeauty();
			break;
		}
	}
    void StartPark() {
        // The park view uses the rooms array set in the inspector; only users is sized here, one
        // entry per slot.
        users = new User[ROOM_CNT];
        foreach (var t in nums) {
            t.font = Global.i.font;
        }
        // Chairs already assigned are reused; otherwise 23 are built around the bChair template,
        // which stays in the middle slot (index 11).
        if (bChairs != null && bChairs.Length > 0) {
            Tool.ActComp(true,bChairs);
        } else {
            const int chairNumCts = 23;
            const float chairTrans = 25.8f;
            bChairs = new Transform[chairNumCts];
            var chairHnt = bChairs.Length / 2;
            for (var i = 0; i < bChairs.Length; i++) {
                var trans = bChair;
                if (i != chairHnt) {
                    // Example: i = 0 gives offy = 11, a copy named Chair11 shifted 25.8 * 11 =
                    // 283.8; i = 22 gives Chair-11 at -283.8.
                    int offy = chairHnt - i;
                    trans = Tool.Inst(trans);
                    trans.name = "Chair" + offy;
                    Tool.CompX(trans, chairTrans * offy);
                }
                bChairs[i] = trans;
            }
        }
    }
    void StartBeauty() {
        Tool.ActComp(false, this);
        Tool.ActComp(true, bChair, bPlayer);
        gameObject.active = true;
        users = new User[B_ROOM_CNT];
        rooms = new BeautyParkUnitRoom[B_ROOM_CNT];
        for (var i = 0; i < B_ROOM_CNT; i++) {
            var trans = bPlayer;
            if (i != B_ROOM_H_CNT) {
                // Example: i = 0 gives offy = 4 and a copy named Player4 offset 111 * 4 = 444; i =
                // 8 gives Player-4 at -444.
                var offy = B_ROOM_H_CNT - i;
                trans = Tool.Inst(trans);
                trans.name = "Player" + offy;
                Tool.CompX(trans, B_ROOM_H * offy);
            }
            trans.tktNum.font = Global.i.font;
            rooms[i] = trans;
        }
        if (bChairs.Length > 0) {
            Tool.ActComp(true, bChairs);
        } else {
            // The beauty view uses a wider row: 33 chairs, with index 16 kept as the template,
            // spaced 29.7 apart.
            const int chairNumCts = 33;
            const float chairTrans = 29.7f;
            bChairs = new Transform[chairNumCts];
            var chairHnt = bChairs.Length / 2;
            for (var i = 0; i < bChairs.Length; i++) {
                var trans = bChair;
                if (i != chairHnt) {
                    int offy = chairHnt - i;
                    trans = Tool.Inst(trans);
                    trans.name = "Chair" + offy;
                    Tool.CompX(trans, chairTrans * offy);
                }
                bChairs[i] = trans;
            }
        }
    }
    public void Init(int roomId) {
        UpdType(NbType.Curr);
        UpdRoom(roomId);
    }
    /// <summary>
    /// Returns whether the type changed, so callers can skip a reload when it did not.
    /// </summary>
    public bool TryUpd(NbType t) {
        if (type == t) {
            return false;
        }
        UpdType(t);
        return true;
    }
    public void UpdType(NbType t) {
        type = t;
        // Renames the GameObject to the type name.
        name = t.ToString();
    }
    public void UpdRoom() {
        // Outside the park locale, Prev pages reload from the top of the current window and other
        // types reload from the bottom. The park locale always reloads from the bottom.
        UpdRoom(BeautyPark.loc != Locale.BeautyPark && type == NbType.Prev ? maxId : minId);
    }
    /// <summary>
    /// Only the park locale is handled; for any other locale this does nothing.
    /// </summary>
    public void UpdRoom(int id) {
		switch (BeautyPark.loc) {
		case Locale.BeautyPark:
                UpdPark(id);
			break;
		}
	}
    private void UpdPark(int id) {
        DressLamp();

        // Example: id = 10 sets the window to 10..12 and fills slots 0, 1, 2 with houses 10, 11,
        // 12.
        minId = id;
        maxId = id + ROOM_CNT - 1;

        for (var r = 0; r < ROOM_CNT; r++) {
            int houseId = id + r;
            int houseIdx = r;

            var houseData = BeautyParkMgr.i.GetBeautyHouseDataByHouseIdx(houseId);
            // A missing house, or a house without user data, hides the slot and moves on to the
            // next one.
            if (houseData == null) {
                rooms[houseIdx].name = "0";
                SetHouseState(houseIdx, false);
                continue;
            }

            var user = houseData.data;
            if (user == null) {
                rooms[houseIdx].name = "0";
                SetHouseState(houseIdx, false);
                continue;
            }

            // SetHouseState resets the name to "0", so it must run before the room name is set to
            // the house id below.
            SetHouseState(houseIdx, true);

            users[houseIdx] = user;

            var room = rooms[houseIdx];
            room.name = houseId.ToString();
            room.userId = user.sId;

            nums[houseIdx].text = user.sNum;
			
			if ( room.tktNum != null ) {
                // Two lines: the sign-up id, then the ticket count, each after its localized
                // label.
                var ticketText = LocalLang.BeautyPHBConst.APPLYID + ":" + houseData.signUpId + "\n" + "" + LocalLang.BeautyPHBConst.TICKET + ":" + houseData.tickets;
                room.tktNum.text = ticketText;
            }

            // Only live users get decoration, and a box is built into the room only when the user
            // has one.
            if ( user.state == UserState.Live ) {
                room.DecoratHouse(user);
                if ( user.isBox ) {
                    BeautyParkBoxDad.i.BldBox(user.boxId, room);
                }
            }
        }
    }
    /// <summary>
    /// Same fill as UpdPark, but for the existing window starting at minId, without calling
    /// DressLamp or changing minId and maxId.
    /// </summary>
    public void Refresh() {
        for (var r = 0; r < ROOM_CNT; r++) {
            var houseId = minId + r;
            var houseIdx = r;

            var houseData = BeautyParkMgr.i.GetBeautyHouseDataByHouseIdx(houseId);
            if (houseData == null) {
                SetHouseState(houseIdx, false);
                continue;
            }

            var user = houseData.data;
            if (user == null) {
                SetHouseState(houseIdx, false);
                continue;
            }

            SetHouseState(houseIdx, true);

            users[houseIdx] = user;

            var room = rooms[houseIdx];
            room.name = houseId.ToString();
            room.userId = user.sId;

            nums[houseIdx].text = user.sNum;
			
			if (room.tktNum != null) {
                var ticketText = LocalLang.BeautyPHBConst.APPLYID + ":" + houseData.signUpId + "\n" + "" + LocalLang.BeautyPHBConst.TICKET + ":" + houseData.tickets;
                room.tktNum.text = ticketText;
            }

            if (user.state == UserState.Live) {
                room.DecoratHouse(user);
                if (user.isBox) {
                    BeautyParkBoxDad.i.BldBox(user.boxId, room);
                }
            }
        }
    }

    private void SetHouseState(int idx, bool visible) {
        // Out-of-range indexes are ignored; the check uses rooms.Length only, so nums must have at
        // least as many entries.
        if (idx < 0 || idx >= rooms.Length) {
            return;
        }

        rooms[idx].m_light.gameObject.SetActive(visible);

        nums[idx].gameObject.SetActive(visible);

        rooms[idx].SetHouseState(visible);

        // Clears the room's name on every call; visible slots get their id name written afterwards
        // by the caller.
        rooms[idx].name = "0";
    }

    private void UpdBeauty(int id) {
        // Clears every slot first (users entry, name, built dog and active state), so slots not
        // refilled below stay empty.
        for (var r = 0; r < B_ROOM_CNT; r++) {
            users[r] = null;
            var room = rooms[r];
            room.name = "0";
            DogMgr.i.GcButyDog(room.bDog, room.bSkin);
            Tool.ActComp(false, room);
        }
        for (var ic = 0; ic < bChairs.Length; ic++) {
            // Chair textures cycle through the first three bChairTts entries, so that array needs
            // at least three.
            var texIdx = ic % 3;

            bChairs[ic].GetComponent<Renderer>().material.mainTexture = bChairTts[texIdx];
        }

        // Prev treats id as the right end of the window (id = 20 gives 12..20); otherwise id is
        // the left end (id = 20 gives 20..28).
        if (type == NbType.Prev) {
            minId = id - B_ROOM_CNT + 1;
            maxId = id;
        } else {
            minId = id;
            maxId = id + B_ROOM_CNT - 1;
        }
        for (var r = 0; r < B_ROOM_CNT; r++) {
            int uId;
            int uIdx;
            if (type == NbType.Prev) {
                // Prev walks leftward from id and fills slots from the right: r = 0 with id = 20
                // puts player 20 in slot 8.
                uId = id - r;
                uIdx = B_ROOM_CNT - 1 - r;
                // The first missing player stops the fill; if the manager is not already at its
                // minimum, Prev is banned, the previous page is requested from bMinId and
                // BeautyPark.ForbidGo is called.
                if (!BeautyParkMgr.i.HasPy(uId)) {
                    if (!BeautyParkMgr.i.bIsMin) {
                        BeautyParkMgr.i.bIsPrevBan = true;
                        BeautyParkMgr.i.UpdPrevNbPy(BeautyParkMgr.i.bMinId);
                        BeautyPark.i.ForbidGo();
                    }
                    break;
                }
            } else {
                uId = id + r;
                uIdx = r;
                // Curr skips the HasPy check, so a missing id only leaves its slot empty through
                // the null check below.
                if (type == NbType.Next) {
                    if (!BeautyParkMgr.i.HasPy(uId)) {
                        if (!BeautyParkMgr.i.bIsMax) {
                            BeautyParkMgr.i.bIsNextBan = true;
                            BeautyParkMgr.i.UpdNextNbPy(BeautyParkMgr.i.bMaxId);
                            BeautyPark.i.ForbidGo();
                        }
                        break;
                    }
                }
            }
            var user = BeautyParkMgr.i.GetPyByNum(uId);
            if (user == null) continue;
            users[uIdx] = user;
            var room = rooms[uIdx];
            Tool.ActComp(true, room);
            room.numNum.text = "No. " + user.bNum;
            room.tktNum.text = LocalLang.Park.bTkt + user.bTkt;
            room.name = user.bNum.ToString();
            // The built dog and skin are stored on the room so the clearing loop above and Gc can
            // release them.
            room.bDog = DogMgr.i.BldButyDog(user.bDog, room.transform, out room.bSkin);
        }
    }
    public void SwitchLamp(Transform lamp){
    }
    public void DressShared() {
    }
    public void DressSpecial() {
        DressMsg();
        DressLamp();
    }
    private void DressMsg() {

    }
    private void DressLamp() {
    }
	/// <summary>
	/// Releases the dog of every room in rooms, whichever view built them.
	/// </summary>
	public void Gc(){
		for (var r = 0; r < rooms.Length; r++) {
			var room = rooms[r];
			DogMgr.i.GcButyDog(room.bDog, room.bSkin);
		}
	}
}
