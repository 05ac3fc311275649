using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The battle field: a camera, the two fighters (the pets of the record, each driven by a
/// BattleAI), their hit points, and the effects and weapons of the moves. Play builds it from a
/// battle record (ProtocolConstants.BattleMsg RECD_* keys: the friend and enemy pets, the winner,
/// the starting hit points, and the turns: attacker, damage, damage state flags, skill used) and
/// plays the turns one after another. A turn with a skill plays the skill's effect on the attacker
/// (battle/Particle/SKILL), which lasts EFFECT_TIME seconds and EFFECT_BOUTS turns and reports its
/// end (OnEffectEnd). At the end the loser falls, the field waits for the effects to end, then goes
/// away and tells ClientBattleManager.
/// </summary>
public class PvpScene : MonoBehaviour
{
    public static PvpScene i;

    public const float FIGHTER_X = 100f;                    //双方站位
    public const float HIT_GAP = 30f;                       //攻击时与对手的距离
    public const float RUN_TIME = 0.6f;                     //冲刺时间
    public const float END_TIME = 2.0f;                     //结束后停留时间
    public const string EFFECT_PATH = "battle/Particle/";   //技能特效
    public const float EFFECT_TIME = 1.0f;                  //技能特效时长
    public const int EFFECT_BOUTS = 1;                      //技能特效回合

    public Transform cam;
    public int curParticleNumber;
    public Dictionary<CatID, IDTransform> fighters = new Dictionary<CatID, IDTransform>();
    public Dictionary<CatID, int> hps = new Dictionary<CatID, int>();
    public Dictionary<CatID, UILabel> hpLabels = new Dictionary<CatID, UILabel>();

    private CatID friend;
    private CatID enemy;
    private CatID winner;
    private ArrayList turns;
    private Dictionary<Transform, DogSkin> models = new Dictionary<Transform, DogSkin>();

    /// <summary>Builds the field for the record and plays it.</summary>
    public static void Play(Hashtable recd)
    {
        GameObject go = new GameObject("PvpScene");
        if (Global.i != null)
        {
            go.transform.parent = Global.i.transform;
        }
        go.AddComponent<PvpScene>().Init(recd);
    }

    public void Awake()
    {
        i = this;
        cam = new GameObject("cam").transform;
        cam.parent = transform;
        cam.localPosition = new Vector3(0, 60, -300);
        cam.gameObject.AddComponent<Camera>();
    }

    void Init(Hashtable recd)
    {
        friend = CatID.Parse(CommonUtils.GetVal<string>(recd, ProtocolConstants.BattleMsg.RECD_FRIEND_GROUP));
        enemy = CatID.Parse(CommonUtils.GetVal<string>(recd, ProtocolConstants.BattleMsg.RECD_ENEMY_GROUP));
        winner = CatID.Parse(CommonUtils.GetVal<string>(recd, ProtocolConstants.BattleMsg.RECD_VICTORY_GROUP));
        turns = CommonUtils.GetVal<ArrayList>(recd, ProtocolConstants.BattleMsg.RECD_DATA) ?? new ArrayList();
        Hashtable hp = CommonUtils.GetVal<Hashtable>(recd, ProtocolConstants.BattleMsg.RECD_HP) ?? new Hashtable();

        AddFighter(friend, -FIGHTER_X, 90, CommonUtils.GetVal<int>(hp, friend.ToString()));
        AddFighter(enemy, FIGHTER_X, -90, CommonUtils.GetVal<int>(hp, enemy.ToString()));
        StartCoroutine(PlayTurns());
    }

    // A fighter: a model of the pet (the pet itself stays where it is) with a BattleAI, standing at
    // x and facing the other side.
    void AddFighter(CatID id, float x, float angleY, int hp)
    {
        GameData gd = DataFactory.GetData<UserData>(id.userId).GetGameData(id.index);
        DogSkin skin;
        Transform tf = DogMgr.i.BldButyDog(gd, transform, out skin);
        models[tf] = skin;
        tf.localPosition = new Vector3(x, 0, 0);
        tf.localEulerAngles = new Vector3(0, angleY, 0);
        tf.gameObject.AddComponent<BattleAI>();
        fighters[id] = new IDTransform(id, tf);
        hps[id] = hp;
        UILabel label = new GameObject("hp_" + id).AddComponent<UILabel>();
        label.transform.parent = transform;
        label.text = hp.ToString();
        hpLabels[id] = label;
    }

    IEnumerator PlayTurns()
    {
        // The fighters' Start runs on the next frame.
        yield return null;
        foreach (object o in turns)
        {
            Hashtable turn = o as Hashtable;
            if (turn == null)
            {
                continue;
            }
            CatID attacker = CatID.Parse(CommonUtils.GetVal<string>(turn, ProtocolConstants.BattleMsg.TURNS_ATTACKER));
            IDTransform att, def;
            if (!fighters.TryGetValue(attacker, out att))
            {
                continue;
            }
            def = fighters[attacker.Equals(friend) ? enemy : friend];
            BattleAI ai = att.tf.GetComponent<BattleAI>();
            // a new turn: the effects of the turns before have one turn less to last
            UpdateBouts();

            Vector3 home = att.tf.localPosition;
            Vector3 homeAngles = att.tf.localEulerAngles;
            Vector3 front = def.tf.localPosition + (home - def.tf.localPosition).normalized * HIT_GAP;

            SkillTable skill = (SkillTable)CommonUtils.GetVal<int>(turn, ProtocolConstants.BattleMsg.TURNS_ATTACKER_USE_SKILLS);
            if (skill != SkillTable.None)
            {
                ShowState(att, skill);
            }
            yield return StartCoroutine(ai.RunToTargetPos(att.tf, front, RUN_TIME, homeAngles));
            if (skill != SkillTable.None)
            {
                // the skill's effect shows on the attacker as it strikes
                yield return StartCoroutine(ai.PlayPreAnim("attack_pai", WrapMode.Once, 0.5f, 0f, EFFECT_PATH + (int)skill, att, Vector3.zero, EFFECT_TIME, EFFECT_BOUTS, 0, OnHit, new object[] { def, turn }));
            }
            else
            {
                yield return StartCoroutine(ai.PlayPreAnim("attack_pai", WrapMode.Once, 0.5f, OnHit, new object[] { def, turn }, false));
            }
            yield return StartCoroutine(ai.RunToTargetPos(att.tf, home, RUN_TIME, false));
            att.tf.localEulerAngles = homeAngles;
            ai.PlayAnim("attack_wait", WrapMode.Loop);
        }

        // The loser falls; the winner waits.
        foreach (IDTransform f in fighters.Values)
        {
            BattleAI ai = f.tf.GetComponent<BattleAI>();
            ai.PlayAnim(f.id.Equals(winner) ? "attack_wait" : "fail", WrapMode.Loop);
        }
        // the last turn is over too; the field stays until every effect has ended
        UpdateBouts();
        yield return new WaitForSeconds(END_TIME / ClientBattleManager.i.RecdDisplaySpeed);
        while (curParticleNumber > 0)
        {
            yield return null;
        }
        Debug.Log("[PvpScene] " + winner + " won against " + (winner.Equals(friend) ? enemy : friend));
        Gc();
    }

    void UpdateBouts()
    {
        foreach (particleLifeMgr life in GetComponentsInChildren<particleLifeMgr>())
        {
            life.UpdateBoutCount();
        }
    }

    /// <summary>An effect has ended (param: the fighter it was on).</summary>
    public void OnEffectEnd(object param)
    {
        IDTransform owner = param as IDTransform;
        Debug.Log("[PvpScene] effect of " + (owner != null ? owner.id.ToString() : string.Empty) + " ended");
    }

    // The hit lands: the target takes the damage, shows how it took it, and flinches.
    void OnHit(object param)
    {
        object[] arr = (object[])param;
        IDTransform def = (IDTransform)arr[0];
        Hashtable turn = (Hashtable)arr[1];
        int damage = CommonUtils.GetVal<int>(turn, ProtocolConstants.BattleMsg.TURNS_DAMAGES);
        int state = CommonUtils.GetVal<int>(turn, ProtocolConstants.BattleMsg.TURNS_DAMAGE_STATE);
        hps[def.id] = Mathf.Max(0, hps[def.id] - damage);
        hpLabels[def.id].text = hps[def.id].ToString();
        // an effect on the target that lasts some hits has one hit less to last
        foreach (particleLifeMgr life in def.tf.GetComponentsInChildren<particleLifeMgr>())
        {
            life.UpdateEffectCount();
        }
        ShowState(def, StateOf(state));
        if (StateOf(state) == DamageStateType.Hit)
        {
            BattleAI ai = def.tf.GetComponent<BattleAI>();
            ai.StartCoroutine(ai.PlayPreAnim("hurt", WrapMode.Once));
        }
    }

    /// <summary>What the state flags say happened, the first of interrupt, dodge, parry, strike
    /// back; a plain hit otherwise.</summary>
    public static DamageStateType StateOf(int flags)
    {
        DamageStateType[] order = { DamageStateType.Interrupt, DamageStateType.Dodge, DamageStateType.Parry, DamageStateType.StrikeBack };
        foreach (DamageStateType t in order)
        {
            if ((flags & (int)t) != 0)
            {
                return t;
            }
        }
        return DamageStateType.Hit;
    }

    void ShowState(IDTransform idtf, DamageStateType type)
    {
        NewDamageState().Set(type, idtf);
    }

    void ShowState(IDTransform idtf, SkillTable skill)
    {
        NewDamageState().Set(skill, idtf);
    }

    DamageState NewDamageState()
    {
        GameObject go = new GameObject("DamageState");
        go.transform.parent = transform;
        go.layer = gameObject.layer;
        return go.AddComponent<DamageState>();
    }

    /// <summary>
    /// Shakes the battle camera for duration seconds (display speed applied).
    /// </summary>
    public void CameraShake(float duration)
    {
        StartCoroutine(Shake(duration / ClientBattleManager.i.RecdDisplaySpeed));
    }

    IEnumerator Shake(float duration)
    {
        Vector3 org = cam.localPosition;
        float t = 0;
        while (t < duration)
        {
            t += Time.deltaTime;
            // The swing shrinks to nothing over the shake.
            float power = 4f * (1 - t / duration);
            cam.localPosition = org + new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0);
            yield return null;
        }
        cam.localPosition = org;
    }

    /// <summary>
    /// Puts the effect at path on the fighter parient, at local pos with local angles rot. It lives
    /// until duration seconds, bout rounds and effectCount uses are all spent (particleLifeMgr).
    /// </summary>
    public GameObject LoadEffect(string path, IDTransform parient, Vector3 pos, Vector3 rot, float duration, int bout, int effectCount)
    {
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parient.tf;
        go.transform.localPosition = pos;
        go.transform.localEulerAngles = rot;
        particleLifeMgr life = go.AddComponent<particleLifeMgr>();
        life.owner = parient.id;
        life.liftSeconds = duration / ClientBattleManager.i.RecdDisplaySpeed;
        life.lifBouts = bout;
        life.effectCount = effectCount;
        life.hitCall = OnEffectEnd;
        life.param = parient;
        curParticleNumber++;
        return go;
    }

    /// <summary>
    /// Throws the weapon effect at path from the fighter parient to the fighter target (or, when
    /// target is null, to targetPos, local to the field) in duration seconds; hitCall gets param
    /// when it arrives, then the weapon goes.
    /// </summary>
    public GameObject LoadWeapon(int kind, string path, IDTransform parient, IDTransform target, Vector3 targetPos, float duration, HitCallBack hitCall, object param)
    {
        GameObject prefab = Resources.Load(path, typeof(GameObject)) as GameObject;
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.name = "weapon" + kind;
        go.transform.parent = transform;
        go.transform.localPosition = parient.tf.localPosition;
        curParticleNumber++;
        Vector3 dest = target != null ? target.tf.localPosition : targetPos;
        StartCoroutine(Fly(go, dest, duration / ClientBattleManager.i.RecdDisplaySpeed, hitCall, param));
        return go;
    }

    IEnumerator Fly(GameObject go, Vector3 dest, float duration, HitCallBack hitCall, object param)
    {
        Vector3 start = go.transform.localPosition;
        float t = 0;
        while (t < duration && go != null)
        {
            t += Time.deltaTime;
            go.transform.localPosition = Vector3.Lerp(start, dest, t / duration);
            yield return null;
        }
        if (hitCall != null)
        {
            hitCall(param);
        }
        if (go != null)
        {
            curParticleNumber--;
            Destroy(go);
        }
    }

    /// <summary>The battle is over: the fighters and the field go.</summary>
    public void Gc()
    {
        foreach (KeyValuePair<Transform, DogSkin> m in models)
        {
            DogMgr.i.GcButyDog(m.Key, m.Value);
        }
        models.Clear();
        fighters.Clear();
        ClientBattleManager.i.EndFight();
        Destroy(gameObject);
    }

    public void OnDestroy()
    {
        if (i == this)
        {
            i = null;
        }
    }
}
