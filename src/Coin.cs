/*
 * Drives a coin dropped into the scene. RandomType picks a tier, and the Type setter turns that
 * tier into a material and a value. RandomForce launches the coin, and OnCollisionEnter lets it
 * bounce once before freezing it and passing it to ItemManager through OverItem. Collect calls GC,
 * credits the value to game money and to the dog or general collection total, and plays the tier's
 * sound and a star effect.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(BoxCollider))]
public class Coin : ItemRigibody
{
	public const int COIN_KING = 1;
	public const int COIN_SLIVER = 2;
	public const int COIN_COPPER = 3;

	public const int COIN_KING_VAL = 10;
	public const int COIN_SLIVER_VAL = 3;
	public const int COIN_COPPER_VAL = 1;

	public const int COIN_MIN = 1;
	public const int COIN_MAX = 3;

	/// <summary>
	/// parVal is written only by the Type setter, so it stays 0 until Type is given a tier from 1
	/// to 3.
	/// </summary>
	private int parVal;
	private int type;
	/// <summary>
	/// colliderCnt counts qualifying landings since the last RandomForce and decides between
	/// bouncing and settling.
	/// </summary>
	private int colliderCnt;
	public string itemName;

	private Vector3 initForce;

	public Coin () : base ()
	{

	}

	public override void StartFunc ()
	{
		base.StartFunc ();

		gameObject.AddComponent<MsgRecvr> ().isPick = true;
	}

	public void Update ()
	{
		// Both calls give the identity rotation, so the coin is held unrotated every frame before
		// CheckPosition runs.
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

		// The money text is refreshed only outside the player's own room, but game money and the
		// collection totals are updated in both cases.
		if (!Global.i.IsMyRoom) {
			UserUi.i.FreshTxtCMoney (parVal);
		}
		DataFactory.MyUserData.AddGameMoney(parVal);
		if (itemName == "dog") {
			MoneyManager.collectMoneyDog += parVal;
		} else {
			MoneyManager.collectMoney += parVal;
		}

		MoneyManager.preMoneySendTime = System.DateTime.Now;

		switch (type) {
		case COIN_KING:
			SoundManager.Instance.PlaySound ("get_money");
			break;
		case COIN_SLIVER:
			SoundManager.Instance.PlaySound ("get_money_2");
			break;
		case COIN_COPPER:
			SoundManager.Instance.PlaySound ("get_money_3");
			break;
		}

		ItemManager.PlayStarEffect (new Vector2 (10, 90));
	}

	public void RandomType ()
	{        
		// A draw below 5 gives copper, 5 to 7 gives silver and anything higher gives king. For
		// example, a draw of 6 makes the coin silver with parVal 3.
		int randomVal = CommonUtils.GetRandomInt (Coin.COIN_KING_VAL);
		int type = Coin.COIN_COPPER;
		if (randomVal < 5) {
			type = Coin.COIN_COPPER;
		} else if (randomVal < 8) {
			type = Coin.COIN_SLIVER;
		} else {
			type = Coin.COIN_KING;
		}

		Type = type;
	}

	public void RandomForce ()
	{
		int sign = 1;
		if (CommonUtils.GetRandomInt (2) == 0)
			sign = -1;
		// VelocityChange ignores mass, and the horizontal part gets a random sign. Resetting
		// colliderCnt makes the next landing bounce instead of settling.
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

			switch (type) {
			case COIN_KING:
				GetComponent<Renderer> ().sharedMaterial = Store.i.GetRes<Material> ("ItemRes/prop/Materials/50110001");
				parVal = COIN_KING_VAL;
				break;
			case COIN_SLIVER:
				GetComponent<Renderer> ().sharedMaterial = Store.i.GetRes<Material> ("ItemRes/prop/Materials/50110002");
				parVal = COIN_SLIVER_VAL;
				break;
			case COIN_COPPER:
				GetComponent<Renderer> ().sharedMaterial = Store.i.GetRes<Material> ("ItemRes/prop/Materials/50110003");
				parVal = COIN_COPPER_VAL;
				break;
			}
		}
	}

	public override void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.layer == Constants.LAYER_FLOOR
		    || collision.gameObject.layer == Constants.LAYER_GROUND || collision.gameObject.layer == Constants.LAYER_BLOCK) {
			// The first qualifying hit only counts and kicks the coin upward by initForce.y minus
			// 10 per counted hit. The second hit zeros its motion, makes the body kinematic and
			// auto-collects unless isCardFrdExpire is set.
			if (colliderCnt >= 1) {
				if (!GetComponent<Rigidbody> ().isKinematic) {
					GetComponent<Rigidbody> ().velocity = Vector3.zero;
					GetComponent<Rigidbody> ().angularVelocity = Vector3.zero;
				}
				GetComponent<Rigidbody> ().useGravity = false;
				GetComponent<Rigidbody> ().isKinematic = true;

                if (!DataFactory.MyUserData.isCardFrdExpire) {
					OverItem ();
				}
			} else {
				colliderCnt++;
				AddForce (new Vector3 (0, initForce.y - colliderCnt * COIN_KING_VAL, 0));
			}
		}
	}

	public override bool HandFlag ()
	{
		return false;
	}
}
