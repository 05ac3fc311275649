/*
 * A floating yard item that drifts by random impulses. SetPos places it at height 40, at a random
 * depth inside yardScope[2..3], near the yard camera's x. Update runs its logic at most once a
 * second. It keeps the item upright at height 40, and gives it a new random push on the first run,
 * every 20 seconds, or whenever it has strayed outside the yard scope.
 */
using UnityEngine;

[RequireComponent (typeof (Rigidbody))]
public class FlyItem : ItemBase {
	BagItem item;
	public bool focus;

	public void SetData(BagItem item) {
		this.item = item;
	}

	float preAddForceTime;
	
	// Use this for initialization
	void Start() {
		// Gravity is off and the body is non-kinematic, so only the impulses from Update move it,
		// on a flat plane.
		var rigid = GetComponent<Rigidbody>();
		rigid.useGravity = false;
		rigid.isKinematic = false;
		rigid.mass = 1;
		preFreshTime = Time.time;
	}

	public void SetPos() {
		var endPos = House.i.yardScope[3];
		var startPos = House.i.yardScope[2];
		var zPos = CommonUtils.GetRandomInt(startPos, endPos);
		var xPos = House.i.yardCam.transform.localPosition.x + CommonUtils.GetRandomInt(-400, 400);
		// With focus set, the random ±400 x offset is dropped and the item appears straight in
		// front of the camera.
		if (focus) xPos = House.i.yardCam.transform.localPosition.x;
		var yPos = 40;
		transform.localPosition = new Vector3(xPos, yPos, zPos);
	}
	float preFreshTime;

	// Update is called once per frame
	void Update() {
		if (Time.time - preFreshTime < 1) return;
		transform.localEulerAngles = Vector3.zero;
		preFreshTime = Time.time;
		var zEndPos = House.i.yardScope[3];
		var zStartPos = House.i.yardScope[2];
		var pos = transform.localPosition;
		float xRate = 0;
		float zRate = 0;
		bool flag = false;
		if (pos.z > zEndPos) {
			flag = true;
			zRate = -1;
		} else if (pos.z < zStartPos) {
			flag = true;
			zRate = 1;
		}
		// The x check keeps a 100-unit margin inside yardScope[0..1]; z has no margin.
		if (pos.x > House.i.yardScope[1] - 100) {
			flag = true;
			xRate = -1;
		} else if (pos.x < House.i.yardScope[0] + 100) {
			flag = true;
			xRate = 1;
		}
		pos.y = 40;
		transform.localPosition = pos;
		// preAddForceTime is 0 until the first push, so the first throttled Update always pushes.
		if (preAddForceTime == 0 || Time.time - preAddForceTime > 20 || flag) {
            GetComponent<Rigidbody>().velocity = Vector3.zero;
            GetComponent<Rigidbody>().AddForce(Vector3.zero);
			
			preAddForceTime = Time.time;
			var val = CommonUtils.GetRandom(-6f, 7f);
			var rate = CommonUtils.GetRandomInt(0, 360);
			var xVal = val * Mathf.Sin(rate);
			// An out-of-bounds axis keeps the random size but forces the sign inward. For example,
			// past the right margin xRate is -1, so an xVal of 4 becomes -4.
			if (xRate != 0) xVal = Mathf.Abs(xVal) * xRate;
			var zVal = val * Mathf.Cos(rate);
			if (zRate != 0) zVal = Mathf.Abs(zVal) * zRate;
            GetComponent<Rigidbody>().AddForce(new Vector3(xVal, 0, zVal), ForceMode.Impulse);
		}
	}
}
