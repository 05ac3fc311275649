using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Small helpers used everywhere: showing and hiding, placing GUI elements in game pixels
/// (960 x 640, origin bottom left), copying, destroying, random numbers, text wrapping and the
/// saved preferences.
/// </summary>
public static class Tool {

	// ---- showing and hiding ----

	/// <summary>Shows or hides the objects of the given components (arrays and lists are walked), children included.</summary>
	public static void ActComp(bool act, params object[] comps) {
		foreach (object o in Flat(comps)) {
			GameObject go = GoOf(o);
			if (go != null) go.SetActiveRecursively(act);
		}
	}
	public static void ActComp(this Component comp, bool act) {
		if (comp != null) comp.gameObject.SetActiveRecursively(act);
	}

	/// <summary>Whether the component's object is shown.</summary>
	public static bool CompAct(Component comp) {
		return comp != null && comp.gameObject.activeInHierarchy;
	}

	/// <summary>NGUI objects (GameObjects or Transforms) shown or hidden the NGUI way.</summary>
	public static void NGUIActive(bool act, params Object[] objs) {
		foreach (object o in Flat(objs)) {
			GameObject go = GoOf(o);
			if (go != null) NGUITools.SetActive(go, act);
		}
	}
	public static void NGUIActive(Object obj, bool act) {
		NGUIActive(act, obj);
	}

	public static void SetObjActive(GameObject go, bool act) {
		if (go != null) NGUITools.SetActive(go, act);
	}
	public static bool IsObjActive(GameObject go) {
		return NGUITools.GetActive(go);
	}
	public static void SetActiveSelf(GameObject go, bool act) {
		NGUITools.SetActiveSelf(go, act);
	}

	// ---- copying and destroying ----

	/// <summary>A copy beside the original: same parent and local placement.</summary>
	public static T Inst<T>(this T original) where T : Object {
		T copy = Object.Instantiate(original);
		Transform src = TfOf(original), dst = TfOf(copy);
		if (src != null && dst != null) {
			dst.parent = src.parent;
			dst.localPosition = src.localPosition;
			dst.localRotation = src.localRotation;
			dst.localScale = src.localScale;
		}
		return copy;
	}

	/// <summary>Destroys assets, and the whole object of components (arrays and lists are walked).</summary>
	public static void Destroy(params object[] objs) {
		foreach (object o in Flat(objs)) {
			Object obj = o as Object;
			if (obj == null) continue;
			GameObject go = GoOf(obj);
			Object.Destroy(go != null ? go : obj);
		}
	}
	public static void DestroyImmediate(Object obj) {
		if (obj == null) return;
		GameObject go = GoOf(obj);
		Object.DestroyImmediate(go != null ? go : obj);
	}
	public static void DestroyAllChild(Transform tf) {
		if (tf == null) return;
		for (int n = tf.childCount - 1; n >= 0; n--) Object.Destroy(tf.GetChild(n).gameObject);
	}

	/// <summary>Frees unused assets and memory, after a large screen closes.</summary>
	public static void MemoryUpDeep() {
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	// ---- placement of scene objects ----

	public static float CompX<T>(T comp) where T : Component { return comp.transform.position.x; }
	public static void CompX<T>(T comp, float x) where T : Component {
		Vector3 p = comp.transform.position;
		comp.transform.position = new Vector3(x, p.y, p.z);
	}
	/// <summary>Moves along x by delta and gives the new x.</summary>
	public static float CompDeltaX<T>(this T comp, float delta) where T : Component {
		float x = CompX(comp) + delta;
		CompX(comp, x);
		return x;
	}
	public static void CompLocalX<T>(T comp, float x) where T : Component {
		Vector3 p = comp.transform.localPosition;
		comp.transform.localPosition = new Vector3(x, p.y, p.z);
	}
	/// <summary>Moves the local x by delta and gives the new local x.</summary>
	public static float CompLocalDX<T>(T comp, float delta) where T : Component {
		float x = comp.transform.localPosition.x + delta;
		CompLocalX(comp, x);
		return x;
	}
	public static float CompZ<T>(T comp) where T : Component { return comp.transform.position.z; }
	public static float CompDeltaZ<T>(T comp, float delta) where T : Component {
		Vector3 p = comp.transform.position;
		p.z += delta;
		comp.transform.position = p;
		return p.z;
	}
	/// <summary>The turn about the y axis.</summary>
	public static float CompEY<T>(T comp) where T : Component { return comp.transform.eulerAngles.y; }
	public static void CompEY<T>(T comp, float y) where T : Component {
		Vector3 e = comp.transform.eulerAngles;
		comp.transform.eulerAngles = new Vector3(e.x, y, e.z);
	}

	// ---- GUI elements in game pixels ----

	private static float GameW { get { return (float)Constants.CST_GAME_WIDTH; } }
	private static float GameH { get { return (float)Constants.CST_GAME_HEIGHT; } }

	/// <summary>Game pixels across to screen pixels.</summary>
	public static float PxH(float h) { return h * Screen.width / GameW; }
	private static float PxV(float v) { return v * Screen.height / GameH; }
	/// <summary>Screen pixels to game pixels.</summary>
	public static float UnPxH(float h) { return h * GameW / Screen.width; }
	public static float UnPxV(float v) { return v * GameH / Screen.height; }
	/// <summary>A screen x as a share of the screen width.</summary>
	public static float PerScrnH(float h) { return h / Screen.width; }
	public static Rect PxRect(float x, float y, float w, float h) { return new Rect(PxH(x), PxV(y), PxH(w), PxV(h)); }

	/// <summary>A GUITexture under parent at (x, y), sized by the picture's original size at path (or the texture's own size).</summary>
	public static GUITexture BldGuiTt(Texture tt, float x, float y, Component parent, string path) {
		GUITexture gt = NewGuiTt(tt, path, parent != null ? parent.transform : null);
		SetInset(gt, x, y, path);
		return gt;
	}
	/// <summary>As above, w game pixels wide (the picture's height kept).</summary>
	public static GUITexture BldGuiTt(Texture tt, float x, float y, float w, Component parent, string path) {
		GUITexture gt = BldGuiTt(tt, x, y, parent, path);
		GuiTtPxH(gt, w);
		return gt;
	}
	public static GUITexture BldGuiTt(Texture tt, float x, float y, Component parent) {
		return BldGuiTt(tt, x, y, parent, null);
	}
	public static GUITexture BldGuiTt(Texture tt, Component parent, string path) {
		return BldGuiTt(tt, 0, 0, parent, path);
	}
	public static GUITexture BldGuiTt(Texture tt, Component parent) {
		return BldGuiTt(tt, 0, 0, parent, null);
	}
	/// <summary>An empty GUITexture under parent, for a picture set later.</summary>
	public static GUITexture BldGuiTt(Component parent) {
		return BldGuiTt(null, 0, 0, parent, null);
	}
	/// <summary>A see-through area of w x h at (x, y): a click target without a picture.</summary>
	public static GUITexture BldGuiTt(float x, float y, float w, float h, Component parent) {
		GUITexture gt = NewGuiTt(Bld1PxTt(0, 0, 0, 0), "Area", parent != null ? parent.transform : null);
		gt.pixelInset = new Rect(PxH(x), PxV(y), PxH(w), PxV(h));
		return gt;
	}
	/// <summary>Sets up a GUITexture the scene holds: at (x, y), sized by the picture at path.</summary>
	public static void InitGuiTt(GUITexture gt, float x, float y, string path) {
		if (gt == null) return;
		ZeroTf(gt.transform);
		SetInset(gt, x, y, path);
	}
	public static void InitGuiTt(GUITexture gt, float x, float y, Component parent, string path) {
		if (gt == null) return;
		if (parent != null) gt.transform.parent = parent.transform;
		InitGuiTt(gt, x, y, path);
	}
	/// <summary>A texture of one pixel of the given colour (0..1 each).</summary>
	public static Texture2D Bld1PxTt(float r, float g, float b, float a) {
		Texture2D tt = new Texture2D(1, 1, TextureFormat.ARGB32, false);
		tt.SetPixel(0, 0, new Color(r, g, b, a));
		tt.Apply();
		tt.name = "px_" + r + "_" + g + "_" + b + "_" + a;
		return tt;
	}

	/// <summary>Places an element's left (GUITexture) or anchor (GUIText) at x.</summary>
	public static void GuiEH(GUIElement e, float h) {
		PlaceGuiE(e, p => new Vector2(PxH(h), p.y));
	}
	public static void GuiEV(GUIElement e, float v) {
		PlaceGuiE(e, p => new Vector2(p.x, PxV(v)));
	}
	public static void GuiEHV(GUIElement e, float h, float v) {
		GuiEH(e, h);
		GuiEV(e, v);
	}
	/// <summary>Moves an element across by delta game pixels.</summary>
	public static void GuiEDeltaH(GUIElement e, float delta) {
		PlaceGuiE(e, p => new Vector2(p.x + PxH(delta), p.y));
	}
	// Moves a GUITexture's inset corner or a GUIText's offset (screen pixels) to where place puts it.
	private static void PlaceGuiE(GUIElement e, Func<Vector2, Vector2> place) {
		if (e == null) return;
		GUITexture gt = e as GUITexture;
		if (gt != null) {
			Rect r = gt.pixelInset;
			Vector2 p = place(new Vector2(r.x, r.y));
			r.x = p.x; r.y = p.y;
			gt.pixelInset = r;
			return;
		}
		GUIText tx = e as GUIText;
		if (tx != null) tx.pixelOffset = place(tx.pixelOffset);
	}
	/// <summary>Sizes a GUITexture to w x h game pixels.</summary>
	public static void GuiTtHV(GUITexture gt, float w, float h) {
		GuiTtPxH(gt, w);
		GuiTtV(gt, h);
	}
	/// <summary>Sets a GUITexture's width (a bar's length) in game pixels.</summary>
	public static void GuiTtPxH(GUITexture gt, float w) {
		if (gt == null) return;
		Rect r = gt.pixelInset;
		r.width = PxH(w);
		gt.pixelInset = r;
	}
	/// <summary>Sets a GUITexture's height in game pixels.</summary>
	public static void GuiTtV(GUITexture gt, float h) {
		if (gt == null) return;
		Rect r = gt.pixelInset;
		r.height = PxV(h);
		gt.pixelInset = r;
	}
	/// <summary>Centres a GUITexture on a screen point (a dragged icon under the finger).</summary>
	public static void MouseGuiTt(GUITexture gt, Vector3 posi) {
		if (gt == null) return;
		Rect r = gt.pixelInset;
		Vector3 p = gt.transform.position;
		r.x = posi.x - p.x * Screen.width - r.width / 2;
		r.y = posi.y - p.y * Screen.height - r.height / 2;
		gt.pixelInset = r;
	}
	/// <summary>Puts GUI elements (arrays and lists are walked) at one depth; a higher depth draws and hits above.</summary>
	public static void DepthComp(float depth, params object[] elems) {
		foreach (object o in Flat(elems)) {
			Component c = o as Component;
			if (c == null) continue;
			Vector3 p = c.transform.position;
			c.transform.position = new Vector3(p.x, p.y, depth);
		}
	}

	private static GUITexture NewGuiTt(Texture tt, string path, Transform parent) {
		string name = tt != null && tt.name.Length > 0 ? tt.name : (path != null ? System.IO.Path.GetFileName(path) : "GuiTt");
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent;
			go.layer = parent.gameObject.layer;
		}
		ZeroTf(go.transform);
		GUITexture gt = go.AddComponent<GUITexture>();
		gt.texture = tt;
		return gt;
	}
	// GUI elements are placed by their pixel inset or offset alone: no scale, at the screen's corner.
	private static void ZeroTf(Transform tf) {
		Vector3 p = tf.position;
		tf.position = new Vector3(0, 0, p.z);
		tf.localScale = Vector3.zero;
	}
	private static void SetInset(GUITexture gt, float x, float y, string path) {
		float w, h;
		if (path != null) {
			ResInfo info = ResInfoMgr.i.GetPic(path);
			w = info.h; h = info.v;
		} else {
			w = gt.texture != null ? gt.texture.width : 0;
			h = gt.texture != null ? gt.texture.height : 0;
		}
		gt.pixelInset = new Rect(PxH(x), PxV(y), PxH(w), PxV(h));
	}

	// ---- NGUI buttons and text meshes ----

	/// <summary>The label of an NGUI button.</summary>
	public static UILabel GetBtnText(GameObject btn) {
		return btn == null ? null : btn.GetComponentInChildren<UILabel>();
	}
	/// <summary>The background sprite of an NGUI button.</summary>
	public static UISprite GetBtnSprite(GameObject btn) {
		return btn == null ? null : btn.GetComponentInChildren<UISprite>();
	}
	/// <summary>A new child n under parent, on the parent's layer, at the parent's origin and scale.</summary>
	public static Transform BldChild(string n, Transform parent) {
		Transform t = new GameObject(n).transform;
		t.parent = parent;
		t.localPosition = Vector3.zero;
		t.localScale = Vector3.one;
		t.gameObject.layer = parent.gameObject.layer;
		return t;
	}
	/// <summary>A label n under parent, on the parent's layer, showing text; it keeps the place it is made at.</summary>
	public static UILabel BldLabel(string n, Transform parent, string text) {
		GameObject go = new GameObject(n);
		go.transform.parent = parent;
		go.layer = parent.gameObject.layer;
		UILabel l = go.AddComponent<UILabel>();
		l.text = text;
		return l;
	}
	/// <summary>A button n under parent as BldLabel places it: a box collider and a "text" label showing text.</summary>
	public static GameObject BldBtn(string n, Transform parent, string text) {
		GameObject b = new GameObject(n);
		b.transform.parent = parent;
		b.layer = parent.gameObject.layer;
		b.AddComponent<BoxCollider>();
		BldLabel("text", b.transform, text);
		return b;
	}
	public static void InitTextMesh(TextMesh tm, Font font, Material mat, string text) {
		if (tm == null) return;
		if (font != null) tm.font = font;
		if (mat != null) tm.GetComponent<Renderer>().material = mat;
		if (text != null) tm.text = text;
	}
	/// <summary>A button text: the button font; a null text keeps the one there.</summary>
	public static void InitBtnTextMesh(TextMesh tm, string text) {
		InitTextMesh(tm, Global.i.btnFont, Global.i.btnMat, text);
	}
	/// <summary>A content text: the normal font; a null text keeps the one there.</summary>
	public static void InitContentTextMesh(TextMesh tm, string text) {
		InitTextMesh(tm, Global.i.nFont, Global.i.nFontMat, text);
	}

	// ---- data ----

	/// <summary>Fills every empty slot with a new collection.</summary>
	public static void InitArrss<T>(T[][] arrss) where T : new() {
		if (arrss == null) return;
		foreach (T[] arr in arrss) InitArrss(arr);
	}
	public static void InitArrss<T>(T[] arr) where T : new() {
		if (arr == null) return;
		for (int n = 0; n < arr.Length; n++) if (arr[n] == null) arr[n] = new T();
	}
	/// <summary>Splits s at sep and converts each part.</summary>
	public static T[] Split<T>(string s, char sep) {
		if (string.IsNullOrEmpty(s)) return new T[0];
		string[] parts = s.Split(sep);
		T[] ret = new T[parts.Length];
		for (int n = 0; n < parts.Length; n++) {
			string p = parts[n].Trim();
			ret[n] = p.Length == 0 ? default(T) : (T)Convert.ChangeType(p, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
		}
		return ret;
	}
	/// <summary>Both arrays one after the other; a null array counts as empty.</summary>
	public static T[] Concat<T>(T[] a, T[] b) {
		List<T> l = new List<T>();
		if (a != null) l.AddRange(a);
		if (b != null) l.AddRange(b);
		return l.ToArray();
	}
	public static bool IsEmpty(string s) { return s == null || s.Trim().Length == 0; }
	/// <summary>Whether s is a whole number of digits.</summary>
	public static bool IsNum(string s) {
		if (IsEmpty(s)) return false;
		foreach (char c in s) if (c < '0' || c > '9') return false;
		return true;
	}
	/// <summary>A hexadecimal id as a number (0 when it is not one).</summary>
	public static int Parse16(string s) {
		if (IsEmpty(s)) return 0;
		try { return Convert.ToInt32(s.Trim(), 16); }
		catch (FormatException) { return 0; }
		catch (OverflowException) { return 0; }
	}

	/// <summary>Breaks text into lines of at most len characters; line breaks already there start a new count.</summary>
	public static string BreakLine(string s, int len) {
		if (s == null || len <= 0) return s;
		StringBuilder sb = new StringBuilder();
		int cnt = 0;
		foreach (char c in s) {
			if (c == '\n') { sb.Append(c); cnt = 0; continue; }
			if (cnt == len) { sb.Append('\n'); cnt = 0; }
			sb.Append(c);
			cnt++;
		}
		return sb.ToString();
	}
	/// <summary>Breaks text into lines of len wide characters, a narrow (ASCII) one counting half.</summary>
	public static string EnterLines(string s, int len) {
		if (s == null || len <= 0) return s;
		StringBuilder sb = new StringBuilder();
		float cnt = 0;
		foreach (char c in s) {
			if (c == '\n') { sb.Append(c); cnt = 0; continue; }
			float w = c < 128 ? 0.5f : 1f;
			if (cnt + w > len) { sb.Append('\n'); cnt = 0; }
			sb.Append(c);
			cnt += w;
		}
		return sb.ToString();
	}

	/// <summary>The picture a download gave, or null when it failed or is empty.</summary>
	public static Texture2D WWWTexture(WWW www) {
		if (www == null || !string.IsNullOrEmpty(www.error)) return null;
		byte[] bytes = www.bytes;
		if (bytes == null || bytes.Length == 0) return null;
		return www.texture;
	}

	// ---- random ----

	/// <summary>0 to max - 1.</summary>
	public static int Rdm(int max) { return UnityEngine.Random.Range(0, max); }
	/// <summary>min to max - 1.</summary>
	public static int Rdm(int min, int max) { return UnityEngine.Random.Range(min, max); }
	public static float Rdm(float min, float max) { return UnityEngine.Random.Range(min, max); }
	/// <summary>True with the chance per (0..1).</summary>
	public static bool IsRdm(float per) { return UnityEngine.Random.Range(0f, 1f) < per; }

	// ---- saved preferences ----

	public static void SetPrefs(string key, string val) { PlayerPrefs.SetString(key, val); PlayerPrefs.Save(); }
	public static string GetStrPrefs(string key) { return PlayerPrefs.GetString(key, string.Empty); }
	public static bool HasPrefs(string key) { return PlayerPrefs.HasKey(key); }
	public static void DelPrefs(string key) { PlayerPrefs.DeleteKey(key); PlayerPrefs.Save(); }
	public static void SetPlayerPrefsInt(string key, int val) { PlayerPrefs.SetInt(key, val); PlayerPrefs.Save(); }
	public static int GetPlayerPrefsInt(string key) { return PlayerPrefs.GetInt(key, 0); }
	public static bool HasPlayerPrefs(string key) { return PlayerPrefs.HasKey(key); }

	// ---- inner ----

	// The objects given, with arrays and lists opened up.
	private static IEnumerable<object> Flat(IEnumerable items) {
		if (items == null) yield break;
		foreach (object o in items) {
			if (o == null) continue;
			if (o is Object || o is string || !(o is IEnumerable)) { yield return o; continue; }
			foreach (object x in Flat((IEnumerable)o)) yield return x;
		}
	}
	private static GameObject GoOf(object o) {
		GameObject go = o as GameObject;
		if (go != null) return go;
		Component c = o as Component;
		return c != null ? c.gameObject : null;
	}
	private static Transform TfOf(Object o) {
		GameObject go = o as GameObject;
		if (go != null) return go.transform;
		Component c = o as Component;
		return c != null ? c.transform : null;
	}

} // Tool
