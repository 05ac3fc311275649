using UnityEngine;
using System.Collections;

/// <summary>
/// The catch-the-frisbee mini-game, opened from the frisbee item in the room. Opening asks the
/// server for the bones at stake (game msg MSG_GET_MONEY, game_type 3); a throw asks for the
/// result (MSG_GET_RESULT): "result" GAME_WIN means the pet catches the frisbee and wins the
/// bones (BONE_COUNT), GAME_FAIL that it misses. A round lasts from the throw until the pet is
/// back (ROUND_TIME); the game cannot be left meanwhile.
/// </summary>
public class FresbeeMgr : LittleGameMgr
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

    public GameObject btnThrow;

    protected override string ServerType { get { return ProtocolConstants.GameAttr.GAME_TYPE_FRESBEE; } }

    public static void OpenUI(BagItem item)
    {
        i.Open(item);
    }

    void Open(BagItem item)
    {
        Open(item, GameType.ENUM_CatchFresbee, "FresbeeGame");
    }

    protected override void BuildUI()
    {
        txtResult = Label("result", string.Empty);
        btnThrow = Button("btnThrow", LocalLang.OK, OnClickThrow);
        NGUITools.SetActive(btnThrow, false);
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
                    ShowBones();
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
                    ShowBones();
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
}
