using UnityEngine;
using System.Collections;

/// <summary>
/// The big-stomach mini-game, opened from its item in the room: the pet eats a biscuit at each
/// press of the feed button during GAME_TIME seconds. Opening asks the server for the biscuit
/// value (game msg MSG_GET_MONEY, game_type 4); at the end the presses go to the server
/// (CLICK_COUNT) with MSG_GET_RESULT, whose "result" (GAME_WIN or GAME_FAIL) and BONE_COUNT tell
/// what the pet earned. The game cannot be left while the seconds run.
/// </summary>
public class BigStomachDog
{
    private static BigStomachDog _i;
    public static BigStomachDog i
    {
        get
        {
            if (_i == null)
            {
                _i = new BigStomachDog();
            }
            return _i;
        }
    }

    public const float GAME_TIME = 10.0f;

    public BagItem item;
    public int boneCount;
    public int clickCount;
    public float timeLeft;
    public GameObject root;
    public UILabel txtBone;
    public UILabel txtClick;
    public UILabel txtTime;
    public UILabel txtResult;
    public GameObject btnStart;
    public GameObject btnFeed;
    public BaseDogScript dog;

    private bool isStart;
    private bool isReady;
    private int round;

    public static void OpenUI(BagItem item)
    {
        i.Open(item);
    }

    public bool IsGameStart()
    {
        return isStart;
    }

    void Open(BagItem item)
    {
        GC();
        this.item = item;
        Global.i.loc = Locale.Game;
        Global.i.m_gameType = GameType.ENUM_BigStomach;
        UserUi.i.OnLittleGame();
        BuildUI();
        GameData gd = DataFactory.GetData<GameData>(DogMgr.mySltName);
        if (gd != null)
        {
            dog = DogMgr.i.BldDog(gd);
            dog.transform.parent = root.transform;
            dog.transform.localPosition = new Vector3(0, 0, 100);
        }
        Send(ProtocolConstants.GameAttr.MSG_GET_MONEY);
    }

    void BuildUI()
    {
        root = new GameObject("BigStomachGame");
        root.transform.parent = Global.i.transform;
        txtBone = Label("bone", string.Empty);
        txtClick = Label("click", "0");
        txtTime = Label("time", string.Empty);
        txtResult = Label("result", string.Empty);
        btnStart = Button("btnStart", LocalLang.OK, OnClickStart);
        btnFeed = Button("btnFeed", LocalLang.RMenuUi.tip_feed, OnClickFeed);
        NGUITools.SetActive(btnStart, false);
        NGUITools.SetActive(btnFeed, false);
    }

    UILabel Label(string n, string text)
    {
        UILabel l = new GameObject(n).AddComponent<UILabel>();
        l.transform.parent = root.transform;
        l.text = text;
        return l;
    }

    GameObject Button(string n, string text, UIEventListener.VoidDelegate click)
    {
        GameObject b = new GameObject(n);
        b.transform.parent = root.transform;
        b.AddComponent<BoxCollider>();
        UILabel t = new GameObject("text").AddComponent<UILabel>();
        t.transform.parent = b.transform;
        t.text = text;
        UIEventListener.Get(b).onClick = click;
        return b;
    }

    void Send(string cmd)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.GameAttr.MSG_VAL);
        jo.Add("cmd", cmd);
        jo.Add(ProtocolConstants.GameAttr.GAME_TYPE, ProtocolConstants.GameAttr.GAME_TYPE_EAT);
        if (item != null)
        {
            jo.Add("i", item.sId);
            jo.Add("idx", item.idx);
        }
        if (cmd == ProtocolConstants.GameAttr.MSG_GET_RESULT)
        {
            jo.Add(ProtocolConstants.GameAttr.CLICK_COUNT, clickCount);
        }
        GameUtils.SendMsg(jo);
    }

    void OnClickStart(GameObject go)
    {
        if (isStart || !isReady)
        {
            return;
        }
        isStart = true;
        clickCount = 0;
        timeLeft = GAME_TIME;
        txtClick.text = "0";
        txtResult.text = string.Empty;
        NGUITools.SetActive(btnStart, false);
        NGUITools.SetActive(btnFeed, true);
        round++;
        Global.i.StartCoroutine(Countdown(round));
    }

    void OnClickFeed(GameObject go)
    {
        if (!isStart || timeLeft <= 0)
        {
            return;
        }
        clickCount++;
        txtClick.text = clickCount.ToString();
        if (dog != null)
        {
            AnimationManager.GetInstance(dog.characterName).PlayTargetAnimation(dog.anim, "eat");
        }
    }

    // Counts the round's seconds down; when they run out the presses are sent for the result.
    IEnumerator Countdown(int r)
    {
        while (timeLeft > 0)
        {
            if (root == null || r != round)
            {
                yield break;
            }
            txtTime.text = Mathf.CeilToInt(timeLeft).ToString();
            yield return null;
            timeLeft -= Time.deltaTime;
        }
        if (root == null || r != round)
        {
            yield break;
        }
        timeLeft = 0;
        txtTime.text = "0";
        NGUITools.SetActive(btnFeed, false);
        // The round is over once the time is; the result only reports it (a failed reply never
        // comes back here), so the game may be left meanwhile.
        isStart = false;
        Send(ProtocolConstants.GameAttr.MSG_GET_RESULT);
    }

    /// <summary>
    /// A successful reply of the game (LittleGameAction drops this game's failures).
    /// </summary>
    public void DealGameMsg(JSONObject json)
    {
        if (root == null)
        {
            return;
        }
        UpdMoney(json);
        switch (json.GetSend<string>("cmd"))
        {
            case ProtocolConstants.GameAttr.MSG_GET_MONEY:
                isReady = true;
                boneCount = json.GetRecd<int>(ProtocolConstants.GameAttr.BONE_COUNT);
                txtBone.text = LocalLang.CommConst.STR_BONE + " " + boneCount;
                NGUITools.SetActive(btnStart, true);
                break;
            case ProtocolConstants.GameAttr.MSG_GET_RESULT:
                bool win = json.GetRecd<string>(ProtocolConstants.GameAttr.GAME_RESULT) == ProtocolConstants.GameAttr.GAME_WIN;
                int won = win ? json.GetRecd<int>(ProtocolConstants.GameAttr.BONE_COUNT) : 0;
                txtResult.text = LocalLang.CommConst.STR_BONE + " +" + won;
                if (dog != null)
                {
                    DogMgr.i.DogStand(dog.transform);
                }
                NGUITools.SetActive(btnStart, true);
                break;
        }
    }

    // A reply may carry the player's money after the game ("md": gm, rmb).
    void UpdMoney(JSONObject json)
    {
        if (!json.RecdHasKey("md"))
        {
            return;
        }
        Hashtable md = json.GetRecd<Hashtable>("md");
        if (md.ContainsKey("gm"))
        {
            DataFactory.MyUserData.gameMoney = CommonUtils.GetVal<int>(md, "gm");
        }
        if (md.ContainsKey("rmb"))
        {
            DataFactory.MyUserData.rmbMoney = CommonUtils.GetVal<int>(md, "rmb");
        }
    }

    /// <summary>
    /// Leaves the game: its objects and pet go, a running round is dropped.
    /// </summary>
    public void GC()
    {
        if (dog != null)
        {
            DogMgr.i.GcDog(dog);
            dog = null;
        }
        if (root != null)
        {
            Object.Destroy(root);
            root = null;
        }
        item = null;
        isStart = false;
        isReady = false;
        boneCount = 0;
        clickCount = 0;
        timeLeft = 0;
        round++;
    }
}
