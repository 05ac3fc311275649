using UnityEngine;
using System.Collections;

/// <summary>
/// The big-stomach mini-game, opened from its item in the room: the pet eats a biscuit at each
/// press of the feed button during GAME_TIME seconds. Opening asks the server for the biscuit
/// value (game msg MSG_GET_MONEY, game_type 4); at the end the presses go to the server
/// (CLICK_COUNT) with MSG_GET_RESULT, whose "result" (GAME_WIN or GAME_FAIL) and BONE_COUNT tell
/// what the pet earned. The game cannot be left while the seconds run.
/// </summary>
public class BigStomachDog : LittleGameMgr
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

    public int clickCount;
    public float timeLeft;
    public UILabel txtClick;
    public UILabel txtTime;
    public GameObject btnStart;
    public GameObject btnFeed;

    private int round;

    protected override string ServerType { get { return ProtocolConstants.GameAttr.GAME_TYPE_EAT; } }

    public static void OpenUI(BagItem item)
    {
        i.Open(item);
    }

    void Open(BagItem item)
    {
        Open(item, GameType.ENUM_BigStomach, "BigStomachGame");
    }

    protected override void BuildUI()
    {
        txtClick = Label("click", "0");
        txtTime = Label("time", string.Empty);
        txtResult = Label("result", string.Empty);
        btnStart = Button("btnStart", LocalLang.OK, OnClickStart);
        btnFeed = Button("btnFeed", LocalLang.RMenuUi.tip_feed, OnClickFeed);
        NGUITools.SetActive(btnStart, false);
        NGUITools.SetActive(btnFeed, false);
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
        Send(ProtocolConstants.GameAttr.MSG_GET_RESULT, ProtocolConstants.GameAttr.CLICK_COUNT, clickCount);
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
                ShowBones();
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

    /// <summary>
    /// Leaves the game: its objects and pet go, a running round is dropped.
    /// </summary>
    public override void GC()
    {
        base.GC();
        clickCount = 0;
        timeLeft = 0;
        round++;
    }
}
