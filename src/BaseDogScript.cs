using UnityEngine;

/// <summary>
/// Script on every pet model: the item the pet goes for, its bed, its walk in the street scenes,
/// and the attribute changes it reports to the server. The model is named after its GameData key.
/// </summary>
public class BaseDogScript : MouseGo
{
	public Transform TargetItem;                        // 目标物品
	public BagItem targetData;
	public int subVal;                                  // 消耗的物品数量, 未上报
	public Transform bedTf;
	public Vector3 bedPos;
	public ParkDog pDog;                                // 路人狗
	public Transform MouthCubeTf;
	public Animation anim;

	bool isParkGo;

	public void Awake()
	{
		anim = GetComponent<Animation>();
		MouthCubeTf = transform.Find("MouthCube");
	}

	/// <summary>A click on a passer-by opens (or closes) its owner's info; on one of the player's
	/// pets in the house, the pet's info panel.</summary>
	public override void MouseUp(Transform tf, Vector3 posi)
	{
		if (pDog != null) pDog.Toggle();
		else InfoUi.Act(transform);
	}

	/// <summary>Name the pet's AnimationManager is kept under.</summary>
	public string characterName
	{
		get { return name; }
	}

	GameData data
	{
		get { return DataFactory.GetData<GameData>(name); }
	}

	/// <summary>Forgets the bag item played with; the pet still goes for TargetItem (Frisbee.ThrowFrisbee
	/// clears the data of a throw that sends the pet).</summary>
	public void ClearTarget()
	{
		targetData = null;
	}

	/// <summary>The state the pet starts playing is its state for the game's code (CmdData).</summary>
	void PlayAnimNoticeStart(AnimState st)
	{
		DataFactory.GetData<CmdData>(name).NowState = st.state;
	}

	/// <summary>
	/// The pet goes for the target of its state, covering the rest of the way in what is left of
	/// the state's clip: the ball, or the frisbee's next point while it flies; the way back with a
	/// caught frisbee.
	/// </summary>
	void Update()
	{
		string state = DataFactory.GetData<CmdData>(name).NowState;
		Vector3 goal;
		switch (state)
		{
			case "forBall":
			case "forFrisbee":
				if (TargetItem == null) return;
				Frisbee frisbee = TargetItem.GetComponent<Frisbee>();
				goal = frisbee != null && frisbee.fly && frisbee.GetNextPos() != Vector3.zero ? frisbee.GetNextPos() : TargetItem.position;
				break;
			case "goback":
				goal = GameUtils.GetGoBackPoint();
				break;
			default:
				return;
		}
		goal.y = transform.position.y;
		Vector3 dir = goal - transform.position;
		if (dir.sqrMagnitude < 1) return;
		GameUtils.Rotate(transform, dir);
		AnimationState st = anim[state];
		float left = st.length - st.time;
		GameUtils.SimpleMove(gameObject, goal, left > Time.deltaTime ? Time.deltaTime / left : 1);
	}

	/// <summary>Busy while a ball round runs, while holding the frisbee, or too sick to play.</summary>
	public bool IsBusing()
	{
		AiAnim ai = GetComponent<AiAnim>();
		return data.IsSick || Ball.playBall || (ai != null && ai.IsCatched);
	}

	/// <summary>The ball was let go: the pet runs for it, unless busy (a tap in a ball round lets it go too).</summary>
	public void TouchBallEnd(Ball ball)
	{
		if (ball == null || IsBusing()) return;
		if (AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "forBall"))
		{
			TargetItem = ball.transform;
		}
	}

	/// <summary>Walks in the street; per (0..1) sets the pace.</summary>
	public void ParkGo(float per)
	{
		if (!isParkGo)
		{
			isParkGo = true;
			AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "run");
		}
		AnimationManager.GetInstance(characterName).ChgSpeed(anim, 0.5f + Mathf.Clamp01(per));
	}

	public void ParkStand()
	{
		isParkGo = false;
		AnimationManager.GetInstance(characterName).ChgSpeed(anim, 1);
		AnimationManager.GetInstance(characterName).PlayTargetAnimation(anim, "stand");
	}

	/// <summary>
	/// Reports the pet's attributes after playing with targetData; type tells the item group
	/// (3: items outside the ten/fourteen cares). The items used (subVal) are reported once.
	/// </summary>
	public void SendDogAddAttrVal(int type)
	{
		GameData gd = data;
		JSONObject jo = new JSONObject();
		jo.Add("m", ProtocolConstants.DogData.MSG_VAL);
		jo.Add("cmd", ProtocolConstants.DogData.CMD_UPD);
		jo.Add(ProtocolConstants.DogData.DOG_ID, gd.dogId);
		jo.Add(ProtocolConstants.DogData.UPD_PROP, type);
		jo.Add(ProtocolConstants.DogData.JOY, gd.Joyful);
		jo.Add(ProtocolConstants.DogData.HEALTH, gd.Health);
		jo.Add(ProtocolConstants.DogData.HUNGER, gd.Hunger);
		jo.Add(ProtocolConstants.DogData.WATER, gd.Water);
		jo.Add(ProtocolConstants.DogData.CLEAN, gd.Clean);
		jo.Add(ProtocolConstants.DogData.EXP, gd.DogExp);
		if (targetData != null)
		{
			jo.Add(ProtocolConstants.DogData.USE_ITEM, targetData.sId);
			jo.Add("idx", targetData.idx);
			jo.Add("num", subVal);
		}
		jo.JustAdd("GameData", gd);
		GameUtils.SendMsg(jo);
		subVal = 0;
	}

	/// <summary>The baby alert over the pet: once its baby time is over, asks to open the breeding screen.</summary>
	public void ClickAlertBaby()
	{
		if (data.babyTime > 0) return;
		MsgConfirmUI.i.Alert(true, new OkFunction(OkBaby), null, "10128");
	}

	void OkBaby(object param)
	{
		BabyUI.OpenUI(new object[] { 4 });
		InterMng.Instance.SendMsg("104", "di", data.dogId);
	}
}
