/*
 * Dust item the player can drag. Touching it lifts it to a point near the camera under the finger,
 * and releasing drops it further back with gravity and a downward push. Placing it in the scene
 * makes a dog play its run animation. RecoverItem sends a removal message, unregisters the item
 * from ShitManager and clears its data.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Shit : ItemDust
{
    public Shit()
    {
    }

    public void Update()
    {
        base.UpdFunction();
        // Reset every frame so the item stays upright while physics moves it.
        transform.eulerAngles = Vector3.zero;
    }

    override public void FingerTouchBegin(FingerTouch evt)
    {
        base.FingerTouchBegin(evt);

        // Depth grows with screen height: a touch at y 0 gives 30, and one at Screen.height gives
        // 230.
        transform.position = GameUtils.GetWorldPosNearCamera(
                            new Vector3(evt.position.x, evt.position.y, evt.position.y / Screen.height * 200 + 30));
        
        // Kinematic while held, so the finger alone drives its position.
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;

    }

    override public void FingerTouchMove(FingerTouch evt)
    {
        base.FingerTouchMove(evt);
    }

    override public void FingerTouchEnd(FingerTouch evt)
    {
        base.FingerTouchEnd(evt);

        // Release adds 80 instead of 30, so the item is placed 50 units deeper than while held.
        Vector3 v = GameUtils.GetWorldPosNearCamera(new Vector3(evt.position.x, evt.position.y, evt.position.y / Screen.height * 200 + 80));
        
        // If either the new or the current y is below 3, the drop height is raised to 3.
        if (v.y < 3 || transform.position.y < 3)
            v.y = 3;
        transform.position = v;

        if (!gameObject.active)
            return;

        GetComponent<Rigidbody>().useGravity = true;
        GetComponent<Rigidbody>().isKinematic = false;

        transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);

        GetComponent<Rigidbody>().AddForce(-Vector3.up * 100, ForceMode.Acceleration);
    }

    override public void FingerTouchCancel(FingerTouch evt)
    {
        base.FingerTouchCancel(evt);

        // A cancelled touch is handled as a release.
        FingerTouchEnd(evt);
    }

    override public void AddItemToScene(BagItem itemData, Vector3 pos)
    {
        Debug.Log("Shit.cs AddItemToScene begin!");
        base.AddItemToScene(itemData, pos);
        Debug.Log("Shit.cs AddItemToScene end!");
        GetComponent<Rigidbody>().AddForce(-Vector3.up * 100, ForceMode.Acceleration);

        // Falls back to DogMgr.i.iDog, and DogTf is cleared afterwards, so each placement picks
        // its dog again.
        if (DogTf == null)
        {
            DogTf = DogMgr.i.iDog;
        }
        AnimationManager.GetInstance(DogTf.name).PlayTargetAnimation(DogTf.GetComponent<Animation>(), "run");
        DogTf = null;
        Debug.Log("Shit.cs AddItemToScene end!");
    }

    override public void GC()
    {
        base.GC();
    }


    public override bool RecoverItem(object param)
    {
        base.RecoverItem(param);

        ShitData data = GetDustData<ShitData>();

        // Identifies the room owner: the local user in their own room, otherwise the visited user.
        string id = Global.i.IsMyRoom ? DataFactory.MyUserId : DataFactory.VisitUserId;        
        GameUtils.SendMsg("sh", "5", new object[] {
               "uuid", data.UUID,
               "u",    id,
        });
        
        ShitManager.RemoveShit(data);
       
        dustData = null;

        // Returns true whatever the base call returned.
        return true;
    }

    override public bool HandFlag()
    {
        return false;
    }
}
