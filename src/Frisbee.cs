/*
 * A throwable frisbee. Touching it lifts it in front of the camera with physics off, and releasing
 * the touch throws it along one of four fixed paths, taken in turn, while a chosen dog runs for
 * it. Update steps the frisbee one spline point per frame and keeps a separate shadow under it.
 * Landing on ground or floor releases it and sets inited, after which contact with a dog lets that
 * dog catch it. DogTf is tied to the dog's AiAnim.IsCatched flag, and Release clears both.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Frisbee : ItemPack
{
    public Vector3 preScale;
    public bool fly;
    //数组顺序为外部->内部,内部是运动路径
    public Vector3[][] pathes;
    public string dogName;
    public bool throwFlag;
    //用于判定扔飞碟时狗狗是否接到
    private bool catchFrisbee;
    private Transform shadowTrans;
    /// <summary>
    /// False until the first ground or floor contact; a dog can catch the frisbee only after that.
    /// </summary>
    public bool inited;
    /// <summary>
    /// Offsets added to the interior control points of each path; yardModifiedVal replaces them
    /// when the locale is Yard.
    /// </summary>
    private Vector3[] modifiedVal;
    private Vector3[] yardModifiedVal;
    public Vector3 modify;
    public int nowIdx;
    public int pathIdx;

    private Vector3[] runPath;
    //飞碟路径的索引
    private int nowPath;
    /// <summary>
    /// Overwritten with the object's name whenever a dog starts chasing a throw.
    /// </summary>
    public string fixCode="20200001";

    public bool TouchItem
    {
        get { return catchFrisbee; }
    }

    public void Awake()
    {
        Init();
        // Captured before any reparenting, so TouchFrisbee can restore the original scale.
        preScale = transform.localScale;
        if (DogTf == null) DogTf = DogMgr.i.iDog;
        inited = false;
    }

    public void Start()
    {
        targetName = transform.name;
        if (shadowTrans == null)
        {
            //阴影
            GameObject prefab = Store.i.GetGo("other/fbx/shadow", this);
            shadowTrans = prefab.transform;
            shadowTrans.position = new Vector3(transform.position.x, 0.1f, transform.position.z);
            // The shadow lives under itemTier, not under the frisbee, so GC destroys it
            // separately.
            shadowTrans.parent = Global.i.itemTier;
            shadowTrans.localScale = Vector3.one * 0.7f;
        }
    }

    public override void ResetTexture(string itemId)
    {
        Store.i.GetRes<Texture>(GameUtils.GetResPathById(itemId), delegate(string path, object obj, object param)
        {
            GetComponent<Renderer>().material.mainTexture = obj as Texture;
        });
    }

    void Init()
    {
        pathes = new Vector3[4][];
        pathes[0] = new Vector3[]{ Vector3.zero, new Vector3(80, 40, -55),new Vector3(0, 80, -200), new Vector3(-80, 40, -55), Vector3.zero };
        pathes[1] = new Vector3[]{ Vector3.zero,  new Vector3(100, 60, -150), new Vector3(-100, 60, -150),new Vector3(100, 60, -150), new Vector3(-100, 60, -150) };
        pathes[2] = new Vector3[]{ Vector3.zero, new Vector3(60, 20, -60), new Vector3(80, 50, -120), new Vector3(60, 40, -180), new Vector3(40, 10, -240) };
        pathes[3] = new Vector3[]{ Vector3.zero, new Vector3(-60, 20, -60), new Vector3(-80, 50, -120), new Vector3(-60, 40, -180),new Vector3(-40, 10, -240) };
        modifiedVal = new Vector3[]
        {
            new Vector3(0,0,15),
            new Vector3(0,0,15),
            new Vector3(0,0,15),
            new Vector3(0,0,15)
        };
        yardModifiedVal = new Vector3[]
        {
            new Vector3(0,0,-1020),
            new Vector3(0,0,-1020),
            new Vector3(0,0,-1020),
            new Vector3(0,0,-1020)
        };
    }

    Vector3[] GetPath(Vector3 startPos, int idx)
    {
        pathIdx = idx;
        Vector3[] vecs = new Vector3[pathes[idx].Length];
        // The template is copied so that changes made for one throw never alter pathes. Points
        // after the first stay absolute coordinates, and only the start point follows the throw.
        Array.Copy(pathes[idx], vecs, pathes[idx].Length);
        vecs[0] = startPos;
        int t = vecs.Length;
        Vector3 modifiedVal = this.modifiedVal[idx];
        if (Global.i.loc == Locale.Yard) modifiedVal = this.yardModifiedVal[idx];
        modify = modifiedVal;
        // A zero last point marks a returning path: it becomes 30 units behind the start and gets
        // no offset. For path 0 outside the yard, the interior points become (80,40,-40),
        // (0,80,-185) and (-80,40,-40), and the end is start+(0,0,-30).
        if(vecs[vecs.Length-1] == Vector3.zero)
        {
            Vector3 backPos = startPos + new Vector3(0,0, -30);
            vecs[vecs.Length - 1] = backPos;
            t = vecs.Length - 1;
        }
        for (int i = 1; i < t; i++)
        {
            vecs[i] += modifiedVal;
        }
        // The smoothed point list returned here is what Update walks through, one entry per frame.
        return PostProcessSplines.CatmullRom(vecs, 6);
    }

    public Vector3 GetNextPos()
    {
        // Vector3.zero stands for no next point once the last index is reached.
        if (nowIdx >= runPath.Length - 1) return Vector3.zero;
        return runPath[nowIdx + 1];
    }

    void Update()
    {
        UpdFunction();
        if (fly)
        {
            // Flight stops at the last point or at any point whose height is not above zero, and
            // Release then sets the frisbee down.
            if (nowIdx < runPath.Length - 1 && runPath[nowIdx].y > 0)
            {
                GameUtils.SimpleMove(gameObject, runPath[nowIdx], 1);
                nowIdx++;
            }
            else
            {
                fly = false;
                Release();
            }
        }
        var shadowPos = transform.position;
        shadowPos.y = 0.1f;
        // The shadow stays at height 0.1 with no rotation, following only the frisbee's x and z.
        shadowTrans.eulerAngles = Vector3.zero;
        shadowTrans.position = shadowPos;
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);
        TouchFrisbee(evt);
    }

    public override void FingerTouchMove(FingerTouch evt)
    {
        base.FingerTouchMove(evt);
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        base.FingerTouchEnd(evt);
        ThrowFrisbee();
    }

    public override void FingerTouchCancel(FingerTouch evt)
    {
        FingerTouchEnd(evt);
    }

    public void MoveFrisbee(FingerTouch touch)
    {
        if (catchFrisbee)
        {
            // Depth grows with touch height: the bottom of the screen maps to 100, half height to
            // 200 and the top to 300.
            float z = touch.position.y / Screen.height * 200 + 100;
            Vector3 pos = GameUtils.GetWorldPosNearCamera(new Vector3(touch.position.x, touch.position.y, z));
            // Height is held at 3 or more while the frisbee is near the ground.
            if (pos.y < 3 || transform.position.y < 3)
            {
                pos.y = 3;
            }
            transform.position = pos;
        }
    }

    public void TouchFrisbee(FingerTouch touch)
    {
        // A frisbee that the assigned dog already holds cannot be picked up.
        if (DogTf == null || !GameUtils.GetScript<AiAnim>(DogTf).IsCatched)
        {
            throwFlag = false;
            transform.parent = Global.i.itemTier;
            transform.localScale = preScale;
            // Marks the frisbee as held, which ThrowFrisbee requires before it throws.
            catchFrisbee = true;
            // Depth here runs from 40 at the bottom of the screen to 240 at the top, nearer than
            // in MoveFrisbee.
            transform.position = GameUtils.GetWorldPosNearCamera(new Vector3(touch.position.x, touch.position.y, touch.position.y / Screen.height * 200 + 40));
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
            transform.localRotation = Quaternion.AngleAxis(30, Vector3.right);
            nowIdx = 0;
            fly = false;
        }
    }

    public void ReleaseAndCheckTask()
    {
        Release();
        // The task coroutine runs on Global, so it keeps running even if this frisbee is
        // destroyed.
        Global.i.StartCoroutine(TaskManager.CompleteTask(1, 11, 1));
    }

    public void Release()
    {
        transform.parent = Global.i.itemTier;
        // Sets the frisbee down at height 1 and frees the dog, so the frisbee can be picked up and
        // thrown again.
        transform.position = new Vector3(transform.position.x, 1, transform.position.z);
        GetComponent<Rigidbody>().isKinematic = true;
        transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
        if (DogTf != null)
        {
            GameUtils.GetScript<AiAnim>(DogTf).IsCatched = false;
            DogTf = null;
        }
        throwFlag = false;
    }

    public override void OnCollisionEnter(Collision collision)
    {
        if ((collision.gameObject.layer == Constants.LAYER_GROUND || collision.gameObject.layer == Constants.LAYER_FLOOR) )
        {
            // The dog plays the miss animation only for a thrown frisbee, unless
            // touchFloorDoNothing suppresses it once.
            if (throwFlag && !touchFloorDoNothing && DogTf != null)
            {
                AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.GetComponent<Animation>(), "conForFrisbee");
            }
            touchFloorDoNothing = false;
            Release();
            inited = true;
        }
        else if (collision.gameObject.layer == Constants.LAYER_DOG && inited && DogTf != null)
        {
            BaseDogScript dog = DogTf.GetComponent<BaseDogScript>();
            int count = 0;
            if (dog.MouthCubeTf != null)
            {
                count = dog.MouthCubeTf.childCount;
            }
            // A dog with something already in its mouth does not catch.
            if (count > 0) return;
            dog.TargetItem = transform;
            dog.targetData = targetData;
            GameUtils.GetScript<AiAnim>(DogTf).CatchFrisbee();
        }
    }

    public void ThrowFrisbee()
    {
        if (catchFrisbee && null != targetData)
        {
            SoundManager.Instance.PlaySound("throw_item", false);
            catchFrisbee = false;
            throwFlag = true;
            GetComponent<Rigidbody>().useGravity = true;
            GetComponent<Rigidbody>().isKinematic = false;
            // nowPath rotates through the paths, so the throws use paths 0, 1, 2, 3, 0 and so on.
            runPath = GetPath(transform.position, nowPath++ % pathes.Length);
            fly = true;
            DogTf = GetSltDogFirst(targetData);
            if (DogTf != null)
            {
                BaseDogScript dog = DogTf.GetComponent<BaseDogScript>();
                CmdData cmd = DataFactory.GetData<CmdData>(DogTf.name);
                dog.targetData = targetData;
                // The value returned by UseItem is added to the dog's subVal and to its joy. When
                // AddJoyFul returns true, the experience spawned is twice that value, for example
                // 6 for a value of 3.
                int val=BagMgr.i.UseItem(targetData);
                dog.subVal += val;
                // Once the item runs out, the frisbee is destroyed and the dog's target cleared
                // before any chase starts.
                if (targetData == null || targetData.num <= 0)
                {
                    GC();
                    dog.ClearTarget();
                    return;
                }
                if (DogTf == null) return;
                // The chase starts only if the dog is not holding the frisbee, is not in the
                // conForFrisbee or goback state, and the forFrisbee animation actually starts.
                if (!DogTf.GetComponent<AiAnim>().IsCatched && cmd.NowState != "conForFrisbee" && cmd.NowState != "goback" && AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.GetComponent<Animation>(), "forFrisbee"))
                {
                    fixCode = this.name;
                    dog.TargetItem = transform;
                    if (DataFactory.GetData<GameData>(DogTf.name).AddJoyFul(val))
                    {
                        GameData data = DataFactory.GetData<GameData>(DogTf.name);
						ItemFactory.CreateExp(DogTf.position, val * 2, data);
                        dog.ClearTarget();
                    }
                }
            }
            // An item left with no uses stands any assigned dog down, releases the frisbee and
            // destroys it.
            if (targetData != null && targetData.num <= 0)
            {
                if (DogTf != null)
                {
                    DogMgr.i.DogStand(DogTf);
                    Release();
                }
                GC();
                
            }
        }
    }

    public override void AddItemToScene(BagItem itemData, Vector3 pos)
    {
        Debug.Log("Frisbee.cs AddItemToScene begin!");
        base.AddItemToScene(itemData, pos);
        Debug.Log("Frisbee.cs AddItemToScene end!");
        // The downward velocity drops the new frisbee onto the ground, and that contact sets
        // inited.
        GetComponent<Rigidbody>().AddForce(-Vector3.up * 100, ForceMode.VelocityChange);
    }

    public override bool HandFlag()
    {
        return false;
    }

    public override void GC()
    {
        base.GC();
        Tool.Destroy(shadowTrans);
    }
}
