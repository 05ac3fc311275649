/*
 * Runs a physics chest that is held still on the first frame of its "Take 001" clip until touched.
 * A touch plays the clip once through a coroutine. PlayAnimNoticeStart sends the chest's bag item
 * to the server, and PlayAnimNoticeEnd calls GC and has BagMgr recheck chests.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(MeshCollider))]
public class Chest : ItemRigibody
{
	public Chest():base()
	{

	}

    public void Update()
    {
        UpdFunction();
        // Zeroing the Euler angles and then forcing a -90 degree tilt about X every frame keeps
        // the model at a fixed pose, whatever the Rigidbody does to it.
        transform.eulerAngles = Vector3.zero;
        transform.localRotation = Quaternion.AngleAxis(-90, Vector3.right);
    }

    public override void StartFunc()
    {
        base.StartFunc();

		// Time 0 and speed 0 hold the model at the clip's start pose until FingerTouchBegin plays
		// the clip.
		GetComponent<Animation> () ["Take 001"].time = 0;
		GetComponent<Animation> () ["Take 001"].speed = 0;
		GetComponent<Animation> ().Stop ();

		(GetComponent<Collider>() as MeshCollider).sharedMesh = transform.FindChild ("xiang").GetComponent<MeshFilter> ().mesh;
		(GetComponent<Collider>() as MeshCollider).convex = true;
    }

    public override void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);

        AnimState animState = new AnimState(string.Empty, string.Empty);
        Global.i.StartCoroutine(GameUtils.PlayAnimNotice(GetComponent<Animation> (), "Take 001", 1, WrapMode.Once, (int)Constants.LAYER_SYNC, PlayMode.StopAll, animState, true));
    }

    public override void FingerTouchEnd(FingerTouch evt)
    {
        base.FingerTouchEnd(evt);
    }

    public override void PlayAnimNoticeStart(AnimState param)
    {
        JSONObject o = GameUtils.GetJSONObject (
            "b",
            "1",
            "ut",
            DataFactory.MyUserId,
            "i",
			targetData.sId,
			"idx",
			targetData.idx
		);
		o.JustAdd ("BagItem", targetData);
        GameUtils.SendMsg(o);
    }

    public override void PlayAnimNoticeEnd(AnimState param)
    {
        GC();
		BagMgr.i.CheckChest ();
    }
}
