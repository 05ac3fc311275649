/*
 * A list entry in the storage screen that shows one dog's name, level, sex, experience bar and
 * photo, and lets the player move that dog between the first floor, the second floor and store
 * list 100. Awake sets the fonts and gives the entry its own copy of the photo material, and
 * InitUI must run only after gameData has been assigned. Selected shows or hides the two action
 * buttons according to state and StorageMgr.i.floor. A click on either button moves gameData
 * between the lists in StorageMgr.i.storageDic and fDogListDic, sets its store field, then asks
 * StorageUI to redraw the affected views.
 */
using UnityEngine;

public class StorageItem : MonoBehaviour {
    
    [HideInInspector]
    public int state; //当前狗的位置，0为自己家里，100为家族店铺
    [HideInInspector]
    public bool isSelected;//是否被选中
    public TextMesh dogName; //犬的昵称
    public TextMesh dogLv; //犬的等级
    public UISprite dogSex; //犬的性别
    public UISlider lvProgress; //犬的经验值显示
    public UITexture dogPhoto;//狗的照片
    public Material photoMat;  //狗照片材质
    public Transform upOrDown; //一楼还是二楼
    public TextMesh txtUpDown;
    public Transform storeDog; //寄养按钮
    public TextMesh txtStoreDog;
    public Transform chooseBg; //被选中的背景
    public GameData gameData; //当前选中的犬的资料
    /// <summary>
    /// Runs InitFont when the component wakes, so fonts and the material copy exist before InitUI
    /// writes text or a texture.
    /// </summary>
    private void Awake()
    {
        InitFont();
    }

    public void InitFont()
    {
        dogName.font = Global.i.nFont;
        dogName.GetComponent<Renderer>().material = Global.i.nFontMat;
        dogLv.font = Global.i.nFont;
        dogLv.GetComponent<Renderer>().material = Global.i.nFontMat;
        txtUpDown.font = Global.i.nFont;
        txtUpDown.GetComponent<Renderer>().material = Global.i.nFontMat;
        txtStoreDog.font = Global.i.nFont;
        txtStoreDog.GetComponent<Renderer>().material = Global.i.nFontMat;

        // Each entry gets its own material; without the copy, setting mainTexture in InitUI would
        // write into photoMat itself, which every other entry using it shares.
        Material mat = Instantiate(photoMat) as Material;
        dogPhoto.material = mat;

    }

    /// <summary>
    /// 刷新犬的显示
    /// </summary>
    public void InitUI()
    {
        dogName.text = gameData.Name;
        dogLv.text = gameData.Level.ToString();
        if (gameData.IsBoy)
        {
            dogSex.spriteName = "sex_b";   
        }
        else
        {
            dogSex.spriteName = "sex_g";
        }
        // The float casts avoid integer division, which would give 0 for any experience below the
        // maximum; for example, DogExp 30 and MaxExp 120 give 0.25.
        lvProgress.sliderValue = (float)gameData.DogExp / (float)gameData.MaxExp;
        int index = gameData.type;
        // gameData.type picks the picture, which goes onto this entry's own material copy made in
        // InitFont.
        dogPhoto.material.mainTexture = ResRef.i.dogPics(index);
    }


    /// <summary>
    /// A home dog on floor 1 gets Put In, plus Upstairs only when a second floor is open. On floor
    /// 2 it gets Downstairs and Put In. A dog in list 100 gets only Get Out on the upOrDown button.
    /// With state 0 and a floor other than 1 or 2, the buttons are left unchanged. Deselecting
    /// hides the background and both buttons.
    /// </summary>
    public void Selected(bool onSelected)
    {
        if (onSelected)
        {
            NGUITools.SetActive(chooseBg.gameObject, true);

            switch (state)
	        {
                case 0://当前狗在自己家里
                    if (StorageMgr.i.floor == 1)
                    {
                        if (DataFactory.MyUserData.OnlyOneFloor)
                        {
                            NGUITools.SetActive(upOrDown.gameObject, false);
                            NGUITools.SetActive(storeDog.gameObject, true);
                            storeDog.GetComponentInChildren<TextMesh>().text = LocalLang.PUT_IN;
                        }
                        else
                        {
                            NGUITools.SetActive(upOrDown.gameObject, true);
                            upOrDown.GetComponentInChildren<TextMesh>().text = LocalLang.FixUi.tip_upstairs;

                            NGUITools.SetActive(storeDog.gameObject, true);
                            storeDog.GetComponentInChildren<TextMesh>().text = LocalLang.PUT_IN;
                        }
                    }
                    else if (StorageMgr.i.floor == 2)
                    {
                        NGUITools.SetActive(upOrDown.gameObject, true);
                        upOrDown.GetComponentInChildren<TextMesh>().text = LocalLang.FixUi.tip_downstairs;

                        NGUITools.SetActive(storeDog.gameObject, true);
                        storeDog.GetComponentInChildren<TextMesh>().text = LocalLang.PUT_IN;
                    }
			        break;
                case 100://当前狗是家族店铺
                    NGUITools.SetActive(upOrDown.gameObject, true);
                    upOrDown.GetComponentInChildren<TextMesh>().text = LocalLang.GET_OUT;

                    NGUITools.SetActive(storeDog.gameObject, false);
                    break;
            }
        }
        else
        {
            NGUITools.SetActive(chooseBg.gameObject, false);
            NGUITools.SetActive(upOrDown.gameObject, false);
            NGUITools.SetActive(storeDog.gameObject, false);
        }       
    }

    /// <summary>
    /// The click is routed by the clicked object's transform: upOrDown goes to UpButton and
    /// storeDog moves the dog into list 100. Any other object does nothing.
    /// </summary>
    private void OnClickButtons(GameObject t)
    {
        if (t.transform == upOrDown)
        {
            UpButton();
        }
        else if (t.transform == storeDog)
        {
            // StorePetsCnt counts list 100, and also list 200 when family_id is not positive. When
            // the count reaches storage_maxdogs, the dog stays where it is and only an alert is
            // shown.
            if (StorageMgr.i.StorePetsCnt >= DataFactory.MyUserData.storage_maxdogs)
            {
                TipDlg.i.AlertMsg(LocalLang.NO_STORAGE_CAPACITY);
                return;
            }
           
            switch (StorageMgr.i.floor)
            {
                // The dog is added to list 100 and removed from its floor list and from
                // fDogListDic[0], the merged home list, so it no longer shows among home dogs. Any
                // floor other than 1 or 2 skips the move entirely. Indexing a key missing from
                // storageDic throws.
                case 1:
                    gameData.store = 100;
                    StorageMgr.i.storageDic[100].Add(gameData);
                    StorageMgr.i.storageDic[1].Remove(gameData);
                    StorageMgr.i.fDogListDic[0].Remove(gameData);
                    StorageUI.i.FreshStorage();
                    StorageUI.i.FreshFirstFloor();
                    break;
                case 2:
                    gameData.store = 100;
                    StorageMgr.i.storageDic[100].Add(gameData);
                    StorageMgr.i.storageDic[2].Remove(gameData);
                    StorageMgr.i.fDogListDic[0].Remove(gameData);
                    StorageUI.i.FreshStorage();
                    StorageUI.i.FreshSecondFloor();
                    break;
            }

            

        }
    }

    /// <summary>
    /// A home dog moves between floors based on the floor on view, and any floor other than 1 is
    /// treated as floor 2. A dog in list 100 is taken out of list 100, and out of 200 if present,
    /// then placed on the floor on view.
    /// </summary>
    private void UpButton()
    {      
        switch (state)
        {
            case 0://当前狗在自己家里
                if (StorageMgr.i.floor == 1)
                {
                    if (DataFactory.MyUserData.OnlyOneFloor)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NOT_OPEN_2_FLOOR, LocalLang.OK);
                    }
                    else
                    {
                        // Moving up sets store to 2 and moves the dog from list 1 to list 2. Only
                        // the first-floor view is redrawn, since that is the floor being shown.
                        gameData.store = 2;
                        StorageMgr.i.storageDic[1].Remove(gameData);
                        StorageMgr.i.storageDic[2].Add(gameData);
                        StorageUI.i.FreshFirstFloor();
                    }
                }
                else
                {
                    gameData.store = 1;
                    StorageMgr.i.storageDic[2].Remove(gameData);
                    StorageMgr.i.storageDic[1].Add(gameData);
                    StorageUI.i.FreshSecondFloor();
                }
                break;
            case 100://当前狗是家族店铺
                // The dog is removed first so it can be re-added below. If only one floor is open
                // and floor 2 is on view, it is put back into list 100 before returning, with
                // store left at its old value.
                StorageMgr.i.storageDic[100].Remove(gameData);
                if (StorageMgr.i.storageDic.ContainsKey(200))
                {
                    if (StorageMgr.i.storageDic[200].Contains(gameData))
                        StorageMgr.i.storageDic[200].Remove(gameData);
                }
                if (StorageMgr.i.floor == 1)
                {
                    gameData.store = 1;
                    StorageMgr.i.storageDic[1].Add(gameData);
                    StorageMgr.i.fDogListDic[0].Add(gameData);
                    StorageUI.i.FreshFirstFloor();
                }
                else
                {
                    if (DataFactory.MyUserData.OnlyOneFloor)
                    {
                        StorageMgr.i.storageDic[100].Add(gameData);
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NOT_OPEN_2_FLOOR, LocalLang.OK);
                        return;
                    }
                    gameData.store = 2;
                    StorageMgr.i.storageDic[2].Add(gameData);
                    StorageMgr.i.fDogListDic[0].Add(gameData);
                    StorageUI.i.FreshSecondFloor();
                }
                // The store view is redrawn after either floor so the dog leaves it; the early
                // return above skips this.
                StorageUI.i.FreshStorage();
                break;
        }
    }
}
