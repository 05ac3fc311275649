using UnityEngine;
using System.Collections;

/// <summary>
/// The catch-the-frisbee mini-game, opened from the frisbee item in the room. Opening asks the
/// server for the bones at stake (game msg MSG_GET_MONEY, game_type 3); a throw asks for the
/// result (MSG_GET_RESULT): "result" GAME_WIN means the pet catches the frisbee and wins the
/// bones (BONE_COUNT), GAME_FAIL that it misses. A round lasts from the throw until the pet is
/// back (ROUND_TIME); the game cannot be left meanwhile.
/// </summary>
public class FresbeeMgr
{
    private static FresbeeMgr _i;
    public static FresbeeMgr i
    {
        get
        {
            if (_i == null)
            {
                _i = new FresbeeMgr();
            }
            return _i;
        }
    }

    public const float ROUND_TIME = 2.0f;

    public BagItem item;
    public int boneCount;
    public GameObject root;
    public UILabel txtBone;
    public UILabel txtResult;
    public GameObject btnThrow;
    public BaseDogScript dog;

    private bool isStart;
    private bool isReady;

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
        Global.i.m_gameType = GameType.ENUM_CatchFresbee;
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
        root = new GameObject("FresbeeGame");
        root.transform.parent = Global.i.transform;
        txtBone = Label("bone", string.Empty);
        txtResult = Label("result", string.Empty);
        btnThrow = new GameObject("btnThrow");
        btnThrow.transform.parent = root.transform;
        btnThrow.AddComponent<BoxCollider>();
        UILabel t = new GameObject("text").AddComponent<UILabel>();
        t.transform.parent = btnThrow.transform;
        t.text = LocalLang.OK;
        UIEventListener.Get(btnThrow).onClick = OnClickThrow;
        NGUITools.SetActive(btnThrow, false);
    }

    UILabel Label(string n, string text)
    {
        UILabel l = new GameObject(n).AddComponent<UILabel>();
        l.transform.parent = root.transform;
        l.text = text;
        return l;
    }

    void Send(string cmd)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.GameAttr.MSG_VAL);
        jo.Add("cmd", cmd);
        jo.Add(ProtocolConstants.GameAttr.GAME_TYPE, ProtocolConstants.GameAttr.GAME_TYPE_FRESBEE);
        if (item != null)
        {
            jo.Add("i", item.sId);
            jo.Add("idx", item.idx);
        }
        GameUtils.SendMsg(jo);
    }

    /// <summary>
    /// Throws the frisbee: the round starts and the result is asked for.
    /// </summary>
    void OnClickThrow(GameObject go)
    {
        if (isStart || !isReady)
        {
            return;
        }
        isStart = true;
        txtResult.text = string.Empty;
        if (dog != null)
        {
            AnimationManager.GetInstance(dog.characterName).PlayTargetAnimation(dog.anim, "forFrisbee");
        }
        Send(ProtocolConstants.GameAttr.MSG_GET_RESULT);
    }

    /// <summary>
    /// A reply of the game (success or failure, as LittleGameAction passes both).
    /// </summary>
    public void DealGameMsg(JSONObject json)
    {
        if (root == null)
        {
            return;
        }
        bool ok = json.GetRecd<string>(ProtocolConstants.MsgCmdData.RTN) == ProtocolConstants.MsgCmdData.RTN_SUCC;
        UpdMoney(json);
        switch (json.GetSend<string>("cmd"))
        {
            case ProtocolConstants.GameAttr.MSG_GET_MONEY:
                isReady = ok;
                if (ok)
                {
                    boneCount = json.GetRecd<int>(ProtocolConstants.GameAttr.BONE_COUNT);
                    txtBone.text = LocalLang.CommConst.STR_BONE + " " + boneCount;
                }
                NGUITools.SetActive(btnThrow, ok);
                break;
            case ProtocolConstants.GameAttr.MSG_GET_RESULT:
                if (!ok)
                {
                    isStart = false;
                    return;
                }
                bool win = json.GetRecd<string>(ProtocolConstants.GameAttr.GAME_RESULT) == ProtocolConstants.GameAttr.GAME_WIN;
                if (json.RecdHasKey(ProtocolConstants.GameAttr.BONE_COUNT))
                {
                    boneCount = json.GetRecd<int>(ProtocolConstants.GameAttr.BONE_COUNT);
                    txtBone.text = LocalLang.CommConst.STR_BONE + " " + boneCount;
                }
                Global.i.StartCoroutine(EndRound(win));
                break;
        }
    }

    IEnumerator EndRound(bool win)
    {
        if (dog != null)
        {
            AnimationManager.GetInstance(dog.characterName).PlayTargetAnimation(dog.anim, win ? "goback" : "conForFrisbee");
        }
        yield return new WaitForSeconds(ROUND_TIME);
        if (root == null)
        {
            yield break;
        }
        // The bones won: all at stake on a catch, none on a miss.
        txtResult.text = LocalLang.CommConst.STR_BONE + " +" + (win ? boneCount : 0);
        if (dog != null)
        {
            DogMgr.i.DogStand(dog.transform);
        }
        isStart = false;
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
    /// Leaves the game: its objects and pet go, nothing of the round is kept.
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
    }
}
