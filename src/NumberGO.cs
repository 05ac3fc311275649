/*
 * Shows an integer as a row of digit meshes under a child "number" transform that Init creates, so
 * Init must run before any other call. NewNumber spawns one child per digit and ChgNumber reuses
 * or spawns them, each named by its index counting from the ones digit. ChgAlpha and GC find the
 * digits again by those names, and SetMark adds one extra child named after its mark. maxBit, the
 * widest count shown so far, sets the alignment offset and bounds those later loops.
 */
using UnityEngine;

// 功能：_在3d物体上显示数字

public class NumberGO : ItemBase
{
	public const int ALIGN_LEFT = 1;
	public const int ALIGN_RIGHT = 2;
	public const int ALIGN_CENTER = 3;

	private const int NUMBER_WIDTH = 5;
	
	/// <summary>
	/// Widest digit count shown so far. It only grows, so after showing 123 and then 7 it stays 3,
	/// and the two spare digits are hidden rather than removed.
	/// </summary>
	private int maxBit;
	private int align;
	
	private Transform numberTf;
	private Vector3 scale;
	
	private string markName;

	/// <summary>
	/// Starts at 0, so digits made before ChgAlpha are created fully transparent.
	/// </summary>
	private float alpha;
	
	public NumberGO()
	{
	}
	
	public void Init(int align)
	{
		numberTf = new GameObject("number").transform;
		numberTf.parent = transform;
		numberTf.localPosition = Vector3.zero;
		
		this.align = align;
		this.scale = Vector3.one;
	}
	
	void ResetPos()
	{
		Vector3 v = numberTf.localPosition;
		
		switch(align) {
		case ALIGN_LEFT:
			// With maxBit 3, left moves the container to x = -15, so digits at 5, 10 and 15 land
			// at -10, -5 and 0. Center divides as integers, so -15 / 2 gives -7.
			v.x = -NUMBER_WIDTH * maxBit;
			numberTf.localPosition = v;
			break;
			
		case ALIGN_CENTER:
			v.x = -NUMBER_WIDTH * maxBit / 2;
			numberTf.localPosition = v;
			break;
			
		case ALIGN_RIGHT:
			v.x = 0;
			numberTf.localPosition = v;
			break;
		}
	}
	
	public void SetSize(float size)
	{
		scale = Vector3.one * size;
	}
	
	public void SetMark(string markName)
	{
		this.markName = markName;
		
		Transform tf = numberTf.Find(markName);
		
		if (tf == null) {
			tf = Store.i.GetGo("other/fbx/numbers", numberTf).transform;
			tf.localPosition = Vector3.zero;
			tf.name = markName;
			tf.GetComponent<Renderer>().material = Store.i.GetRes<Material>("other/fbx/Materials/" + markName);
			tf.GetComponent<Renderer>().enabled = true;
			tf.localScale = scale;
			tf.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
		}
	}
	
	public void NewNumber(int num)
	{
		int idx = 0;
		int len = num.ToString().Length;
		
		// len from ToString caps the digit count: 305 yields 5, 0 and 3, named "0", "1" and "2".
		// Without the break, num reaching 0 would loop forever. A negative num creates no digits.
		while(num >= 0) {
			int n = num % 10;
			Transform tf = Store.i.GetGo("other/fbx/numbers", numberTf).transform;
			tf.GetComponent<Renderer>().material = Store.i.GetRes<Material>("other/fbx/Materials/" + n);
			tf.localScale = scale;
			tf.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
			tf.localPosition = new Vector3(NUMBER_WIDTH, 0, 0) * (idx + 1);
			tf.name = idx.ToString();
			
			num /= 10;
			idx++;
			
			if(idx >=  len)
				break;
		}

		maxBit = maxBit < idx ? idx : maxBit;
		ResetPos();
	}
	
	public void ChgNumber(int num)
	{
		int idx = 0;
		int len = num.ToString().Length;
		
		while(num >= 0) {
			int n = num % 10;
			
			Transform tf = numberTf.Find(idx.ToString());
				
			if(tf == null) {
				tf = Store.i.GetGo("other/fbx/numbers", numberTf).transform;
				tf.localPosition = Vector3.zero + new Vector3(NUMBER_WIDTH, 0, 0) * (idx + 1);
				tf.name = idx.ToString();
			}
			
			tf.GetComponent<Renderer>().material = Store.i.GetRes<Material>("other/fbx/Materials/" + n);
			tf.GetComponent<Renderer>().enabled = true;
			tf.localScale = scale;
			tf.GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);

			idx++;
			num /= 10;
			
			if(idx >=  len)
				break;
		}
		
		// Hides digits left over from a longer earlier number; they stay in place so a later
		// ChgNumber can reuse them.
		for(; idx < maxBit; idx++) {
			numberTf.Find(idx + "").GetComponent<Renderer>().enabled = false;
		}
		
		maxBit = maxBit < idx ? idx : maxBit;
		ResetPos();
	}
	
	public void ChgAlpha(float alpha)
	{
		this.alpha = alpha;
		
		for(int i = 0; i < maxBit; i++) {
			numberTf.Find(i + "").GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
		}
		
		if (!CommonUtils.IsEmpty(markName))
			numberTf.Find(markName).GetComponent<Renderer>().material.color = new Color(1, 1, 1, alpha);
	}
	
	public override void GC()
	{
		base.GC();
		
		for(int i = maxBit - 1; i >= 0; i--) {
			Tool.Destroy(numberTf.Find(i + "").GetComponent<Renderer>().material);
		}

		Tool.Destroy(numberTf.gameObject);
		numberTf = null;
	}
}
