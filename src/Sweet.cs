using UnityEngine;

/// <summary>
/// A candy dropped by the shaken Christmas tree (ItemFactory.DropItem): it falls, and a touch or its
/// landing picks it up.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Rigidbody))]
public class Sweet : ItemRigibody
{
	private bool picked;

	public override void FingerTouchBegin(FingerTouch evt)
	{
		base.FingerTouchBegin(evt);
		OverItem();
	}

	public override void OnCollisionEnter(Collision collision)
	{
		base.OnCollisionEnter(collision);
		if (collision.gameObject.layer == Constants.LAYER_FLOOR || collision.gameObject.layer == Constants.LAYER_GROUND)
		{
			GetComponent<Rigidbody>().useGravity = false;
			GetComponent<Rigidbody>().isKinematic = true;
			OverItem();
		}
	}

	/// <summary>Picks the candy up once: star effect, sound, and the candy is gone.</summary>
	public override void OverItem()
	{
		if (picked) return;
		picked = true;
		ItemManager.PlayStarEffect(new Vector2(10, 90));
		SoundManager.Instance.PlaySound("get_exp");
		GC();
		Destroy(gameObject);
	}

	public override bool HandFlag()
	{
		return false;
	}
}
