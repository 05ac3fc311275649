/*
 * Experience pickup that moves like the coin pickup: RandomForce launches it, the first floor or
 * ground contact gives one bounce, and the second freezes it. Landing calls OverItem when
 * DataFactory.MyUserData.isCardFrdExpire is false or isAutoCollect is set, and touching always
 * calls it. OverItem hands the item to ItemManager.AddCoinOrExp. Collect releases it through GC
 * and plays a star effect and the get_exp sound.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class RigItem : ItemRigibody
{
    public const int EXP_1 = 1;

    int type;
    int colliderCnt;
    public string itemName;
    Vector3 initForce;

    /// <summary>
    /// When true, landing triggers OverItem whatever isCardFrdExpire holds.
    /// </summary>
    public bool isAutoCollect;
    public int dogId;

    public override void StartFunc()
	{
        base.StartFunc();
        gameObject.AddComponent<MsgRecvr>().isPick = true;
	}

	public void Update ()
	{
        transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
        transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
        CheckPosition();
	}

    public void AddForce(Vector3 force)
    {
        GetComponent<Rigidbody>().AddForce(force, ForceMode.VelocityChange);
    }
	
    override public void FingerTouchBegin( FingerTouch evt )
    {
        base.FingerTouchBegin(evt);
        OverItem();
    }

    public override void OverItem()
    {
        ItemManager.AddCoinOrExp(this);
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        // Resets the touch timer kept by FingerManager.
        FingerManager.i.lastTouchTime = 0;
    }

    override public void GC()
    {
        base.GC();
    }

    public void Collect()
    {
        GC();
        ItemManager.PlayStarEffect(new Vector2(10, 90));
        SoundManager.Instance.PlaySound("get_exp");
    }

    public void RandomForce()
    {
        int num = 1;
        if (CommonUtils.GetRandomInt(2) == 0)
            num = -1;
        initForce = new Vector3(num * CommonUtils.GetRandom(0, 60), CommonUtils.GetRandom(10, 10), 30);
        AddForce(initForce);
        colliderCnt = 0;
    }

    override public void OnCollisionEnter(Collision collision)
    {
        // Unlike the coin, this check ignores contacts with the block layer.
        if (collision.gameObject.layer == Constants.LAYER_FLOOR || collision.gameObject.layer == Constants.LAYER_GROUND)
        {
            if (colliderCnt >= 1)
            {
                if (!GetComponent<Rigidbody>().isKinematic)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().isKinematic = true;

                if (!DataFactory.MyUserData.isCardFrdExpire || isAutoCollect)
                {
                    OverItem();
                }
                return;
            }
            colliderCnt++;
			// Bounce velocity drops by 10 for each counted contact, but only one bounce happens
			// because the next contact freezes the item.
			AddForce(new Vector3(0, initForce.y - colliderCnt * 10, 0));
        }
    }

	public override bool HandFlag ()
	{
		return false;
	}

    /// <summary>
    /// Empty override, so the base texture reset never runs for this item.
    /// </summary>
    public override void ResetTexture(string itemId)
    {
    }
}
