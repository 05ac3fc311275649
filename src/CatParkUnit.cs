/*
 * Lays out and fills a row of neighbour rooms for one of two locales chosen by Park.loc: three
 * rooms in the park, or nine rooms plus a row of chairs in the beauty locale. Awake builds the
 * scene objects for the current locale, and Init, TryUpd and UpdRoom then fill them with users
 * fetched from ParkMgr for a window of consecutive ids. The window runs forward or backward from
 * the given id depending on type, and its bounds are kept in minId and maxId. The users array
 * matches rooms index by index. Both arrays are sized per locale in Awake, so Park.loc must not
 * change between Awake and later updates.
 */
using UnityEngine;
using System.Collections.Generic;

public class CatParkUnit : MonoBehaviour
{
    public const int ROOM_CNT = 3;
    public const int ROOM_H_CNT = 1;

    /// <summary>
    /// Beauty layout: B_ROOM_CNT rooms, where index B_ROOM_H_CNT (4, the middle of 0..8) is the
    /// template bPlayer itself and B_ROOM_H is the x spacing between rooms.
    /// </summary>
    public const int B_ROOM_CNT = 9;
    public const int B_ROOM_H_CNT = 4;
    public const float B_ROOM_H = 111f;

    public Transform byPass;
    public CatUnitRoom[] rooms;

    public TextMesh[] nums;
    public Transform bChair;
    public CatUnitRoom bPlayer;
    public Transform[] bChairs;
    public Texture2D[] bChairTts;

    /// <summary>
    /// Slot i holds the user shown in rooms[i], or null when that slot is empty.
    /// </summary>
    public User[] users;

    /// <summary>
    /// Direction of the current window (Prev counts down from the id, other types count up), with
    /// its lowest and highest id.
    /// </summary>
    public NbType type;
    public int minId;
    public int maxId;
    
    public void Awake()
    {
        _Start();
    }

    void _Start()
    {
        switch (Park.loc)
        {
            case Locale.Park: StartPark(); break;
            case Locale.Buty: StartBeauty(); break;
        }
    }

    void StartPark()
    {
        Tool.ActComp(false, bChair, bPlayer);
        // rooms is not rebuilt in the park locale, so the serialized array must already hold at
        // least ROOM_CNT rooms.
        users = new User[3];
        foreach (var num in nums)
        {
            num.font = Global.i.font;
        }
    }

    void StartBeauty()
    {
        Tool.ActComp(false, this);
        Tool.ActComp(true, bChair, bPlayer);
        gameObject.active = true;
        users = new User[B_ROOM_CNT];
        rooms = new CatUnitRoom[B_ROOM_CNT];
        // Slot 4 reuses bPlayer, and every other slot is a clone placed at B_ROOM_H * rank with
        // rank = 4 - i. For example, slot 0 goes to 444 as "Player4" and slot 8 goes to -444 as
        // "Player-4".
        for (int i = 0; i < B_ROOM_CNT; i++)
        {
            CatUnitRoom r = bPlayer;
            if (i != B_ROOM_H_CNT)
            {
                int rank = B_ROOM_H_CNT - i;
                r = Tool.Inst<CatUnitRoom>(r);
                r.name = "Player" + rank;
                Tool.CompX(r, B_ROOM_H * rank);
            }
            r.tktNum.font = Global.i.font;
            rooms[i] = r;
        }
        // Existing chairs are only reactivated. Otherwise 3 * 9 + 6 = 33 chairs are built, with
        // the template at the middle index 16 and chair i at 29.7 * (16 - i), spanning 475.2 to
        // -475.2.
        if (bChairs.Length > 0)
        {
            Tool.ActComp(true, bChairs);
        }
        else
        {
            bChairs = new Transform[3 * B_ROOM_CNT + 6];
            int rank = bChairs.Length / 2;
            for (int i = 0; i < bChairs.Length; i++)
            {
                Transform t = bChair;
                if (i != rank)
                {
                    int c = rank - i;
                    float step = 29.7f;
                    t = Tool.Inst<Transform>(t);
                    t.name = "Chair" + c;
                    Tool.CompX(t, step * c);
                }
                bChairs[i] = t;
            }
        }
    }

    /// <summary>
    /// Resets the direction to Curr, so the window starts at roomId and runs upward.
    /// </summary>
    public void Init(int roomId)
    {
        UpdType(NbType.Curr);
        UpdRoom(roomId);
    }

    /// <summary>
    /// Returns false without touching anything when the type is unchanged, so callers can skip
    /// reloading the rooms.
    /// </summary>
    public bool TryUpd(NbType t)
    {
        if (type == t)
        {
            return false;
        }
        UpdType(t);
        return true;
    }

    public void UpdType(NbType t)
    {
        type = t;
        name = t.ToString();
    }

    public void UpdRoom()
    {
        // Rebuilds the same window again, because Prev windows are anchored at maxId and the other
        // types at minId.
        UpdRoom(type == NbType.Prev ? maxId : minId);
    }

    public void UpdRoom(int id)
    {
        switch (Park.loc)
        {
            case Locale.Park: UpdPark(id); break;
            case Locale.Buty: UpdBeauty(id); break;
        }
    }

    void UpdPark(int id)
    {
        // Clears the previous fill: drops each user, returns box users to BoxDad by sNum, resets
        // the room name and shows its message box.
        for (int i = 0; i < ROOM_CNT; i++)
        {
            User u = users[i];
            CatUnitRoom r = rooms[i];
            if (u != null)
            {
                users[i] = null;
                if (u.isBox && BoxDad.i != null)
                {
                    BoxDad.i.GcBox(u.sNum);
                }
            }
            r.name = "0";
            Tool.ActComp(true, r.msgBox);
        }
        DressLamp();

        // For example, with id 10, Prev gives 8..10 and the other types give 10..12.
        if (type == NbType.Prev)
        {
            minId = id - 3 + 1;
            maxId = id;
        }
        else
        {
            minId = id;
            maxId = id + 3 - 1;
        }
        // Prev walks down from id and fills slots from the end (id goes to slot 2, id-1 to slot
        // 1), so slot order stays ascending by number.
        for (int i = 0; i < ROOM_CNT; i++)
        {
            int num;
            int begin;
            if (type == NbType.Prev)
            {
                num = id - i;
                begin = 2 - i;
                // A missing neighbour stops the fill and leaves later slots empty. If ParkMgr is
                // not yet at its minimum, the backward direction is banned, reset from
                // ParkMgr.minId, and navigation is blocked.
                if (!ParkMgr.i.HasNb(num))
                {
                    if (!ParkMgr.i.isMin)
                    {
                        ParkMgr.i.isPrevBan = true;
                        ParkMgr.i.UpdPrevNbPy(ParkMgr.i.minId);
                        Park.i.ForbidGo();
                    }
                    break;
                }
            }
            else
            {
                num = id + i;
                begin = i;
                // Only Next checks for missing ids. Curr never breaks, and missing users are
                // simply skipped by the null check below.
                if (type == NbType.Next && !ParkMgr.i.HasNb(num))
                {
                    if (!ParkMgr.i.isMax)
                    {
                        ParkMgr.i.isNextBan = true;
                        ParkMgr.i.UpdNextNbPy(ParkMgr.i.maxId);
                        Park.i.ForbidGo();
                    }
                    break;
                }
            }
            User u2 = ParkMgr.i.GetNbByNum(num);
            if (u2 == null)
            {
                continue;
            }
            users[begin] = u2;

            CatUnitRoom r2 = rooms[begin];
            r2.name = u2.sNum;
            // Users who are not Live get a fixed six-entry house layout, which replaces their own
            // houseInfoDic before decorating.
            if (u2.state == UserState.Live)
            {
                r2.DecoratHouse(u2);
            }
            else
            {
                Dictionary<int, List<BagItem>> houseInfoDic = new Dictionary<int, List<BagItem>>();
                BagItem item = new BagItem();
                List<BagItem> bList = new List<BagItem>();
                item.sId = "70100603";
                item.isUse = true;
                bList.Add(item);
                BagItem item2 = new BagItem();
                List<BagItem> bList2 = new List<BagItem>();
                item2.sId = "70200100";
                item2.isUse = true;
                bList2.Add(item2);
                BagItem item3 = new BagItem();
                List<BagItem> bList3 = new List<BagItem>();
                item3.sId = "70300110";
                item3.isUse = true;
                bList3.Add(item3);
                BagItem item4 = new BagItem();
                List<BagItem> bList4 = new List<BagItem>();
                item4.sId = "70400111";
                item4.isUse = true;
                bList4.Add(item4);
                BagItem item5 = new BagItem();
                List<BagItem> bList5 = new List<BagItem>();
                item5.sId = "70500101";
                item5.isUse = true;
                bList5.Add(item5);
                BagItem item6 = new BagItem();
                List<BagItem> bList6 = new List<BagItem>();
                item6.sId = "7080000b";
                item6.isUse = true;
                bList6.Add(item6);
                houseInfoDic.Add(0x70100000, bList);
                houseInfoDic.Add(0x70200000, bList2);
                houseInfoDic.Add(0x70300000, bList3);
                houseInfoDic.Add(0x70400000, bList4);
                houseInfoDic.Add(0x70500000, bList5);
                houseInfoDic.Add(0x70700000, bList6);
                u2.houseInfoDic = houseInfoDic;
                r2.DecoratHouse(u2);
            }
            // Box users also get a box built on their room, which the clearing pass later hands
            // back through GcBox.
            if (u2.isBox)
            {
                BoxDad.i.BldBox(u2.sNum, r2);
            }
        }
    }

#region bty
    void UpdBeauty(int id)
    {
        // Clearing pass for beauty: each room's dog and skin are released through DogMgr, and the
        // room is hidden until it is filled again.
        for (int i = 0; i < B_ROOM_CNT; i++)
        {
            users[i] = null;
            CatUnitRoom r = rooms[i];
            r.name = "0";
            DogMgr.i.GcButyDog(r.bDog, r.bSkin);
            Tool.ActComp(false, r);
        }
        for (int i = 0; i < bChairs.Length; i++)
        {
            // Chair textures cycle through the first three entries of bChairTts (chair i uses i %
            // 3), so that array needs at least three textures.
            int c = i % 3;
            bChairs[i].GetComponent<Renderer>().material.mainTexture = bChairTts[c];
        }
        // The window is nine wide; for example, Prev from 20 gives 12..20, with id placed in slot
        // 8.
        if (type == NbType.Prev)
        {
            minId = id - 9 + 1;
            maxId = id;
        }
        else
        {
            minId = id;
            maxId = id + 9 - 1;
        }
        for (int i = 0; i < B_ROOM_CNT; i++)
        {
            int num;
            int begin;
            if (type == NbType.Prev)
            {
                num = id - i;
                begin = 8 - i;
                // Same stop rule as the park, but it uses the beauty-specific checks and bounds
                // (HasPy, bIsMin, bMinId) while calling the shared UpdPrevNbPy.
                if (!ParkMgr.i.HasPy(num))
                {
                    if (!ParkMgr.i.bIsMin)
                    {
                        ParkMgr.i.bIsPrevBan = true;
                        ParkMgr.i.UpdPrevNbPy(ParkMgr.i.bMinId);
                        Park.i.ForbidGo();
                    }
                    break;
                }
            }
            else
            {
                num = id + i;
                begin = i;
                if (type == NbType.Next && !ParkMgr.i.HasPy(num))
                {
                    if (!ParkMgr.i.bIsMax)
                    {
                        ParkMgr.i.bIsNextBan = true;
                        ParkMgr.i.UpdNextNbPy(ParkMgr.i.bMaxId);
                        Park.i.ForbidGo();
                    }
                    break;
                }
            }
            User u2 = ParkMgr.i.GetPyByNum(num);
            if (u2 == null)
            {
                continue;
            }
            users[begin] = u2;

            CatUnitRoom r = rooms[begin];
            // Only filled rooms are shown again. The built dog and the skin returned through out
            // are kept on the room so the clearing pass and Gc can release them.
            Tool.ActComp(true, r);
            r.numNum.text = "No. " + u2.bNum;
            r.tktNum.text = LocalLang.Park.bTkt + u2.bTkt;
            r.name = u2.bNum.ToString();
            r.bDog = DogMgr.i.BldButyDog(u2.bDog, r.transform, out r.bSkin);
        }
    }
#endregion

    public void SwitchLamp(Transform lamp)
    {
    }
    public void DressShared()
    {
    }
    public void DressSpecial()
    {
        DressMsg();
        DressLamp();
    }
    void DressMsg()
    {
        // Uses the festival texture during festivals and the park's default texture otherwise.
        // Null rooms or rooms without a message box are skipped.
        Texture2D t = Constants.isFest ? Store.i.GetFestTt("park/msg") : Park.i.msgTt;
        foreach (CatUnitRoom r in rooms)
        {
            if (r != null && r.msgBox != null)
            {
                r.msgBox.GetComponent<Renderer>().material.mainTexture = t;
            }
        }
    }
    void DressLamp()
    {
    }

    /// <summary>
    /// Releases the beauty dog of every room, so every entry in rooms must be non-null.
    /// </summary>
    public void Gc()
    {
        for (int i = 0; i < rooms.Length; i++)
        {
            CatUnitRoom r = rooms[i];
            DogMgr.i.GcButyDog(r.bDog, r.bSkin);
        }
    }
}
