/*
 * A floating balloon item that rises once released until it reaches a height ceiling, which
 * depends on how far it sits in depth from the camera, then drifts with occasional sideways
 * pushes. A balloon with a parent forwards placement, recovery, collection, touch and init calls
 * to that parent and skips its own Update, so only the root balloon moves. Gift balloons are
 * kinematic and ignore placement, collection and drag handling. InitItem records the local poses
 * of the top and bottom decoration transforms and textures them, and Update writes those poses
 * back on each tick so physics does not shift them.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Balloon: ItemPack
{
    /// <summary>
    /// InitItem reads giftTops[i] and giftBtms[i] with these arrays' indexes, so non-null gift
    /// lists need at least as many entries as tops and btms.
    /// </summary>
    public Transform[] tops;
    public Transform[] btms;
    Vector3[] localTopPosArr;
    Vector3[] localBtmPosArr;

    Quaternion[] localTopRotationArr;
    Quaternion[] localBtmRotationArr;

    /// <summary>
    /// Ceiling height at the far end of the depth range; the nearest balloons stop at 15.
    /// </summary>
    public static float TOP_Y = 70f;

    /// <summary>
    /// Set by ReleaseBallon and cleared at the ceiling; while set, the upward force grows with
    /// upTime.
    /// </summary>
    bool startCalTime = false;
    float upTime = 0;

    /// <summary>
    /// Time of the last sideways push; 0 lets the first push fire as soon as the ceiling is
    /// reached, and later pushes come at most once every 60 seconds.
    /// </summary>
    float preAddForceTime = 0;
    bool updTop = false;

    public bool isGift = false;

    public Balloon parent;

    /// <summary>
    /// Never reset, so the early return only skips the first tenth of a second after the component
    /// starts.
    /// </summary>
    float lastUpdate;

    public void Update() {
        if (parent != null) { return; }
        if (isGift) { return; }
        lastUpdate += Time.deltaTime;
        if (lastUpdate < 0.1f) { return; }

        Vector3 checkPos = transform.position;
        float y = GetValidPosY();
        // Only when moved is false is the balloon snapped to the ceiling, which ends the rise and
        // enables drifting.
        if (!moved && checkPos.y >= y) {
            checkPos.y = y;
            transform.position = checkPos;
            startCalTime = false;
            upTime = 0;
            updTop = true;
        }
        else if (startCalTime) {
            // The force grows linearly, e.g. after 2 seconds of rising each tick adds 5 * 2 = 10
            // upward.
            upTime += Time.deltaTime;
            GetComponent<Rigidbody>().AddForce(Vector3.up * 5f * upTime);
        }
        if (updTop && !GetComponent<Rigidbody>().isKinematic) {
            if (preAddForceTime == 0 || (Time.time - preAddForceTime) > 60)
            {
                // Velocity is zeroed so the sideways push starts from rest instead of adding to
                // leftover motion.
                GetComponent<Rigidbody>().velocity = Vector3.zero;
                GetComponent<Rigidbody>().AddForce(Vector3.zero);
                preAddForceTime = Time.time;
                // Horizontal push taken from CommonUtils.GetRandom(-10, 20), with a slight upward
                // part.
                float xx = CommonUtils.GetRandom(-10f, 20f);
                GetComponent<Rigidbody>().AddForce(new Vector3(xx, 1f, 0));
            }
        }

        if(GetComponent<Rigidbody>().isKinematic==false)
        {
            // Any downward velocity becomes 0.1 upward, so a free balloon never sinks.
            if (GetComponent<Rigidbody>().velocity.y < 0)
            {
                Vector3 calVel = GetComponent<Rigidbody>().velocity;
                calVel.y = 0.1f;
                GetComponent<Rigidbody>().velocity = calVel;
            }
        }
        CheckPosition();
        transform.eulerAngles = new Vector3(0, 90, 0);

        // These arrays stay null until InitItem runs, so decorations are left alone before init.
        if (localTopPosArr != null)
        {
            for (int i = 0; i < tops.Length; i++)
            {
                tops[i].localPosition = localTopPosArr[i];
                tops[i].localRotation = localTopRotationArr[i];
            }
        }

        if (localBtmPosArr != null)
        {
            for (int i = 0; i < btms.Length; i++)
            {
                btms[i].localPosition = localBtmPosArr[i];
                btms[i].localRotation = localBtmRotationArr[i];
            }
        }
    }

    static float DIS_Z;

    /// <summary>
    /// Linear blend from 15 to TOP_Y by depth: with DIS_Z 40 and a 20-unit z distance to the
    /// camera, k = 0.5 and y = 15 + 55 * 0.5 = 42.5.
    /// </summary>
    float GetValidPosY()
    {
        // The depth span is computed from the house scope once and shared by all balloons; 0 marks
        // it as not yet computed.
        if (DIS_Z == 0)
        {
            int[] actScope = House.i.actScope;
            DIS_Z = (actScope[3] - actScope[2]);
        }
        Vector3 calPos = transform.position;
        float k = Mathf.Abs(calPos.z - Global.i.actCamera.position.z) / DIS_Z;  //dis
        k = Mathf.Clamp01(k);
        float b = 15;
        float y = b + (TOP_Y - b) * k;
        return y;
    }

    /// <summary>
    /// Hands the balloon to physics without gravity, so the upward force in Update lifts it, and
    /// resets the ceiling and push state.
    /// </summary>
    void ReleaseBallon()
    {
        upTime = 0;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = false;
        preAddForceTime = 0;
        startCalTime = true;
        updTop = false;
        transform.localScale = Vector3.one * 3;
    }

    /// <summary>
    /// Gift balloons are frozen; Update, placement, collection and drag handlers return early for
    /// them.
    /// </summary>
    public void InitGift() {
        isGift = true;
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
    }

    public override void AddItemToScene(BagItem itemData, Vector3 pos)
    {
        if (parent != null) {
            parent.AddItemToScene(itemData, pos);
            return;
        }
        if (isGift) { return; }
        base.AddItemToScene(itemData, pos);

        ReleaseBallon();

        // The bag is only told about the placement the first time the item enters the scene.
        if (!itemData.isInScene)
        {
            itemData.isInScene = true;
            BagMgr.i.PlaceItem(itemData);
            Debug.Log("Balloon.cs PlaceItem end!");
        }
    }

    public override void GC()
    {
        if (parent != null)
        {
            parent.GC();
            return;
        }
        if (isGift) { return; }
        base.GC();
    }

    public override bool RecoverItem(object param)
    {
        if (parent != null)
        {
            return parent.RecoverItem(param);
        }
        // Outside the player's own room recovery is refused with a notice and false is returned.
        if (!Global.i.IsMyRoom) {
            NoticeUi.iNote(LocalLang.CommConst.PACK_BALLOON);
            return false;
        }

        base.RecoverItem(param);
        targetData.isInScene = false;
        BagMgr.i.PlaceItem(targetData);
        return true;
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        if (parent != null)
        {
            // Child balloons route touches to the parent's TouchBalloon, so dragging any piece
            // moves the whole balloon.
            parent.TouchBalloon(evt);
            return;
        }
        TouchBalloon(evt);
    }

    public void TouchBalloon(FingerTouch evt) {
        if (isGift) { return; }
        base.FingerTouchBegin(evt);
        // Physics is frozen during the drag; clearing updTop stops pushes until the ceiling is
        // reached again after release.
        if (!GetComponent<Rigidbody>().isKinematic)
        {
            GetComponent<Rigidbody>().useGravity = false;
            GetComponent<Rigidbody>().isKinematic = true;
        }
        
        updTop = false;

    }

    public override void FingerTouchMove(FingerTouch evt)
    {
        if (parent != null)
        {
            parent.FingerTouchMove(evt);
            return;
        }
        if (isGift) { return; }
        base.FingerTouchMove(evt);
        Vector3 checkPos = transform.position;
        float y = GetValidPosY();
        // During a drag the ceiling is enforced regardless of moved.
        if (checkPos.y >= y)
        {
            checkPos.y = y;
            transform.position = checkPos;
        }
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        if (parent != null)
        {
            parent.FingerTouchEnd(evt);
            return;
        }
        if (isGift) { return; }
        base.FingerTouchEnd(evt);
        ReleaseBallon();
    }

    public override void InitItem(object param)
    {
        // A child whose parent is already initialised does nothing, so the shared parent is
        // initialised once.
        if (parent != null && parent.inited) { return; }
        if (parent != null) {
            parent.InitItem(param);
            return;
        }
        base.InitItem(param);
        inited = true;
        // The parameter must be the item id string used to look up gift textures.
        string itemId = (string)param;
        BagItem itemData = GiftManager.i.GetData(itemId);
        if (tops != null)
        {
            localTopPosArr = new Vector3[tops.Length];
            localTopRotationArr = new Quaternion[tops.Length];
            for (int i = 0; i < tops.Length; i++)
            {
                Transform target = tops[i];
                localTopPosArr[i] = target.localPosition;
                localTopRotationArr[i] = target.localRotation;
                if (itemData.giftTops == null || CommonUtils.IsEmpty(itemData.giftTops[i]))
                {
                    target.GetComponent<Renderer>().material.mainTexture = DarkUi.i.noneTt;
                }
                else
                {
                    target.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>(GameUtils.GetPrefixPathById(itemId) + itemData.giftTops[i]);
                }
            }
        }
        if (btms != null)
        {
            localBtmPosArr = new Vector3[btms.Length];
            localBtmRotationArr = new Quaternion[btms.Length];
            for (int i = 0; i < btms.Length; i++)
            {
                Transform target = btms[i];
                localBtmPosArr[i] = target.localPosition;
                localBtmRotationArr[i] = target.localRotation;

                if (itemData.giftBtms == null || CommonUtils.IsEmpty(itemData.giftBtms[i]))
                {
                    target.GetComponent<Renderer>().material.mainTexture = DarkUi.i.noneTt;
                }
                else
                {
                    target.GetComponent<Renderer>().material.mainTexture = Store.i.GetRes<Texture>(GameUtils.GetPrefixPathById(itemId) + itemData.giftBtms[i]);
                }
            }
        }
        transform.localScale = Vector3.one * 3;
    }

    /// <summary>
    /// Checked by child balloons to avoid initialising their parent twice.
    /// </summary>
    public bool inited = false;
}
