/*
 * Pickup coin that is launched with a random velocity, bounces once off the floor, ground or block
 * layers, then freezes in place. RandomType picks a tier, and the Type setter swaps the material
 * and sets the value read through ParVal. Touching it, or landing while
 * DataFactory.MyUserData.isCardFrdExpire is false, calls OverItem, which hands it to
 * ItemManager.AddCoinOrExp. Collect then releases it through GC and plays the tier's sound and a
 * star effect.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class PickedCoin : ItemRigibody
{
    /// <summary>
    /// Tier ids handled by Type and Collect; COIN_MIN and COIN_MAX bound this 1 to 3 range.
    /// </summary>
    public const int COIN_KING = 1;
    public const int COIN_SLIVER = 2;
    public const int COIN_COPPER = 3;

    /// <summary>
    /// Value stored in parVal for each tier; COIN_KING_VAL is also the random range in RandomType
    /// and the per-bounce reduction in OnCollisionEnter.
    /// </summary>
    public const int COIN_KING_VAL = 10;
    public const int COIN_SLIVER_VAL = 3;
    public const int COIN_COPPER_VAL = 1;

    public const int COIN_MIN = 1;
    public const int COIN_MAX = 3;

    int parVal;
    int type;
    /// <summary>
    /// Qualifying contacts since the last RandomForce; the second one freezes the coin.
    /// </summary>
    int colliderCnt;
    public string itemName;
    /// <summary>
    /// Launch velocity, kept so the bounce in OnCollisionEnter can reuse its y component.
    /// </summary>
    Vector3 initForce;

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
        GetComponent<Rigidbody>().AddForce(force,ForceMode.VelocityChange);
    }
	
    override public void FingerTouchBegin( FingerTouch evt )
    {
        base.FingerTouchBegin(evt);
        OverItem();
    }

    public override void OverItem()
    {
        ItemManager.AddCoinOrExp(this);
        // Made kinematic so the coin stops falling and reacting to collisions once collected.
        GetComponent<Rigidbody>().useGravity = false;
        GetComponent<Rigidbody>().isKinematic = true;
        FingerManager.i.lastTouchTime = 0;
    }

    override public void GC()
    {
        base.GC();
    }

    public void Collect()
    {
        GC();
        // A type outside 1 to 3 plays no sound.
        switch(type)
        {
            case COIN_KING:
                SoundManager.Instance.PlaySound("get_money");
                break;
            case COIN_SLIVER:
                SoundManager.Instance.PlaySound("get_money_2");
                break;
            case COIN_COPPER:
                SoundManager.Instance.PlaySound("get_money_3");
                break;
        }
        ItemManager.PlayStarEffect(new Vector2(10, 90));
    }

    public void RandomType()
    {
        int num0 = CommonUtils.GetRandomInt(COIN_KING_VAL);
        int typeTemp = COIN_COPPER;

        // A draw below 5 gives copper, 5 to 7 silver, anything higher king; a draw of 6, for
        // example, yields silver with value 3.
        if (num0 < 5)
            typeTemp = COIN_COPPER;
        else if (num0 < 8)
            typeTemp = COIN_SLIVER;
        else
            typeTemp = COIN_KING;
        Type = typeTemp;
    }
    
    public void RandomForce()
    {
        int num = 1;
        // Random sign sends the coin left or right along x.
        if (CommonUtils.GetRandomInt(2) == 0)
            num = -1;
        initForce = new Vector3(num * CommonUtils.GetRandom(0, 60), CommonUtils.GetRandom(10, 10), 30);
        AddForce(initForce);
        colliderCnt = 0;
    }

    public int ParVal
    {
        get { return parVal; }
    }

    public int Type
    {
        get { return type; }
        // Changing the tier swaps the shared material and the coin value; a value outside the
        // three tiers changes neither.
        set
        {
            type = value;
            switch(type)
            {
                case COIN_KING:
                    GetComponent<Renderer>().sharedMaterial = Store.i.GetRes<Material>("ItemRes/prop/Materials/50110001");
                    parVal = COIN_KING_VAL;
                    break;
                case COIN_SLIVER:
                    GetComponent<Renderer>().sharedMaterial = Store.i.GetRes<Material>("ItemRes/prop/Materials/50110002");
                    parVal = COIN_SLIVER_VAL;
                    break;
                case COIN_COPPER:
                    GetComponent<Renderer>().sharedMaterial = Store.i.GetRes<Material>("ItemRes/prop/Materials/50110003");
                    parVal = COIN_COPPER_VAL;
                    break;
            }
        }
    }

    override public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == Constants.LAYER_FLOOR
            || collision.gameObject.layer == Constants.LAYER_GROUND
            || collision.gameObject.layer == Constants.LAYER_BLOCK)
        {
            // On the second contact, velocity is zeroed only while the body is still dynamic, and
            // then the body is frozen.
            if (colliderCnt >= 1)
            {
                if (!GetComponent<Rigidbody>().isKinematic)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }
                GetComponent<Rigidbody>().useGravity = false;
                GetComponent<Rigidbody>().isKinematic = true;

                if (!DataFactory.MyUserData.isCardFrdExpire)
                {
                    OverItem();
                }
                return;
            }
            colliderCnt++;
            // The first contact adds an upward velocity change of initForce.y minus 10, which
            // gives the single bounce.
            AddForce(new Vector3(0, initForce.y - colliderCnt * COIN_KING_VAL, 0));
        }
    }

	public override bool HandFlag ()
	{
		return false;
	}
}
