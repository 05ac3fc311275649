/*
 * Handles a bone pickup with the same drop, single bounce and settle cycle as the coin, but with
 * one fixed material and value and a single collect sound. Collect calls GC and plays effects
 * without crediting any value itself.
 */
using UnityEngine;


[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class PickedBone : ItemRigibody
{

	/// <summary>
	/// parVal stays 0 until Type is assigned, since no random tier is drawn here.
	/// </summary>
	private int parVal;
	private int type;
	private  int colliderCnt;
	public string itemName;
	private Vector3 initForce;

	public PickedBone () : base ()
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

		SoundManager.Instance.PlaySound ("get_money_3");

		ItemManager.PlayStarEffect (new Vector2 (10, 90));
	}

	public void RandomForce ()
	{
		int sign = 1;
		if (CommonUtils.GetRandomInt (2) == 0)
			sign = -1;
		initForce = new Vector3 (sign * CommonUtils.GetRandom (0, 60), CommonUtils.GetRandom (10, 10), 30);
		AddForce (initForce);
		// Resetting colliderCnt means the next qualifying landing bounces instead of settling.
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
			// The value passed in is stored but changes neither the material nor parVal, which is
			// always 1.
			type = value;

			GetComponent<Renderer> ().sharedMaterial = Store.i.GetRes<Material> ("ItemRes/prop/Materials/60000000");
			parVal = 1;

		}
	}

	public override void OnCollisionEnter (Collision collision)
	{
		if (collision.gameObject.layer == Constants.LAYER_FLOOR
			|| collision.gameObject.layer == Constants.LAYER_GROUND || collision.gameObject.layer == Constants.LAYER_BLOCK) {
			// The second qualifying hit freezes the body and collects unless isCardFrdExpire is
			// set. The first adds an upward kick of initForce.y minus 10.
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
				AddForce (new Vector3 (0, initForce.y - colliderCnt * 10, 0));
			}
		}
	}

	public override bool HandFlag ()
	{
		return false;
	}
}
