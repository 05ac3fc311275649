using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The stadium (scene "Sport"): the track climbs through stacked stand sections (SportUnit). Two
/// sections take turns: once the view passes the middle of the upper one, the lower one is
/// rebuilt as the next section above, with the track's obstacles (SportMgr) that fall in it. The
/// view is dragged up the track. Friends' cards are chosen from the friend list (SportOutUi).
/// The stadium closes itself once the player has gone to another place.
/// </summary>
public class Sport : MouseGo {
	public const string SCENE = "Sport";
	private const int VIEWER_CNT = 12;

	public static Sport i;
	private static bool isLoadLv;

	/// <summary>The player is at the stadium (from entering it until leaving).</summary>
	public static bool iIsRun { get { return i != null || isLoadLv; } }

	public Transform cam;
	public Transform ground;
	public Texture2D blueTt, blueTtD, purpleTt, purpleTtD;
	public Texture2D raceTt, raceTtN;
	/// <summary>Clothes of the viewers; an empty seat is DarkUi's none texture.</summary>
	public List<Texture2D> viewerTts;
	public float unitH = 300f;

	/// <summary>The upper (latest built) section; its counters say where the next one starts.</summary>
	public SportUnit currUnit;
	private SportUnit nbUnit;
	private float dragY;

	/// <summary>Goes to the stadium, when going out is allowed.</summary>
	public static void Act() {
		if (iIsRun || House.i.isCaming || Global.i.IsForbidOut()) return;
		isLoadLv = true;
		DataFactory.VisitUserId = string.Empty;
		Global.i.IsMyRoom = true;
		DarkUi.i.isAct = true;
		Native.i.LoadLv(SCENE);
	}

	public void Awake() {
		i = this;
		if (viewerTts == null || viewerTts.Count == 0) {
			viewerTts = new List<Texture2D>();
			for (int k = 1; k <= 4; k++) viewerTts.Add(Resources.Load("sport/viewer" + k, typeof(Texture2D)) as Texture2D);
			viewerTts.Add(DarkUi.i.noneTt);
		}
		if (cam == null) cam = Child(transform, "Camera");
		if (ground == null) ground = Child(transform, "Ground");
		BoxCollider bc = ground.GetComponent<BoxCollider>();
		if (bc == null) bc = ground.gameObject.AddComponent<BoxCollider>();
		bc.size = new Vector3(2000, 2000, 1);
		currUnit = BldUnit("0");
		nbUnit = BldUnit("1");
		if (GetComponentInChildren<SportOutUi>() == null) Child(transform, "SportOutUi").gameObject.AddComponent<SportOutUi>();
	}

	/// <summary>A stand section as the scene would hold it: seats, track, two boards and a row of viewers.</summary>
	private SportUnit BldUnit(string unitName) {
		GameObject go = new GameObject(unitName);
		go.SetActive(false);
		go.transform.parent = transform;
		SportUnit unit = go.AddComponent<SportUnit>();
		unit.seat1 = Child(go.transform, "Seat1");
		unit.seat2 = Child(go.transform, "Seat2");
		unit.seat3 = Child(go.transform, "Seat3");
		unit.seat4 = Child(go.transform, "Seat4");
		unit.race = Child(go.transform, "Race");
		unit.boards = new Transform[] { Child(go.transform, "Board1"), Child(go.transform, "Board2") };
		unit.viewerDad = Child(go.transform, "Viewers");
		for (int k = 0; k < VIEWER_CNT; k++) Child(unit.viewerDad, "Viewer" + k);
		unit.raceTt = raceTt;
		unit.raceTtN = raceTtN;
		go.SetActive(true);
		return unit;
	}

	private static Transform Child(Transform parent, string childName) {
		GameObject go = new GameObject(childName);
		go.layer = parent.gameObject.layer;
		go.transform.parent = parent;
		go.transform.localPosition = Vector3.zero;
		return go.transform;
	}

	public void Start() {
		isLoadLv = false;
		Global.i.actCamera = cam;
		Global.i.loc = Locale.Sport;
		Global.i.UnactUi();
		FixUi.i.OnSport();
		UserUi.i.OnSport();
		nbUnit.Dress();
		currUnit.Dress();
		// the first section, then the one above it
		currUnit.Init();
		Place(currUnit);
		NextUnit();
		DarkUi.i.isAct = false;
		Friend.Act();
	}

	/// <summary>Rebuilds the lower section as the one above the upper.</summary>
	private void NextUnit() {
		nbUnit.Upd();
		Place(nbUnit);
		SportUnit tmp = currUnit;
		currUnit = nbUnit;
		nbUnit = tmp;
	}

	private void Place(SportUnit unit) {
		unit.transform.localPosition = new Vector3(0, (unit.updCnt - 1) * unitH, 0);
	}

	/// <summary>A prop group of a kind (prefab "sport/prop/" + kind) in a section at height y.</summary>
	public PropGroup BldPropGroup(string typeName, SportUnit unit, float y) {
		GameObject prefab = Resources.Load("sport/prop/" + typeName, typeof(GameObject)) as GameObject;
		GameObject go = prefab != null ? Instantiate(prefab) as GameObject : new GameObject(typeName);
		go.transform.parent = unit.transform;
		go.transform.localPosition = new Vector3(0, y, 0);
		PropGroup group = go.GetComponent<PropGroup>();
		if (group == null) group = go.AddComponent<PropGroup>();
		return group;
	}

	public void Update() {
		if (Global.i.loc != Locale.Sport) {
			Leave();
			return;
		}
		// past the middle of the upper section the next one is built above
		if (cam.localPosition.y > currUnit.transform.localPosition.y + unitH / 2) NextUnit();
	}

	public override void MouseDown(Transform tf, Vector3 posi) {
		if (tf == ground) dragY = posi.y;
	}

	/// <summary>Dragging down moves the view up the track; never below the lower section.</summary>
	public override void MouseMove(Transform tf, Vector3 posi) {
		if (tf != ground) return;
		Vector3 p = cam.localPosition;
		p.y = Mathf.Max(nbUnit.transform.localPosition.y, p.y + Tool.UnPxV(dragY - posi.y));
		cam.localPosition = p;
		dragY = posi.y;
	}

	/// <summary>The player went elsewhere: the stadium and its friend list close.</summary>
	private void Leave() {
		Friend.Unact();
		Tool.Destroy(this);
	}

	public void OnDestroy() {
		if (i == this) i = null;
	}
}
