/*
 * A ball item that the player can drag and throw, and that a double tap turns into a juggling
 * round in which each tap sends it toward a dog's head and counts a hit. Update keeps it inside
 * House.i.actScope, keeps a shadow under it, and shows the task "10007" prompts. The touch
 * handlers switch between drag mode, where the body is kinematic and follows the finger, and play
 * mode, where AddForce launches the ball. OnCollisionEnter either bounces the ball off the dog's
 * head or ends the round. EndPlayBall then uses up items, gives the dog joy, updates achievement
 * "11" and shows dialogs whose OK starts a new round through DoubleClick.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(SphereCollider))]
public class Ball : ItemPack
{
    /// <summary>
    /// Reset by AddItemToScene and set on the first Update in which UpdFunction lifts the new ball
    /// off the floor, so the ball goes to a dog only once per placement.
    /// </summary>
    bool inited;
    /// <summary>
    /// True only while a drag is in progress; FingerTouchMove ignores events when it is false.
    /// </summary>
    bool touched;
    /// <summary>
    /// Time.time of the last single tap. A second tap within 0.3 s counts as a double tap, and
    /// setting it to 0 afterwards keeps a third tap from counting again.
    /// </summary>
    float preClickTime;

    /// <summary>
    /// forceX is the horizontal launch speed and grows with each tap in AddForce; forceY is solved
    /// there so the arc reaches the dog.
    /// </summary>
    float forceX, forceY;
    public float ForceX
    {
        get{
            return forceX;
        }
        set{
            forceX = value;
        }
    }
    /// <summary>
    /// Created once in StartFunc, moved every Update and destroyed in GC.
    /// </summary>
    Transform shadowTrans;

    /// <summary>
    /// Static, so every Ball instance shares one play-mode flag; while it is set, UpdFunction does
    /// no clamping.
    /// </summary>
    public static bool playBall = false;

    #region //接球功能
    /// <summary>
    /// Set once the tap prompt has been shown, so the first counted tap can hide it.
    /// </summary>
    bool ballClick;
    /// <summary>
    /// Set on the first double tap during the task, which stops Update from showing the double-tap
    /// prompt again.
    /// </summary>
    bool ballDoubleClick;
    /// <summary>
    /// True from a launch until the next collision of any kind; a tap while it is still set resets
    /// the count instead of launching.
    /// </summary>
    bool isClick;
    /// <summary>
    /// Set when the ball hits the dog's head and cleared by DoubleClick; Update's task branch acts
    /// on it.
    /// </summary>
    bool collisionFlag;

    /// <summary>
    /// Lowest finger y seen during the current drag; FingerTouchEnd uses it to size the throw.
    /// </summary>
    float lowerY;

    /// <summary>
    /// Base64 copy of _playCnt written by the playCnt setter and compared by its getter.
    /// </summary>
    string playCntBase64;
    int _playCnt;
    #endregion
    #region 基础方法

    public override void StartFunc()
    {
        base.StartFunc();
        ForceX = 80; forceY = 50;
        if (shadowTrans == null)
        {
            // The shadow sits at height 0.1 under the ball and is half size for BALL_ID_CANT_PLAY.
            shadowTrans = Store.i.GetGo("other/fbx/shadow", this).transform;
            shadowTrans.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
            shadowTrans.parent = Global.i.itemTier;
            if (targetData.sId == Constants.BALL_ID_CANT_PLAY)
            {
                shadowTrans.localScale = Vector3.one * 0.5f;
            }
        }

        if (TaskManager.IsCurrentTask("10007"))
        {
            NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_BALL_MSG);
        }
        // Keeps Update's first-landing branch off until AddItemToScene clears moved.
        moved = true;
    }

    public override void ResetTexture(string itemId)
    {
        Texture texture = Store.i.GetRes<Texture>(GameUtils.GetResPathById(itemId));
        GetComponent<Renderer>().material.mainTexture = texture;
    }

    #endregion
    #region 更新
    public void Update()
    {
        if (playBall)//玩球模式
        {
            //歪的话改为中性
            if (GetComponent<Rigidbody>().velocity.z != 0)
            {
                // Only z is zeroed, so the ball stays in a plane facing the camera while x and y
                // keep the arc.
                Vector3 vel = GetComponent<Rigidbody>().velocity;
                vel.z = 0;
                GetComponent<Rigidbody>().velocity = vel;
            }
            Constants.playBallPos = transform.position;

            //1.0版进行玩球时，球在犬与摄像机之间会产生错误引导
            if (TaskManager.IsOnGuide 
                && TaskManager.IsCurrentTask("10007"))
            {
                if (DogTf == null)
                {
                    return;
                }
                if (collisionFlag && playCnt == 0)
                {
                    // Distance is compared squared: more than 80 units from the dog (6400 squared)
                    // after a head hit with no counted tap freezes the ball and points the hand at
                    // it.
                    if ((Constants.playBallPos - DogTf.position).sqrMagnitude > 80 * 80)
                    {
                        GetComponent<Rigidbody>().useGravity = false;
                        GetComponent<Rigidbody>().velocity = Vector3.zero;
                        transform.eulerAngles = Vector3.zero;
                        ItemManager.HandTf.transform.position = transform.position + new Vector3(-10, -15, 15);
                        Vector3 pos = GameUtils.WorldToScreenPoint(ItemManager.HandTf.transform.position);
                        GuideUI.i.ShowDes(LocalLang.TaskConst.TASK_BALL_CLICK, pos);
                        ballClick = true;
                    }
                }
            }
        }
        else
        {
            //1.0版当球未被碰触时，用选中效果替代“碰球后会飞出去”选择提示。
            if (TaskManager.IsOnGuide &&
                TaskManager.IsCurrentTask("10007"))
            {
                NoticeUi.i.gameObject.SetActiveRecursively(true);
                // Outside play mode during task "10007", the double-tap prompt keeps showing until
                // the first double tap or a counted hit.
                if (!ballDoubleClick && playCnt == 0)
                {
                    transform.eulerAngles = Vector3.zero;
                    ItemManager.HandTf.transform.position = transform.position + new Vector3(-10, -15, 15);
                    Vector3 pos = GameUtils.WorldToScreenPoint(ItemManager.HandTf.transform.position);
                    GuideUI.i.ShowDes(LocalLang.TaskConst.TASK_BALL_CLICK_DOUBLE, pos);
                }
            }
        }

        #region UpdFunction
        // UpdFunction returns true only on a frame where it had to lift the ball back above the
        // floor, so this branch runs when the ball lands.
        if (UpdFunction())
        {
            #region 玩球状态
            if (!inited && !touched && !moved)
            {
                inited = true; //刚发下来的一刻屏蔽
                // The dog holding the item comes first; GetDogTf(targetData) is the fallback.
                DogTf = handItemDogTf;
                if (DogTf == null)
                {
                    DogTf = GetDogTf(targetData);
                }

                // The dog gets the ball as its target only if its "forBall" animation is accepted.
                if (DogTf != null && //可以发送球犬子
                    AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.GetComponent<Animation>(), "forBall"))
                {
                    DogTf.GetComponent<BaseDogScript>().TargetItem = transform;
                    DogTf.GetComponent<BaseDogScript>().targetData = targetData;
                }
            }
            EndPlayBall();
            #endregion
        }
        #endregion

        // The shadow follows the ball's x and z at 0.1 above the current floor height, and its
        // rotation is reset so the ball's spin does not tilt it.
        Vector3 pBall = transform.position;
        pBall.y = 0.1f;
        pBall.y += House.i.GetDogYPos();
        shadowTrans.eulerAngles = Vector3.zero;
        shadowTrans.position = pBall;
        CheckPosition();
    }

    public override bool UpdFunction()
    {
        if (playBall)
        {
            return false;
        }

        // The entries are read as min x, max x, min z and max z. Example: actScope[0] = -300 and x
        // = -320 gives x = -300 and stops the motion.
        int[] actScope = House.i.actScope;
        if (actScope == null || actScope.Length <= 0)
        {
            return false;
        }
        if (transform.position.x < actScope[0])
        {
            transform.position = new Vector3(actScope[0], transform.position.y, transform.position.z);
            // Velocities are only reset on a dynamic body; a kinematic body is being dragged.
            if (!GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
        }
        else if (transform.position.x > actScope[1])
        {
            transform.position = new Vector3(actScope[1], transform.position.y, transform.position.z);
            if (!GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
        }

        if (transform.position.z < actScope[2])
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, actScope[2]);
            if (!GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
        }
        else if (transform.position.z > actScope[3])
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, actScope[3]);
            if (!GetComponent<Rigidbody>().isKinematic)
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
            }
        }
        // One unit of sinking is allowed. Example: radius 10 and floor 0 turn y 8.5 into y 10 and
        // make the method return true.
        if (transform.position.y < (GetComponent<Collider>() as SphereCollider).radius - 1)
        {
            float y = (GetComponent<Collider>() as SphereCollider).radius;
            y += House.i.GetDogYPos();
            transform.position = new Vector3(transform.position.x, y, transform.position.z);
            return true;
        }

        // A ball that has been handed out and is not being dragged is capped at height 500.
        if (inited && !touched)
        {
            if (transform.position.y > 500)
            {
                transform.position = new Vector3(transform.position.x, 500, transform.position.z);
                if (!GetComponent<Rigidbody>().isKinematic)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }
            }
        }
        return false;
    }
    #endregion
    /// <summary>
    /// Returns true only when play mode starts. It returns false with no dog or a sick dog, and it
    /// leaves play mode and returns false if a round is already on. Otherwise it resets the count,
    /// makes the body dynamic and places the dog and the ball.
    /// </summary>
    bool DoubleClick(FingerTouch evt)
    {
        // Clearing this stops Update's freeze until the ball hits the head again.
        collisionFlag = false;

        if (DogTf == null)
        {
            return false;
        }
        if (DataFactory.GetData<GameData>(DogTf.name).IsSick)
        {
            return false;
        }

        InfoUi.Unact();

        if (TaskManager.IsOnGuide
            && TaskManager.IsCurrentTask("10007"))
        {
            NoticeUi.iNoteForever(LocalLang.TaskConst.TASK_BALL_TEACH);
            if (!ballDoubleClick && GuideUI.i != null)
            {
                ballDoubleClick = true;
                GuideUI.i.HideDes();
            }
        }

        if (playBall)//再次点击解除“玩球模式”
        {
            playBall = false;
            return false;
        }

        playCnt = 0;
        ItemManager.ShowPlayScore(true, DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"), playCnt);

        ForceX = 80; //力
        playBall = true;
        GetComponent<Rigidbody>().isKinematic = false;
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().velocity = Vector3.zero;

        // The dog is put at screen point (50,100), 200 past the near plane, with y fixed at 0 on
        // floor 1 or 180 on floor 2.
        Vector3 pDog = GameUtils.GetWorldPosition(new Vector3(50, 100, Global.i.actCamera.GetComponent<Camera>().nearClipPlane + 200));
        if (House.i.m_nCurFloor == 1)
        {
            pDog.y = 0;
        }
        if (House.i.m_nCurFloor == 2)
        {
            pDog.y = 180;
        }

        float deltaX = 0;//犬偏移量，用于将镜头移入范围
        // x is clamped to [-200,200] and the overshoot moves the camera. Example: x = -260 gives
        // deltaX = -60, the dog at -200 and a camera target of x + 60.
        if (pDog.x < -200)
        {
            deltaX = pDog.x + 200;

            pDog.x = -200;
        }
        else if (pDog.x > 200)
        {
            deltaX = pDog.x - 200;
            pDog.x = 200;
        }
        if (deltaX != 0)
        {
            Vector3 novel = Global.i.actCamera.position;
            novel.x -= deltaX;
            Global.i.actBaseCam.MoveX2(novel.x);
        }


        DogTf.transform.position = pDog;
        // The dog turns 270° about y, and the ball starts 80 above it and 20 toward -x.
        DogTf.transform.localRotation = Quaternion.AngleAxis(270, Vector3.up);
        Vector3 pBall = DogTf.position;
        pBall.y += 80;
        pBall.x -= 20;
        transform.position = pBall;
        if (DogTf != null)
        {
            //发送球给犬
            AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.GetComponent<Animation>(), "playBall");
            //其他犬观望犬
            Transform iViewDogTf = null;
            int viewCnt = 0;
            // Spectator offsets come out as 0, -20, +40, -60 and so on along x. A sick dog is
            // skipped before viewCnt grows, so it takes no slot.
            int viewX = -1;
            foreach (Transform dogTf in DogMgr.i.AllDogs.Values)
            {
                if (DogTf == dogTf)//发球犬
                {
                    continue;
                }
                iViewDogTf = dogTf;
                if (DataFactory.GetData<GameData>(iViewDogTf.name).IsSick)
                {
                    continue;
                }
                Vector3 p = GameUtils.GetWorldPosition(new Vector3(Cons.hScrnH, 0, Global.i.actCamera.GetComponent<Camera>().nearClipPlane + 250));
                p.x -= deltaX + viewCnt * 20 * viewX;
                viewCnt++;
                viewX *= -1;
                p.y = House.i.GetDogYPos();
                iViewDogTf.position = p;
                iViewDogTf.localRotation = Quaternion.AngleAxis(0, Vector3.up);
                AnimationManager.GetInstance(iViewDogTf.name).PlayTargetAnimation(iViewDogTf.GetComponent<Animation>(), "viewPlayBall");
            }
        }

        ItemManager.ShowPlayScore(true, DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"), playCnt);
        return true;
    }

    public void AddForce(FingerTouch evt)
    {
        if (DogTf == null)
        {
            return;
        }
        // The tap height above the ball's center, in radii, scales ForceX by 40% per radius.
        // Example: radius 10, tap 5 above, ForceX 80 gives 80 + 0.5·80·0.4 = 96. The value carries
        // over to later taps.
        float ydivX = evt.hitStartPos.y - transform.position.y;
        float ydvX = 0;
        ydvX = ydivX / (GetComponent<Collider>() as SphereCollider).radius;
        ForceX += ydvX * ForceX * 0.4f;

        float len = Mathf.Abs(DogTf.position.x - transform.position.x) - 8;
        // Flight time is the x distance minus 8, divided by ForceX. forceY solves forceY·t −
        // g·t²/2 = −hight, so the ball has dropped by hight when it reaches the dog's x.
        float cost = len / ForceX;
        Vector3 G = Physics.gravity;
        float hight = Mathf.Abs(DogTf.position.y - transform.position.y);
        forceY = (0.5f * (-G.y) * cost * cost - hight) / cost;

        Vector3 force = new Vector3(ForceX, forceY, 0);
        GetComponent<Rigidbody>().useGravity = true;
        // VelocityChange adds straight to the velocity and ignores mass.
        GetComponent<Rigidbody>().AddForce(force, ForceMode.VelocityChange);

        // z is snapped to the dog's z so the flight in the x-y plane meets its head.
        Vector3 aimPos = transform.position;
        aimPos.z = DogTf.position.z;
        transform.position = aimPos;

        AnimationManager.GetInstance(DogTf.GetComponent<BaseDogScript>().characterName).PlayTargetAnimation(DogTf.GetComponent<BaseDogScript>().anim, "playBall");
        // Times the dog's hitting animation to the flight time.
        StartCoroutine(PlayBallAct(cost));
    }

    #region 手势事件
    public override void FingerTouchBegin(FingerTouch evt)
    {
        if (!GetComponent<Rigidbody>().isKinematic)
        {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }
        if (playBall)
        {
            #region 玩球状态下
            // A second tap before any collision zeroes the count and does not launch the ball.
            if (isClick)
            {
                playCnt = 0;
                return;
            }
            AddForce(evt);

            //是否连续击球（前提是点击次数=1）
            if (!isClick)
            {
                isClick = true;
                playCnt++;
                ItemManager.ShowPlayScore(true, DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"), playCnt);

                if (ballClick && GuideUI.i != null)
                {
                    GuideUI.i.HideDes();
                }
            }
            #endregion
        }
        else
        {
            #region 非玩球状态下
            base.FingerTouchBegin(evt);
            // A double tap needs both the nId test and a gap of less than 0.3 s since the last
            // tap.
            if ((targetData.nId & 538902528) != 2147479552 && Time.time - preClickTime < 0.3f)//双击
            {
                touched = false; //一旦双击就不在拖动
                DoubleClick(evt);
                preClickTime = 0;
            }
            else
            {
                // A single tap starts a drag: the ball jumps under the finger, 150 past the near
                // plane, and becomes kinematic without gravity so it follows the finger.
                preClickTime = Time.time;
                //沿着手指点触方向的直线方向移动
                Vector3 pBall = GameUtils.GetWorldPosition(new Vector3(evt.position.x, evt.position.y, Global.i.actCamera.GetComponent<Camera>().nearClipPlane + 150));
                transform.position = pBall;
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().isKinematic = true;
                // beginEvt is where the drag started, which starts the search for the lowest
                // point.
                lowerY = beginEvt.position.y;
                if (DogTf != null
                    && !DataFactory.GetData<GameData>(DogTf.name).IsSick)
                {
                    DogMgr.i.DogStand(DogTf);
                }
                touched = true;
            }
            #endregion
        }
    }

    public override void FingerTouchMove(FingerTouch evt)
    {
        if (!touched)
        {
            return;
        }
        base.FingerTouchMove(evt);

        if (moveEvt.position.y < lowerY)
        {
            lowerY = moveEvt.position.y;
        }
        //限制不会低到地面以下
        float radius = (GetComponent<Collider>() as SphereCollider).radius;
        if(House.i.m_nCurFloor == 2){
			radius += 180;
		}
        if (transform.position.y < radius)
        {
            transform.position = new Vector3(transform.position.x, radius, transform.position.z);
        }
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        base.FingerTouchEnd(evt);
        // Physics comes back before the throw forces are added, because AddForce has no effect on
        // a kinematic body.
        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;

        if (targetData == null)//切换房间后下落无须附加该力
        {
            if (DogTf == null)//因为犬停止连接，保险处理
            {
                DogTf = DogMgr.i.iDog;
            }
            DogMgr.i.DogStand(DogTf);
            return;
        }
        float ydv = 0;
        if (moveEvt != null)
        {
            ydv = endEvt.position.y - moveEvt.position.y;
        }
        // A finger that was not rising at release (or no move event) gets a fixed toss: up 10 and
        // -z 20.
        if (ydv <= 0)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.up * 10, ForceMode.VelocityChange);
            GetComponent<Rigidbody>().AddForce(-Vector3.forward * 20, ForceMode.VelocityChange);
        }
        else
        {
            // Otherwise the size comes from the rise above the lowest point. Example: end y 400
            // and lowerY 250 give 150, so up 30 and -z 50.
            ydv = endEvt.position.y - lowerY;
            GetComponent<Rigidbody>().AddForce(Vector3.up * ydv/5, ForceMode.VelocityChange);
            GetComponent<Rigidbody>().AddForce(-Vector3.forward * ydv/3, ForceMode.VelocityChange);
        }

        // The receiving dog is the selected dog if there is one, else GetDogTf(targetData).
        DogTf = DogMgr.i.GetNowSltDog();
        if (DogTf == null)//如果感应范围外取消
        {
            DogTf = GetDogTf(targetData);
        }
        if (DogTf != null)
        {
            // Outside the player's own room, a sick dog named with the player's user id is swapped
            // for DogMgr.i.oDog.
            if (!Global.i.IsMyRoom //不是自己的窝 且 看到的是虚拟犬时强制切换为用户犬
                && DataFactory.GetData<GameData>(DogTf.name).IsSick
                && DogTf.name == DataFactory.MyUserId)
            {
                DogTf = DogMgr.i.oDog;
            }
            DogTf.GetComponent<BaseDogScript>().TouchBallEnd(this);
        }

        touched = false;
    }

    public override void FingerTouchCancel(FingerTouch evt)
    {
        base.FingerTouchCancel(evt);
        // A cancelled touch is treated as a release, so the body does not stay kinematic.
        FingerTouchEnd(evt);
    }
    #endregion
    public override void AddItemToScene(BagItem itemData, Vector3 pos)
    {
        Debug.Log("Ball.cs AddItemToScene begin!");
        base.AddItemToScene(itemData, pos);
        Debug.Log("Ball.cs AddItemToScene end!");
        // Clearing both flags lets Update hand the new ball to a dog when it first lands.
        inited = false; //后续控制复位
        moved = false;
    }

    IEnumerator PlayBallAct(float flyBallTime)
    {
        string animState = AnimBase.GetAnimBase("play_ball");
        float wait = 0;
        if (DogTf != null)
        {
            // Waits the flight time minus three quarters of the play_ball clip, then swaps in
            // "playBallAct". Example: 1.2 s flight and 0.8 s clip give a 0.6 s wait.
            wait = flyBallTime - DogTf.GetComponent<BaseDogScript>().anim[animState].clip.length * 3 / 4;
        }
        yield return new WaitForSeconds(wait);

        if (DogTf != null)
        {
            DogTf.GetComponent<BaseDogScript>().anim.Stop(animState);//终止掉飞球动作
            AnimationManager.GetInstance(DogTf.GetComponent<BaseDogScript>().characterName).PlayTargetAnimation(DogTf.GetComponent<BaseDogScript>().anim, "playBallAct");
        }
    }

    int playCnt
    {
        get
        {
            // A positive value whose Base64 copy no longer matches is reset to 0. Zero is returned
            // without the check.
            if (_playCnt > 0)
            {
                if (CommonUtils.Base64Encode(_playCnt) != playCntBase64)
                {
                    _playCnt = 0;
                    return 0;
                }
            }
            return _playCnt;
        }
        set
        {
            playCntBase64 = CommonUtils.Base64Encode(value);
            _playCnt = value;
        }
    }
    public override void OnCollisionEnter(Collision collision)
    {
        // Any collision clears isClick, so the next tap launches again.
        isClick = false;
        if (playBall)//与犬碰撞时
        {
            if (collision.gameObject.layer == Constants.LAYER_DOG
                && collision.gameObject.name == "HeadCube")
            {
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                // Bounce strength i equals playCnt up to 10, then 10 + 0.5 per hit over 10, then
                // 15 + 0.1 per hit over 20. Example: 14 hits give i = 12 and an x speed of
                // -(ForceX + 120).
                float i = playCnt;
                if (i > 20)
                {
                    i = (playCnt - 20) * 0.1f + 15;
                } 
                else if (i > 10)
                {
                    i = (playCnt - 10) * 0.5f + 10;
                }
                GetComponent<Rigidbody>().AddForce(new Vector3(-ForceX - i * 10, 50, 0), ForceMode.VelocityChange);
                // On a head hit before any counted tap, the dog plays "playBallAct" by itself.
                if (playCnt == 0)
                {
                    AnimationManager.GetInstance(collision.gameObject.GetComponent<BaseDogScript>().characterName)
                        .PlayTargetAnimation(
                            collision.gameObject.GetComponent<BaseDogScript>().anim, 
                            "playBallAct");
                }
                collisionFlag = true;
            }
            else if (collision.gameObject.layer == Constants.LAYER_FLOOR
                     || collision.gameObject.layer == Constants.LAYER_GROUND
                     || collision.gameObject.layer == Constants.LAYER_BLOCK
                     || collision.gameObject.layer == Constants.LAYER_DRAG)
            {
                // Hitting floor, ground, block or drag layers ends the round.
                EndPlayBall();
            }
        }
    }

    void EndPlayBall()
    {
        if (!playBall)
        {
            return;
        }
        // playBall is cleared first, so the round is scored only once, and GC further on does not
        // return early.
        playBall = false;
        //计算扣除数量
        if (targetData == null)
        {
            return;
        }
        // The returned sId multiplies the count for the item cost and subVal; if targetData is
        // null afterward, addval falls back to BagMgr.i.lastPlayBallNum.
        int sId = BagMgr.i.UseItem(targetData);
        int addval = 0;
        if (targetData == null)//因为切换房间物品被置null
        {
            addval = BagMgr.i.lastPlayBallNum;
        }
        else
        {
            addval = targetData.std.addVal;
        }
        //扣除犬体力
        if (DogTf != null)
        {
            // Joy is playCnt·addval. If AddJoyFul accepts it, an exp item worth twice that appears
            // at the dog. Example: 5 hits and addval 2 give joy 10 and exp 20.
            if (DataFactory.GetData<GameData>(DogTf.name).AddJoyFul(playCnt * addval))
            {
                GameData gd = DataFactory.GetData<GameData>(DogTf.name);
                ItemFactory.CreateExp(DogTf.position, (playCnt * addval) * 2, gd);
            }

            DogTf.GetComponent<BaseDogScript>().targetData = targetData;
            DogTf.GetComponent<BaseDogScript>().subVal = (playCnt - 1) * sId;
            DogTf.GetComponent<BaseDogScript>().SendDogAddAttrVal(3);//3为十项或十四项之外
        }
        bool destroyFlag = false;
        //扣除数量
        if (targetData != null)
        {
            // The first hit is free. Example: 4 hits with sId 1 remove 3 items. At zero or less
            // the item is destroyed and destroyFlag holds back the result dialogs.
            targetData.num -= (playCnt - 1) * sId;
            if (targetData.num <= 0)
            {
                BagMgr.i.UseItem(targetData);
                GC();
                destroyFlag = true;
            }
        }
        this.CancelFunction(null);

        // If the task accepts the count, the score panel closes and achievement "11" is sent only
        // while its stored value is 0. Otherwise a new record shows the "10008" dialog, with a
        // share dialog first when the platform allows sharing.
        if (TaskManager.TaskExecute(6, playCnt))
        {
            ItemManager.ShowPlayScore(false, playCnt, playCnt);

            if (playCnt > DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11")
            && DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11") == 0)
            {
                AchieveManager.SendUpdMsg("11", playCnt);
            }
        }
        else if (playCnt > DataFactory.GetData<AchieveData>(DataFactory.MyUserId).GetTargetVal("11"))
        {
            ItemManager.ShowPlayScore(true, playCnt, playCnt);

            //如果破纪录则给与奖励
            if (TaskManager.IsCurrentGuide(6))
            {
                if (!TaskManager.TaskSetVal(6, playCnt) && !destroyFlag)
                {
                    if (SwithPlat.IsShare())
                    {
                        MsgConfirmUI.i.AlertShare(false, ShareFunction, CancelFunction, "10046");
                        MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");
                    }
                    else
                    {
                        MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");//你太厉害啦～勤修炼 成高手～
                    }
                }
            }
            else if (!destroyFlag)
            {
                if (SwithPlat.IsShare())
                {
                    MsgConfirmUI.i.AlertShare(false, ShareFunction, CancelFunction, "10046");
                    MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");//你太厉害啦～勤修炼 成高手～
                }
                else
                {
                    MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10008");//你太厉害啦～勤修炼 成高手～
                }
            }
            AchieveManager.SendUpdMsg("11", playCnt);
        }
        else if (TaskManager.IsCurrentGuide(6))
        {
            // While guide 6 is current, the "10005" dialog appears only if TaskSetVal returns
            // false.
            if (!TaskManager.TaskSetVal(6, playCnt) && !destroyFlag)
            {
                MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10005"); //继续加把劲 下次能破纪录～
            }
        }
        else if (!destroyFlag)
        {
            MsgConfirmUI.i.Alert(true, OkFunction, CancelFunction, "10005"); //继续加把劲 下次能破纪录～
        }
    }

    public void ShareFunction(object param)
    {
        // Publishes a "break_record" feed with the player's name and the hit count.
        IPlatform.IPlat.PublishFeed("break_record", new[]{DataFactory.MyGameData.Name, playCnt.ToString()});
    }

    //开始玩球模式并且不会消除同类物品
    public void OkFunction(object param)
    {
        // playBall is already false after EndPlayBall, so DoubleClick here starts a new round
        // instead of ending one.
        DogTf = DogMgr.i.GetNowSltDog();
        if (DogTf == null)
        {
            DogTf = GetDogTf(targetData);
        }
        playBall = DoubleClick(null);
    }
    public void CancelFunction(object param)
    {
        // Every non-null dog that is not sick stands up, and the score panel closes.
        playBall = false;
        foreach (Transform d in DogMgr.i.AllDogs.Values)
        {
            if (d == null
                || DataFactory.GetData<GameData>(d.name).IsSick)
            {
                continue;
            }
            DogMgr.i.DogStand(d);
        }
        ItemManager.ShowPlayScore(false, 0, playCnt);
    }

    public override void GC()
    {
        // A ball in play is not destroyed; otherwise the base cleanup runs and the shadow is
        // destroyed with it.
        if(playBall){
			return;
		}
        base.GC();
        Tool.Destroy(shadowTrans as Component);
	}
}
