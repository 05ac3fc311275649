using UnityEngine;
using System.Collections;

/// <summary>
/// What the room's two mini-games share: opening one builds its screen and the selected pet and
/// asks the server for the bones at stake (game msg MSG_GET_MONEY with the game's type); the
/// screen's texts and buttons; the game's requests; the money a reply carries; leaving.
/// </summary>
public abstract class LittleGameMgr
{
    public BagItem item;
    public int boneCount;
    public GameObject root;
    public UILabel txtBone;
    public UILabel txtResult;
    public BaseDogScript dog;

    protected bool isStart;
    protected bool isReady;

    /// <summary>The game type the server knows the game by (GameAttr.GAME_TYPE_*).</summary>
    protected abstract string ServerType { get; }

    public bool IsGameStart()
    {
        return isStart;
    }

    protected void Open(BagItem item, GameType type, string rootName)
    {
        GC();
        this.item = item;
        Global.i.loc = Locale.Game;
        Global.i.m_gameType = type;
        UserUi.i.OnLittleGame();
        root = new GameObject(rootName);
        root.transform.parent = Global.i.transform;
        txtBone = Label("bone", string.Empty);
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

    /// <summary>The game's own texts and buttons under root.</summary>
    protected abstract void BuildUI();

    protected UILabel Label(string n, string text)
    {
        UILabel l = new GameObject(n).AddComponent<UILabel>();
        l.transform.parent = root.transform;
        l.text = text;
        return l;
    }

    protected GameObject Button(string n, string text, UIEventListener.VoidDelegate click)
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

    /// <summary>A request of the game, with the item and any more key/value pairs.</summary>
    protected void Send(string cmd, params object[] keyValues)
    {
        JSONObject jo = new JSONObject();
        jo.Add("m", ProtocolConstants.GameAttr.MSG_VAL);
        jo.Add("cmd", cmd);
        jo.Add(ProtocolConstants.GameAttr.GAME_TYPE, ServerType);
        if (item != null)
        {
            jo.Add("i", item.sId);
            jo.Add("idx", item.idx);
        }
        for (int n = 0; n + 1 < keyValues.Length; n += 2) jo.Add((string)keyValues[n], keyValues[n + 1]);
        GameUtils.SendMsg(jo);
    }

    protected void ShowBones()
    {
        txtBone.text = LocalLang.CommConst.STR_BONE + " " + boneCount;
    }

    // A reply may carry the player's money after the game ("md": gm, rmb).
    protected void UpdMoney(JSONObject json)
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
    public virtual void GC()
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
