/*
 * A lazily created singleton holding the player's dog storage: GameData lists keyed by location (1
 * and 2 for the floors, 100 and 200 as further store lists), a merged list of both floors, and
 * each dog's store value recorded at Init. Init takes storageDic from
 * DataFactory.MyUserData.dogLayerDic, so edits to these lists edit the user data's own dictionary.
 * StorageItem moves dogs between the lists, and SetOriginalLayer undoes those moves from
 * dogStoreDic. SendMsg writes the lists back as pipe-joined id strings, and the Parse methods load
 * dog data from server replies. LogoutGC drops the instance so the next access rebuilds it.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;


public class StorageMgr
{
    private static StorageMgr _i;

    /// <summary>
    /// 我的储藏库犬
    /// 0为我的犬
    /// 1为家族店铺
    /// </summary>
    public Dictionary<int, List<GameData>> fDogListDic;

    /// <summary>
    /// 我的储藏库犬
    /// 1为一楼
    /// 2为二楼
    /// 100为家族商店，寄养
    /// </summary>
    public Dictionary<int, List<GameData>> storageDic;

    /// <summary>
    /// 记录所有己方犬的储藏库层数
    /// </summary>
    public Dictionary<int, int> dogStoreDic;

    /// <summary>
    /// 当前第几楼
    /// </summary>
    public int floor = 1;

    /// <summary>
    /// 我的层房犬
    /// </summary>
    public Dictionary<int, int> fStorageMaxDogs;

    /// <summary>
    /// 我的储藏库犬
    /// </summary>
    public Dictionary<int, int> storageMaxDogs;

    /// <summary>
    /// 处于寄养状态的犬
    /// 十位数表示楼层
    /// 个位数表示数量
    /// </summary>
    public Dictionary<int, int> careDogFloorDic;

    /// <summary>
    /// Set by ParseGetStore once a store reply has been handled; while it is true, CilckStorage
    /// opens the UI without asking the server again.
    /// </summary>
    public bool hasRequest;

    /// <summary>
    /// Only fills the capacity tables; the dog lists are built by Init, which the i getter calls
    /// right after construction. fStorageMaxDogs maps each key from 1 to 5 to the same number.
    /// </summary>
    private StorageMgr()
    {
        fStorageMaxDogs = new Dictionary<int, int>();
        fStorageMaxDogs.Add(1, 1);
        fStorageMaxDogs.Add(2, 2);
        fStorageMaxDogs.Add(3, 3);
        fStorageMaxDogs.Add(4, 4);
        fStorageMaxDogs.Add(5, 5);

        storageMaxDogs = new Dictionary<int, int>();
        storageMaxDogs.Add(1, Constants.MAX_FIRST_FLOOR_DOG_CNT);
        storageMaxDogs.Add(2, Constants.MAX_SEC_FLOOR_DOG_CNT);
        storageMaxDogs.Add(200, 0);// 家族寄养
    }

    /// <summary>
    /// The instance is created and initialised once on first access. Later accesses return it
    /// without reloading, so fresh data needs an explicit Init call, as ParseGetStore makes.
    /// </summary>
    public static StorageMgr i
    {
        get {
            if (_i == null)
            {
                _i = new StorageMgr();
                _i.Init();
            }
            return _i;
        }
    }

    public void Init()
    {
        storageDic = DataFactory.MyUserData.dogLayerDic;
        SetCareDogFloor();
        fDogListDic = new Dictionary<int, List<GameData>>();
        SetFamilyDic();

        dogStoreDic = new Dictionary<int, int>();
        //记录所有己方犬的储藏库层数
        foreach (var storage in storageDic)
        {
            foreach (var dog in storage.Value)
            {
                dogStoreDic.Add(dog.dogId, dog.store);
            }
        }
    }

    /// <summary>
    /// 设置寄养宠物数量
    /// </summary>
    public void SetCareDogFloor()
    {
        // A new dictionary with floors 1 and 2 and store 100 preset to 0. Each cared-for dog adds
        // one under its store value; for example, two dogs with store 2 give careDogFloorDic[2] =
        // 2.
        careDogFloorDic = new Dictionary<int, int>();
        careDogFloorDic[1] = 0;
        careDogFloorDic[2] = 0;
        careDogFloorDic[100] = 0;

        foreach (var item in DataFactory.MyUserData.careDogDict)
        {
            // A store value outside 1, 2 and 100 has no entry, and incrementing it throws
            // KeyNotFoundException.
            careDogFloorDic[item.Value.store]++;
        }
    }

    /// <summary>
    /// 整理fDogListDic
    /// </summary>
    public void SetFamilyDic()
    {
        // Both lists are cleared and refilled in place rather than replaced, so references held to
        // fDogListDic[0] or [1] stay valid. Lists 1 and 2 merge into [0] in the dictionary's
        // enumeration order, 200 goes into [1], and 100 is left out.
        if (!fDogListDic.ContainsKey(0))
        {
            fDogListDic.Add(0, new List<GameData>());
        }
        else
        {
            if(fDogListDic[0].Count != 0)
                fDogListDic[0].Clear();
        }

        if (!fDogListDic.ContainsKey(1))
        {
            fDogListDic.Add(1, new List<GameData>());
        }
        else
        {
            if (fDogListDic[1].Count != 0)
                fDogListDic[1].Clear();
        }


        foreach (var dicItem in storageDic)
        {
            //一楼
            if (dicItem.Key == 1 || dicItem.Key == 2)
            {
                fDogListDic[0].AddRange(dicItem.Value);
            }
            else if (dicItem.Key == 200)
            {
                fDogListDic[1].AddRange(dicItem.Value);                
            }
        }

    }

    public int StorePetsCnt
    {
        get
        {
            // With family_id above 0 only list 100 counts. Otherwise 100 and 200 are summed; for
            // example, 3 dogs in 100 and 2 in 200 give 5. A missing key counts as 0.
            if (DataFactory.MyUserData.family_id > 0)
            {
                if (i.storageDic.ContainsKey(100))  //家族储藏库
                {
                    return i.storageDic[100].Count;
                }
                return 0;
            }
            else
            {
                int num = 0;
                if (i.storageDic.ContainsKey(100))
                {
                    num += i.storageDic[100].Count;
                }

                if (i.storageDic.ContainsKey(200))
                {
                    num += i.storageDic[200].Count;
                }
                return num;
            }
        }
    }

    /// <summary>
    /// 将狗的寄养状态还原
    /// </summary>
    public void SetOriginalLayer()
    {
        // Each listed dog's store is first reset from dogStoreDic, and a dog with no entry there
        // makes the lookup throw. The four lists are then emptied, and
        // DataFactory.MyUserData.SetDogLayer and SetFamilyDic are called to rebuild them.
        foreach (var item in i.storageDic)
        {
            for (int y = 0;  y < item.Value.Count;  y ++)
            {
               GameData gdd = item.Value[y];

               gdd.store = i.dogStoreDic[gdd.dogId];
            }
        }

        if (i.storageDic.ContainsKey(1))
        {
            i.storageDic[1].Clear();
        }

        if (i.storageDic.ContainsKey(2))
        {
            i.storageDic[2].Clear();
        }

        if (i.storageDic.ContainsKey(100))
        {
            i.storageDic[100].Clear();
        }

        if (i.storageDic.ContainsKey(200))
        {
            i.storageDic[200].Clear();
        }      

        DataFactory.MyUserData.SetDogLayer();
        SetFamilyDic();
    }

    /// <summary>
    /// 发送存档
    /// </summary>
    public void SendMsg(bool isFamilyStore)
    {
        // Ids in each list are joined by '|' with no leading separator; for example, ids 5 then 9
        // on floor 1 give "5|9". List 200 is written only when isFamilyStore is true and is
        // otherwise sent empty. All four keys 1, 2, 100 and 200 are always in the table sent.
        string layer1 = string.Empty;
        string layer2 = string.Empty;
        string layerC = string.Empty;
        string layerB = string.Empty;

        foreach (var item in i.storageDic)
        {
            foreach (var dog in item.Value)
            {
                switch (item.Key)
                {
                    case 1:
                        if (string.IsNullOrEmpty(layer1)) layer1 += dog.dogId;
                        else layer1 += "|" + dog.dogId;
                        break;
                    case 2:
                        if (string.IsNullOrEmpty(layer2)) layer2 += dog.dogId;
                        else layer2 += "|" + dog.dogId;
                        break;
                    case 100:
                        if (string.IsNullOrEmpty(layerC)) layerC += dog.dogId;
                        else layerC += "|" + dog.dogId;
                        break;
                    case 200:
                        if (isFamilyStore)
                        {
                            if(string.IsNullOrEmpty(layerB)) layerB += dog.dogId;
                            else layerB += "|" + dog.dogId;
                        }
                        break;
                    default:
                        break;
                }
            }
        }


        Hashtable ht = new Hashtable();
        ht.Add(1, layer1);
        ht.Add(2, layer2);
        ht.Add(100, layerC);
        ht.Add(200, layerB);
        GameUtils.SendMsg("d", "19", "store", JSONObject.ToString(ht));

    }

    public void ParseGetStore(JSONObject json)
    {
        // A null reply returns before hasRequest is set, so the next CilckStorage call sends the
        // request again.
        if (json == null) return;
        Hashtable data = json.GetRecd<Hashtable>("dd");
        if (null != data)
        {
            foreach (Hashtable pd in data.Values)
            {
                UserDataAction.AddDogData(DataFactory.MyUserData, pd);
            }
        }
        // Init re-reads storageDic and rebuilds the merged lists and dogStoreDic, so the dogs just
        // added appear before the UI opens.
        Init();
        hasRequest = true;
        StorageUI.OpenUI();
    }

    public void ParseAllDog(JSONObject json)
    {
        Debug.Log("=======================ParseAllDog");
        if (json == null) return;
        // Here "dd" is a list rather than a table. After loading, DogMgr.i.GcAllMyDog and
        // BldIAllDog are called, and storage is neither re-initialised nor opened.
        ArrayList data = json.GetRecd<ArrayList>("dd");
        if (null != data)
        {
            foreach (Hashtable pd in data)
            {
                UserDataAction.AddDogData(DataFactory.MyUserData, pd);
            }
        }
        DogMgr.i.GcAllMyDog();
        DogMgr.i.BldIAllDog();
    }

    public void CilckStorage()
    {
        // Once a reply has been handled, the UI opens straight away. Otherwise a request is sent,
        // and ParseGetStore is the shown path that then opens the UI.
        if (hasRequest) StorageUI.OpenUI();
        else
        {
            GameUtils.SendMsg(
                "d",
                "20",
                "store",
                100,
                "client_flag",
                "200"
                );
        }
    }

    public static void LogoutGC()
    {
        _i = null;
    }
}
