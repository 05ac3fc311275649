/*
 * Handles an experience pickup that drops, bounces once and settles like a coin, but its Collect
 * routes the value by expType: user experience, a dog's experience, or love points sent for the
 * visited user. For experience, the value is added locally and accumulated in MoneyManager. A
 * level-up sends either the total or the accumulated amount, depending on Constants.userCache, and
 * then clears the accumulator; without a level-up, only the send timestamp is refreshed.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Exp : ItemRigibody
{
	public const int EXP_1 = 1;
	public const int EXP_2 = 2;
	public const int EXP_3 = 3;
	public const int EXP_4 = 4;

	public const int EXP_1_VAL = 1;
	public const int EXP_2_VAL = 2;
	public const int EXP_3_VAL = 5;
	public const int EXP_4_VAL = 10;
	
	public const int EXP_MIN = 1;
	public const int EXP_MAX = 4;
	//curExpType

	public const int TYPE_DOG_EXP = 1;
	public const int TYPE_USER_EXP = 2;
	public const int TYPE_HAPPY = 3;

	private int parVal;
	private int type;
	private  int colliderCnt;
	public string itemName;
	/// <summary>
	/// expType picks the Collect branch. dogId selects the GameData in the dog branch, and the user
	/// branch overwrites it with 0.
	/// </summary>
	public int expType = TYPE_DOG_EXP;

	private Vector3 initForce;
	/// <summary>
	/// isAutoCollect lets a settled item collect itself even when isCardFrdExpire is set.
	/// </summary>
	public bool isAutoCollect = false;

	//only for dog exp
	public int dogId = 0;

	public Exp () : base ()
	{
	}

	public override void StartFunc ()
	{
		base.StartFunc ();

		gameObject.AddComponent<MsgRecvr> ().isPick = true;
	}

	public void Update ()
	{
		transform.localRotation = Quaternion.AngleAxis (0, Vector3.up);
		transform.localRotation = Quaternion.AngleAxis (0, Vector3.right);

		CheckPosition ();
	}

	public void AddForce (Vector3 force)
	{
		GetComponent<Rigidbody> ().AddForce (force, ForceMode.VelocityChange);
	}

	public override void FingerTouchBegin (FingerTouch evt)
	{
		base.FingerTouchBegin (evt);
		OverItem ();
	}

	public override void OverItem ()
	{
		ItemManager.AddCoinOrExp (this);
		GetComponent<Rigidbody> ().useGravity = false;
		GetComponent<Rigidbody> ().isKinematic = true;

		FingerManager.i.lastTouchTime = 0;
	}

	public override void GC ()
	{
		base.GC ();
	}

	public void Collect ()
	{
		GC ();

		ItemManager.PlayStarEffect (new Vector2 (10, 90));

		switch (type) {
		case EXP_1:
			SoundManager.Instance.PlaySound ("get_exp");
			break;
		case EXP_2:
			SoundManager.Instance.PlaySound ("get_exp_2");
			break;
		case EXP_3:
			SoundManager.Instance.PlaySound ("get_exp_3");
			break;
		case EXP_4:
			SoundManager.Instance.PlaySound ("get_exp_4");
			break;
		}

		switch (expType) {
		case TYPE_USER_EXP:
			// Forcing dogId to 0 makes user experience accumulate, and get cleared, under key 0 of
			// cltExpDict.
			dogId=0;
			UserData myUserData = DataFactory.MyUserData;
			myUserData.AddExp (parVal);
			MoneyManager.AddCltExp (dogId, parVal);

			// At or beyond the length of the EXP_VALS table, nothing is sent and no timestamp is
			// stamped.
			if(myUserData.level>=Constants.EXP_VALS.Length){
				return;
			}

			if (myUserData.lvlUp) {
				if (Constants.userCache) {
					GameUtils.SendMsg ("e", "3", new object[]{ "v", DataFactory.MyUserData.allExp,"di",dogId});
				} else {
					GameUtils.SendMsg ("e", "2", new object[]{ "v", MoneyManager.cltExpDict[dogId],"di",dogId});
				}
				MoneyManager.cltExpDict [ dogId] = 0;
			} else {
				MoneyManager.preExpSendTime = System.DateTime.Now;
			}
			break;
		case TYPE_DOG_EXP:
			GameData myGameData = DataFactory.GetMyGameData (dogId);
			myGameData.AddExp (parVal);

			// Here the cap check comes before AddCltExp, so a capped dog still adds experience to
			// its GameData but not to the accumulator.
			if(myGameData.Level>=Constants.EXP_VALS.Length){
				return;
			}
			MoneyManager.AddCltExp (myGameData.dogId, parVal);
			if (myGameData.lvlUp) {
				if (Constants.userCache) {
					GameUtils.SendMsg ("e", "3", new object[]{ "v", myGameData.allExp,"di",myGameData.dogId});
				} else {
					GameUtils.SendMsg ("e", "2", new object[]{ "v",  MoneyManager.cltExpDict[myGameData.dogId],"di",myGameData.dogId});
				}
				MoneyManager.cltExpDict [dogId] = 0;
			} else {
				MoneyManager.preExpSendTime = System.DateTime.Now;
			}
			break;
		case TYPE_HAPPY:
			// Love is sent to the server first, then the local love total and ParkMgr are updated
			// by the same amount.
			GameUtils.SendMsg ("up", "4", new object[]{ "love", parVal,"u",DataFactory.VisitUserId });
			DataFactory.MyUserData.love += parVal;
			ParkMgr.i.UpdIInter (parVal);
			break;
		}
	}
	
	public void RandomType ()
	{    
		// The Type setter gets parVal from GetVal, so only a draw of 1 to 4 yields a nonzero
		// value.
		int randomVal = CommonUtils.GetRandomInt (EXP_1, EXP_4 + 1);
		Type = randomVal;
	}

	public void RandomForce ()
	{
		int sign = 1;
		if (CommonUtils.GetRandomInt (2) == 0)
			sign = -1;
		initForce = new Vector3 (sign * CommonUtils.GetRandom (0, 60), CommonUtils.GetRandom (10, 10), 30);
		AddForce (initForce);
		colliderCnt = 0;
	}

	public int ParVal {
		get {
			return parVal;
		}
	}

	public int Type {
		get {
			return type;
		}
		set {
			type = value;
			parVal = GetVal (type);
		}
	}

	/// <summary>
	/// Maps a tier to its value; for example, EXP_3 gives 5. Any other number gives 0.
	/// </summary>
	public static int GetVal (int type)
	{
		int parVal = 0;
		switch (type) {
		case EXP_1:
			parVal = EXP_1_VAL;
			break;
		case EXP_2:
			parVal = EXP_2_VAL;
			break;
		case EXP_3:
			parVal = EXP_3_VAL;
			break;
		case EXP_4:
			parVal = EXP_4_VAL;
			break;
		}

		return parVal;
	}

	public static string GetItemId (int type)
	{
		// Unknown types fall back to the EXP_1 item id.
		string itemId = "50200001";
		switch (type) {
		case EXP_1:
			itemId = "50200001";
			break;
		case EXP_2:
			itemId = "50200002";
			break;
		case EXP_3:
			itemId = "50200003";
			break;
		case EXP_4:
			itemId = "50200004";
			break;			
		}
		
		return itemId;
	}

	public override void OnCollisionEnter (Collision collision)
	{
		// Unlike coins, only floor and ground layers count here, and the bounce kick drops by
		// EXP_4_VAL, 10 per counted hit.
		if (collision.gameObject.layer == Constants.LAYER_FLOOR
		    || collision.gameObject.layer == Constants.LAYER_GROUND) {
			if (colliderCnt >= 1) {
                if (!GetComponent<Rigidbody>().isKinematic)
                {
                    GetComponent<Rigidbody>().velocity = Vector3.zero;
                    GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
                }
                GetComponent<Rigidbody>().useGravity = false;
				GetComponent<Rigidbody>().isKinematic = true;

				if (!DataFactory.MyUserData.isCardFrdExpire||isAutoCollect) {
					OverItem ();
				}

			} else {
				colliderCnt++;
				AddForce (new Vector3 (0, initForce.y - colliderCnt * EXP_4_VAL, 0));
			}
		}
	}

	public override bool HandFlag ()
	{
		return false;
	}
}
