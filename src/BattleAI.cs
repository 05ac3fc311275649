/*
 * Drives a battle character's clips and scripted movement. The RunToTargetPos, MoveToTargetPos,
 * JumpToTargetPos and RotateToTargetPos coroutines write shared fields (start, destination,
 * velocity, duration, target transform) and raise one of the isRun, isJump, isMove or isRotate
 * flags. Update then advances time each frame, moves the target, and at the end snaps it to
 * destPos and loops an idle clip. The PlayPreAnim overloads play a clip, wait a fraction of its
 * length divided by ClientBattleManager.i.RecdDisplaySpeed, fire hit callbacks or load effects,
 * and return to "attack_wait". Once "fail" is the last accepted clip, every play path refuses
 * everything except "stand". All motions share the same fields, so starting a second motion
 * overwrites the first's timing and target.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

#pragma warning disable 219, 168
public class BattleAI : MonoBehaviour
{
    /// <summary>
    /// When true at Start, the character loops random clips from BattleDataCons.NPC_RAND_ANMS.
    /// </summary>
    public bool AutoPlay = false;
    /// <summary>
    /// Copy of NPC_RAND_ANMS, filled in Start and sampled by AutoPlayAnim.
    /// </summary>
    private List<string> anms;

    //动作
    private Animation anim;
    /// <summary>
    /// Hit callback and argument stored by the callback form of JumpToTargetPos, fired once by
    /// Update at the top of the jump.
    /// </summary>
    private HitCallBack callBack;
    private object param;

    //标记
    private bool isRun = false;
    private bool isJump = false;
    private bool isMove = false;
    private bool isRotate = false;
    /// <summary>
    /// Angular acceleration in degrees per second squared, used by the rotate motion.
    /// </summary>
    private float rotateA = 200;
    /// <summary>
    /// Name of the last clip accepted by PlayAnim. The value "fail" blocks every other clip until
    /// "stand" is played.
    /// </summary>
    private string lastAnm = string.Empty;

    //运动属性
    private bool noneInterput = false;
    private Vector3 startPos;
    private Vector3 speed;
    /// <summary>
    /// Only the y component is used, as the starting yaw speed of the rotate motion.
    /// </summary>
    private Vector3 rotateSpeed;
    private Transform target;
    private float time;
    private float takeTimes;
    private Vector3 tempPos;
    /// <summary>
    /// Local Euler angles applied when a managed run or a jump ends.
    /// </summary>
    private Vector3 tarAngles;
    /// <summary>
    /// Scales the jump arc height.
    /// </summary>
    private float per;
    private Vector3 destPos;
    /// <summary>
    /// At the end of a run, true applies tarAngles and loops "attack_wait"; false loops "stand".
    /// </summary>
    private bool managered = false;
    /// <summary>
    /// Height from the previous frame, compared with the current height to detect the start of
    /// descent.
    /// </summary>
    private float lastYpos;

    public void Awake()
    {
        anim = GameUtils.FindAnim(transform);
    }
    // Use this for initialization
    public void Start()
    {
        anms = new List<string>();
        for (int i = 0; i < BattleDataCons.NPC_RAND_ANMS.Count; i++)
        {
            anms.Add(BattleDataCons.NPC_RAND_ANMS[i]);
        }
        if (AutoPlay)
        {
            StartCoroutine(AutoPlayAnim());
        }

    }
    // Update is called once per frame
    public void Update()
    {
        if (this == null)
        {
            return;
        }
        if (isRun)
        {
            if (time < takeTimes)
            {
                time += Time.deltaTime;
                // Linear motion, because speed = (destPos - startPos) / takeTimes. The last step
                // can overshoot, which is why the else branch snaps to destPos.
                tempPos = startPos + speed * time;
                if (target != null)
                    target.localPosition = tempPos;
            }
            else
            {
                isRun = false;
                // The end branch touches target without a null check, so target must have been set
                // by a motion coroutine.
                target.localPosition = destPos;
                Vector3 v = target.localEulerAngles;
                // Clears the pitch LookAt may have added when start and destination heights
                // differ.
                v.x = 0;
                target.localEulerAngles = v;
                if (managered)
                {
                    target.localEulerAngles = tarAngles;
                    PlayAnim("attack_wait", WrapMode.Loop);
                }
                else
                {
                    PlayAnim("stand", WrapMode.Loop);
                }
            }
        }
        else if (isJump)
        {
            if (time < takeTimes)
            {
                time += Time.deltaTime;
                tempPos = startPos + speed * time;
                // The sine of the elapsed fraction of π peaks halfway. For example, at time =
                // takeTimes/2 the height is MAX_FLY_HIGHT * 1 * per. The y value replaces the
                // linear y, so the start and destination heights are ignored in flight.
                float tmp = (time / takeTimes) * Mathf.PI;
                tempPos.y = BattleDataCons.MAX_FLY_HIGHT * Mathf.Sin(tmp) * per;
                // The first frame whose height is lower than the last marks the apex. The callback
                // fires there once and is cleared.
                if (lastYpos > tempPos.y && callBack != null)
                {
                    callBack(param);
                    callBack = null;
                }
                lastYpos = tempPos.y;
                if (target != null)
                    target.localPosition = tempPos;
            }
          else
            {
                target.localPosition = destPos;
                Debug.Log("Jump end!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                isJump = false;
                target.localEulerAngles = tarAngles;
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else if (isMove)
        {
            if (time < takeTimes)
            {
                time += Time.deltaTime;
                tempPos = startPos + speed * time;
                if (target != null)
                    target.localPosition = tempPos;
            }
            else
            {
                target.localPosition = destPos;
                Debug.Log("move end!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!");
                isMove = false;
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else if (isRotate)
        {
            if (time < takeTimes)
            {
                time += Time.deltaTime;
                tempPos = startPos + speed * time;
                Vector3 angles = Vector3.up;
                // The yaw follows v0*t + ½*a*t², with v0 chosen by RotateToTargetPos so the yaw
                // reaches 630 degrees at t = takeTimes. The x and z angles are set to 0.
                angles.y = rotateSpeed.y * time + 0.5f * rotateA*time*time;
                Debug.Log("rot !!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!!! : " + angles);
                if (target != null)
                {
                    target.localPosition = tempPos;
                    target.localEulerAngles = angles;
                }
            }
            else
            {
                target.localPosition = destPos;
                isRotate = false;
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else
        {
            // With no motion active, the clock is reset and the target released.
            time = 0;
            target = null;
        }
    }

    /**自动播放动画**/
    public IEnumerator AutoPlayAnim()
    {
        if (this != null)
        {
            while (true)
            {
                // Each clip plays once and the loop waits its full unscaled length before picking
                // again. The loop only ends when the coroutine is stopped.
                int rand = CommonUtils.GetRandomInt(0, anms.Count - 1);
                string animName = anms[rand];
                float len = GetAnimationLength(animName);
                PlayAnim(animName, WrapMode.Once);
                yield return new WaitForSeconds(len);
            }
        }
    }

    /// <summary>
    /// Refuses while noneInterput is set, when the clip is missing (with a warning), or after
    /// "fail" for anything but "stand". Otherwise it records lastAnm and cross-fades over 0.3 s.
    /// Accepting "stand" is the only way out of the failed state.
    /// </summary>
    public void PlayAnim(string animName, WrapMode wrapMode)
    {
        if (this == null)
        {
            return;
        }
        if (noneInterput)
        {
            return;
        }
        if (GetComponent<Animation>()[animName] == null)
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
            return;
        }
        if (lastAnm == "fail" && animName != "stand")
        {
            return;
        }
        lastAnm = animName;
        GetComponent<Animation>()[animName].wrapMode = wrapMode;
        GetComponent<Animation>().CrossFade(animName, 0.3f);
    }

    /// <summary>
    /// Clip length in seconds at normal speed, not divided by RecdDisplaySpeed.
    /// </summary>
    public float GetAnimationLength(string animName)
    {
        return GetComponent<Animation>().GetClip(animName).length;
    }

    //播放一下动画
    public IEnumerator PlayPreAnim(string animName, WrapMode wrap)
    {
        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        if (GetComponent<Animation>()[animName] != null)
        {
            PlayAnim(animName, wrap);
            float len = GetComponent<Animation>()[animName].length;
            Debug.Log(animName + "length: " + len);
            // For example, a 1.2 s clip at display speed 2 waits 0.6 s.
            yield return new WaitForSeconds(len / ClientBattleManager.i.RecdDisplaySpeed);
            if(animName=="attack_pai"){
				// The camera shakes only after the whole "attack_pai" clip has played.
				PvpScene.i.CameraShake(0.5f);
            }            
            // The isRun check keeps the looping "run" started by RunToTargetPos from being
            // replaced while the run is still moving. The this != null check stops the switch
            // after the component is destroyed.
            if (!isRun && lastAnm!="fail" && this != null)
            {
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
        }
    }

    //播放一下动画
    public IEnumerator PlayPreAnim(string animName, WrapMode wrap, float delayAnmLenPer, HitCallBack hitCall, object param, bool bInterupt)
    {
        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        if (GetComponent<Animation>()[animName] != null)
        {
            PlayAnim(animName, wrap);
            // Set after PlayAnim so this clip itself starts, then other clips are blocked until
            // the fraction point. For example, len 2, delayAnmLenPer 0.5 and display speed 1 give
            // a 1 s lock.
            noneInterput = bInterupt;
            float len = GetComponent<Animation>()[animName].length;
            yield return new WaitForSeconds(len * delayAnmLenPer / ClientBattleManager.i.RecdDisplaySpeed);
            noneInterput = false;
            if (!isRun && lastAnm != "fail")
            {
                PlayAnim("attack_wait", WrapMode.Loop);
            }
            if (hitCall != null)
            {
                // The callback runs after the switch back to "attack_wait".
                hitCall(param);
            }
        }
        else
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
        }
    }
    public IEnumerator PlayPreAnim(float delay, string animName, WrapMode wrap)
    {
        // The initial delay is also divided by RecdDisplaySpeed before the clip is tried.
        yield return new WaitForSeconds(delay / ClientBattleManager.i.RecdDisplaySpeed);

        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        if (GetComponent<Animation>()[animName] != null)
        {
            PlayAnim(animName, wrap);
            float len = GetComponent<Animation>()[animName].length;
            Debug.Log(animName + "length: " + len);
            yield return new WaitForSeconds(len / ClientBattleManager.i.RecdDisplaySpeed);
            if (!isRun && lastAnm != "fail")
            {
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
        }
    }

    //播放带武器特效的动画
    public IEnumerator PlayPreAnim(string animName, WrapMode wrap, float delayAnmLenPer, IDTransform parient, string effectPath, float duration, int bout, int effectCount, bool moveFlag, Vector3 targetPos, HitCallBack hitCall, object param)
    {
        Debug.Log(gameObject.name + ":" + animName + "WrapMode :   " + wrap);
        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        if (GetComponent<Animation>()[animName] != null)
        {
            PlayAnim(animName, wrap);
            float len = GetComponent<Animation>()[animName].length;
            yield return new WaitForSeconds(len * delayAnmLenPer / ClientBattleManager.i.RecdDisplaySpeed);
            // The hit callback goes to LoadWeapon instead of being called here.
            PvpScene.i.LoadWeapon(0, effectPath, parient, null, targetPos, duration, hitCall, param);
            if (!isRun && lastAnm != "fail")
            {
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
        }
    }
    public IEnumerator PlayPreAnim(string animName, WrapMode wrap, float delayAnmLenPer, float delay, IDTransform parient, string effectPath, Vector3 pos, float duration, int bout, int effectCount, bool moveFlag, Vector3 targetPos, HitCallBack hitCall, object param)
    {
        yield return new WaitForSeconds(delay / ClientBattleManager.i.RecdDisplaySpeed);

        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        if (GetComponent<Animation>()[animName] != null)
        {
            PlayAnim(animName, wrap);
            float len = GetComponent<Animation>()[animName].length;
            yield return new WaitForSeconds(len * delayAnmLenPer / ClientBattleManager.i.RecdDisplaySpeed);
            // With moveFlag, a weapon is launched and given the callback. Without it, a fixed
            // effect is loaded on parient and hitCall fires at once.
            if (moveFlag)
            {
                PvpScene.i.LoadWeapon(0, effectPath, parient, null, targetPos, duration, hitCall, param);
            }
            else
            {
                PvpScene.i.LoadEffect(effectPath, parient, Vector3.zero, Vector3.zero, duration, bout, effectCount);
                if (hitCall != null)
                {
                    hitCall(param);
                }
            }
            if (!isRun && lastAnm != "fail")
            {
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
        }
    }

    public IEnumerator PlayPreAnim(string animName, WrapMode wrap, float delayAnmLenPer, float delay, string effectPath, IDTransform parient, Vector3 pos, float duration, int bout, int effectCount, HitCallBack hitCall, object param)
    {
        yield return new WaitForSeconds(delay / ClientBattleManager.i.RecdDisplaySpeed);

        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        if (GetComponent<Animation>()[animName] != null)
        {
            // The effect loads before the clip starts. Interruptions are then locked for the whole
            // clip: the hit comes at the fraction point and the lock lifts after the rest. For
            // example, len 1, delayAnmLenPer 0.3 and display speed 1 hit at 0.3 s and unlock at
            // 1.0 s.
            PvpScene.i.LoadEffect(effectPath, parient, pos, Vector3.zero, duration, bout, effectCount);
            PlayAnim(animName, wrap);
            noneInterput = true;
            float len = GetComponent<Animation>()[animName].length;
            yield return new WaitForSeconds(len * delayAnmLenPer / ClientBattleManager.i.RecdDisplaySpeed);
            if (hitCall != null)
            {
                hitCall(param);
            }
            yield return new WaitForSeconds(len * (1 - delayAnmLenPer) / ClientBattleManager.i.RecdDisplaySpeed);
            noneInterput = false;
            if (!isRun && lastAnm != "fail")
            {
                PlayAnim("attack_wait", WrapMode.Loop);
            }
        }
        else
        {
            Debug.LogWarning(gameObject.name + "doesnt have animtion:" + animName);
        }
    }
    public IEnumerator PlayPreAnim(string animName, WrapMode wrap, float speed, float delay, HitCallBack hitCall, object param)
    {
        // This delay is not divided by RecdDisplaySpeed. The clip is started through GameUtils
        // rather than PlayAnim, so neither lastAnm nor noneInterput is applied to it.
        yield return new WaitForSeconds(delay);
        float times = GetAnimationLength(animName) / speed;
        if (lastAnm == "fail" && animName != "stand")
        {
            yield break;
        }
        GameUtils.PlayAnim(anim, animName, speed, WrapMode.Once, gameObject.layer, PlayMode.StopSameLayer);
        // The hit falls at half the scaled duration. The second half waits 0.01 s less, then the
        // playback speed is reset to 1.
        yield return new WaitForSeconds((times / ClientBattleManager.i.RecdDisplaySpeed) / 2);
        if (hitCall != null)
        {
            hitCall(param);
        }
        yield return new WaitForSeconds((times / ClientBattleManager.i.RecdDisplaySpeed) / 2-0.01f);
        AnimationManager.GetInstance(gameObject.name).ChgSpeed(anim, 1);
        if (!isRun && lastAnm != "fail")
        {
            PlayAnim("attack_wait", WrapMode.Loop);
        }
        
    }

    public IEnumerator PlayPreAnims(string[] animName, float time, WrapMode wrap, HitCallBack hitCall, object param)
    {
        float times = 0;
        for (int i = 0; i < animName.Length; i++)
        {
            times += GetAnimationLength(animName[i]);
        }
        // Stretches the sequence to fill time. For example, clips of 1.0 s and 0.5 s with time 3
        // give speed 0.5, so the waits are 2.0 s and 1.0 s, 3 s in total at display speed 1. The
        // hit comes after the last clip.
        float speed = times / time;
        if (lastAnm == "fail" && animName[0] != "stand")
        {
            yield break;
        }
        for (int i = 0; i < animName.Length; i++)
        {
            // Missing clips are skipped without any wait.
            if (GetComponent<Animation>()[animName[i]] != null){
                GameUtils.PlayAnim(anim, animName[i], speed, WrapMode.Once, gameObject.layer, PlayMode.StopSameLayer);
                yield return new WaitForSeconds(GetAnimationLength(animName[i]) / speed/ ClientBattleManager.i.RecdDisplaySpeed);
                }
        }
        if (hitCall != null)
        {
            hitCall(param);
        }
        AnimationManager.GetInstance(gameObject.name).ChgSpeed(anim, 1);
        if (!isRun && lastAnm != "fail")
        {
            PlayAnim("attack_wait", WrapMode.Loop);
        }
    }

    //冲刺至目标
    public IEnumerator RunToTargetPos(Transform self, Vector3 pos, float time,Vector3 angles)
    {
        managered = true;
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("run to pos:" + pos);
        // The run clip coroutine starts first, then isRun is raised in the same frame, so when
        // that coroutine later resumes it sees isRun and leaves "run" looping.
        StartCoroutine(PlayPreAnim("run", WrapMode.Loop));
        Debug.Log("run start to pos:   " + pos);
        destPos = pos;
        isRun = true;
        startPos = self.localPosition;
        self.LookAt(pos);
        // For example, moving from (0,0,0) to (6,0,0) with time 2 at display speed 2 gives
        // takeTimes 1 and speed (6,0,0) per second. The final wait lasts as long as the motion, so
        // callers can yield on this coroutine.
        takeTimes = time / ClientBattleManager.i.RecdDisplaySpeed;
        speed = (pos - startPos) / takeTimes;
        this.time = 0;
        target = self;
        tarAngles = angles;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed);
    }

    public IEnumerator RunToTargetPos(Transform self, Vector3 pos, float time, bool managered)
    {
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("run to pos:" + pos);
        StartCoroutine(PlayPreAnim("run", WrapMode.Loop));
        isRun = true;
        destPos = pos;
        startPos = self.localPosition;
        self.LookAt(pos);
        takeTimes = time / ClientBattleManager.i.RecdDisplaySpeed;
        speed = (pos - startPos) / takeTimes;
        this.time = 0;
        target = self;
        // This form leaves tarAngles unchanged, so a managed end applies whatever tarAngles was
        // last set.
        this.managered = managered;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed) ;
    }

    public IEnumerator MoveToTargetPos(Transform self, Vector3 pos, float time)
    {
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("move to pos:" + pos);
        StartCoroutine(PlayPreAnim("attack_wait", WrapMode.Loop));
        Debug.Log("move start to pos:   " + pos);
        destPos = pos;
        isMove = true;
        startPos = self.localPosition;
        // The slide happens without turning. Its speed and duration use the raw time; only the
        // coroutine's own wait is divided by RecdDisplaySpeed.
        speed = (pos - startPos) / time;
        this.time = 0;
        takeTimes = time;
        target = self;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed);

    }

    public IEnumerator MoveToTargetPos(Transform self, Vector3 pos, float time,HitCallBack callBack,object param)
    {
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("move to pos:" + pos);
        StartCoroutine(PlayPreAnim("attack_wait", WrapMode.Loop));
        Debug.Log("move start to pos:   " + pos);
        destPos = pos;
        isMove = true;
        startPos = self.localPosition;
        takeTimes = time / ClientBattleManager.i.RecdDisplaySpeed;
        speed = (pos - startPos) / takeTimes;
        this.time = 0;
        target = self;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed);
        // The callback fires once the scaled duration has elapsed.
        if (callBack != null)
        {
            callBack(param);
        }
    }

    public IEnumerator JumpToTargetPos(Transform self, string anm, Vector3 pos, float time, Vector3 angles,float percent)
    {
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("run to pos:" + pos);
        StartCoroutine(PlayPreAnim(anm, WrapMode.Once));
        Debug.Log("run start to pos:   " + pos);
        // The first 0.5 s, scaled, lets the take-off clip start before the flight begins.
        yield return new WaitForSeconds(0.5f / ClientBattleManager.i.RecdDisplaySpeed);
        isJump = true;
        destPos = pos;
        startPos = self.localPosition;
        self.LookAt(pos);
        speed = (pos - startPos) / ((time - 0.5f) / ClientBattleManager.i.RecdDisplaySpeed);
        this.time = 0;
        // The flight lasts time - 0.5, scaled; for example, time 1.5 at display speed 1 gives a 1
        // s flight. With time at or below 0.5 the flight has no positive duration, and Update
        // snaps to pos on its next frame.
        takeTimes = (time - 0.5f) / ClientBattleManager.i.RecdDisplaySpeed;
        target = self;
        tarAngles = angles;
        per = percent;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed);
    }

    public IEnumerator JumpToTargetPos(Transform self, string anm, Vector3 pos, float time, Vector3 angles, float percent,HitCallBack hitCall,object param)
    {
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("run to pos:" + pos);
        StartCoroutine(PlayPreAnim(anm, WrapMode.Once));
        Debug.Log("run start to pos:   " + pos);
        yield return new WaitForSeconds(0.5f / ClientBattleManager.i.RecdDisplaySpeed);
        isJump = true;
        callBack = hitCall;
        this.param = param;
        // Resetting lastYpos to 0 makes the apex test start fresh for this jump.
        lastYpos = 0;
        destPos = pos;
        startPos = self.localPosition;
        self.LookAt(pos);
        speed = (pos - startPos) / ((time - 0.5f) / ClientBattleManager.i.RecdDisplaySpeed);
        this.time = 0;
        takeTimes = (time - 0.5f) / ClientBattleManager.i.RecdDisplaySpeed;
        target = self;
        tarAngles = angles;
        per = percent;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed);
    }

    public IEnumerator RotateToTargetPos(Transform self, Vector3 pos, float time)
    {
        if (lastAnm == "fail")
        {
            yield break;
        }
        Debug.Log("move to pos:" + pos);
        StartCoroutine(PlayPreAnim("attack_wait", WrapMode.Loop));
        Debug.Log("move start to pos:   " + pos);
        destPos = pos;
        isRotate = true;
        startPos = self.localPosition;
        speed = (pos - startPos) / time;
        // Solves v0 = (630 - ½*a*t²)/t so the yaw reaches 180*3.5 = 630 degrees at t = time. For
        // example, with time 1 and rotateA 200, v0 = 530 and 530 + 100 = 630. This motion uses the
        // raw time.
        rotateSpeed.y = (180*3.5f - 0.5f * rotateA * time * time) / time;
        this.time = 0;
        takeTimes = time;
        target = self;
        yield return new WaitForSeconds(time / ClientBattleManager.i.RecdDisplaySpeed);
    }
}
