// Stand-in for the NGUI widget kit: widgets (labels, sprites, textures), buttons and event
// listeners that receive clicks, grids that lay out their children, draggable cameras, springs and
// tweens that move to their target on the frame clock, and NGUITools. Nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

[assembly: BlankPlaceholders]

public partial class UIWidget : MonoBehaviour
{
    public Color color = Color.white;
    public int depth;
    public Material material;
    public Pivot pivot = Pivot.Center;
    public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }
    public float alpha { get { return color.a; } set { color = new Color(color.r, color.g, color.b, value); } }
    public virtual Texture mainTexture { get { return material != null ? material.mainTexture : null; } set { if (material == null) material = new Material(Shader.Find("Unlit/Transparent Colored")); material.mainTexture = value; } }
    /// <summary>
    /// MakePixelPerfect does nothing in this stub, unlike NGUI, where it snaps the widget's size
    /// and position to whole pixels.
    /// </summary>
    public virtual void MakePixelPerfect() { }
    public void MarkAsChanged() { }
}

public partial class UILabel : UIWidget
{
    public string text = "";
    public int lineWidth, maxLineCount;
    public bool multiLine = true, supportEncoding = true, shrinkToFit;
    public Color effectColor = Color.black;
}

public partial class UISprite : UIWidget
{
    public string spriteName = "";
    public float fillAmount = 1f;
}
public partial class UISlicedSprite : UISprite { }
public partial class UIFilledSprite : UISprite { }

public partial class UITexture : UIWidget { }

public partial class UIPanel : MonoBehaviour
{
    public bool clipping;
    public Vector4 clipRange;
    /// <summary>
    /// Refresh does nothing in this stub, unlike NGUI, where it rebuilds the panel's draw calls.
    /// </summary>
    public void Refresh() { }
}

/// <summary>Receives NGUI's OnClick and OnPress messages and hands them to the delegates set on it.</summary>
public partial class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);
    public object parameter;
    public VoidDelegate onClick, onDoubleClick, onSubmit;
    public BoolDelegate onPress, onHover, onSelect;
    public VectorDelegate onDrag;

    void OnClick() { if (onClick != null) onClick(gameObject); }
    void OnDoubleClick() { if (onDoubleClick != null) onDoubleClick(gameObject); }
    void OnPress(bool pressed) { if (onPress != null) onPress(gameObject, pressed); }
    void OnHover(bool over) { if (onHover != null) onHover(gameObject, over); }
    void OnSelect(bool selected) { if (onSelect != null) onSelect(gameObject, selected); }
    void OnDrag(Vector2 delta) { if (onDrag != null) onDrag(gameObject, delta); }
    void OnSubmit() { if (onSubmit != null) onSubmit(gameObject); }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponents<UIEventListener>().Length > 0 ? go.GetComponents<UIEventListener>()[0] : null;
        return l ?? go.AddComponent<UIEventListener>();
    }
}

/// <summary>NGUI's input: sends OnPress and OnClick to the object that was hit.</summary>
public partial class UICamera : MonoBehaviour
{
    public partial class MouseOrTouch { public Vector2 pos, delta; public GameObject current, pressed; public int clickNotification = 2; }
    public static MouseOrTouch currentTouch;
    public static int currentTouchID = -1;
    public static GameObject hoveredObject, selectedObject, lastHit;
    public static Vector2 lastTouchPosition;
    public LayerMask eventReceiverMask = -1;
    public bool useMouse = true, useTouch = true;

    /// <summary>Delivers a press and release on go as NGUI does: OnPress(true), OnPress(false), OnClick.
    /// A widget whose collider is switched off (a disabled button) gets nothing.</summary>
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        Collider col = go.GetComponents<Collider>().Length > 0 ? go.GetComponents<Collider>()[0] : null;
        if (col != null && !col.enabled) return false;
        currentTouch = new MouseOrTouch { current = go, pressed = go };
        currentTouchID = -1;
        lastHit = go; hoveredObject = go;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (selectedObject != go)
        {
            if (selectedObject != null) selectedObject.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
            selectedObject = go;
            go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
        }
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        return true;
    }

    /// <summary>Delivers a drag on go as NGUI does: OnPress(true), OnDrag(delta), OnPress(false), no click.</summary>
    public static bool Drag(GameObject go, Vector2 delta)
    {
        if (go == null || !go.activeInHierarchy) return false;
        currentTouch = new MouseOrTouch { current = go, pressed = go, delta = delta };
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        currentTouch = null;
        return true;
    }
}

public partial class UIButtonColor : MonoBehaviour
{
    public GameObject tweenTarget;
    public Color hover = Color.white, pressed = Color.gray;
    public float duration = 0.2f;
}

public partial class UIButton : UIButtonColor
{
    public Color disabledColor = Color.gray;
    public bool isEnabled
    {
        get { Collider c = collider; return c == null || c.enabled; }
        // Setting isEnabled only switches the first collider here, so clicks stop reaching the
        // button. NGUI's UIButton also recolours its tween target to disabledColor, or back, and
        // this stub never does that.
        set { Collider c = collider; if (c != null) c.enabled = value; }
    }
    private Collider collider { get { Collider[] cs = gameObject.GetComponents<Collider>(); return cs.Length > 0 ? cs[0] : null; } }
}

/// <summary>Sends functionName to target (or to itself) when clicked or pressed.</summary>
public partial class UIButtonMessage : MonoBehaviour
{
    public enum Trigger { OnClick, OnMouseOver, OnMouseOut, OnPress, OnRelease, OnDoubleClick }
    public GameObject target;
    public string functionName;
    public Trigger trigger = Trigger.OnClick;
    public bool includeChildren;

    /// <summary>
    /// This stub has no OnHover receiver, so the OnMouseOver and OnMouseOut triggers never send
    /// anything. NGUI's UIButtonMessage sends them when the pointer enters or leaves the widget.
    /// </summary>
    void OnClick() { if (trigger == Trigger.OnClick) Send(); }
    void OnDoubleClick() { if (trigger == Trigger.OnDoubleClick) Send(); }
    void OnPress(bool down) { if ((down && trigger == Trigger.OnPress) || (!down && trigger == Trigger.OnRelease)) Send(); }
    void Send()
    {
        if (string.IsNullOrEmpty(functionName)) return;
        GameObject t = target != null ? target : gameObject;
        if (includeChildren)
            foreach (Transform child in t.GetComponentsInChildren<Transform>())
                child.gameObject.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
        else t.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
    }
}

public partial class UICheckbox : MonoBehaviour
{
    public bool startsChecked, optionCanBeNone;
    public Transform radioButtonRoot;
    public GameObject eventReceiver;
    public string functionName = "OnActivate";
    private bool checkedFlag;
    private bool started;
    public bool isChecked
    {
        get { return started ? checkedFlag : startsChecked || checkedFlag; }
        set
        {
            // radioButtonRoot and optionCanBeNone are ignored here. Checking one box leaves the
            // others under the same root checked, and any box can be unchecked. In NGUI, a radio
            // group unchecks its siblings and refuses to uncheck the last one.
            if (checkedFlag == value && started) return;
            checkedFlag = value; started = true;
            if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
                eventReceiver.SendMessage(functionName, value, SendMessageOptions.DontRequireReceiver);
        }
    }
    void Start() { if (!started) { checkedFlag = startsChecked; started = true; } }
    void OnClick() { isChecked = !isChecked; }
}

public partial class UISlider : MonoBehaviour
{
    public Transform foreground, thumb;
    public int numberOfSteps;
    public GameObject eventReceiver;
    public string functionName = "OnSliderChange";
    private float value = 1f;
    public float sliderValue
    {
        get { return value; }
        // The setter only stores the value, after clamping and snapping to steps, and scales the
        // foreground. Unlike NGUI, it never moves the thumb and never sends functionName to
        // eventReceiver. For example, 0.37 with 5 steps becomes round(1.48) / 4, which is 0.25.
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1) v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            this.value = v;
            if (foreground != null) foreground.localScale = new Vector3(v, foreground.localScale.y, foreground.localScale.z);
        }
    }
}

public partial class UIScrollBar : MonoBehaviour
{
    public delegate void OnScrollBarChange(UIScrollBar sb);
    public OnScrollBarChange onChange;
    private float scroll, size = 1f;
    public float scrollValue { get { return scroll; } set { float v = Mathf.Clamp01(value); if (v != scroll) { scroll = v; if (onChange != null) onChange(this); } } }
    public float barSize { get { return size; } set { size = Mathf.Clamp01(value); } }
}

/// <summary>Lays out its children in rows or columns of cells, in name order when sorted.</summary>
public partial class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f, cellHeight = 200f;
    public bool repositionNow, sorted, hideInactive = true;

    void Start() { Reposition(); }
    void Update() { if (repositionNow) { repositionNow = false; Reposition(); } }

    public void Reposition()
    {
        List<Transform> list = new List<Transform>();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform t = transform.GetChild(i);
            if (t != null && (!hideInactive || t.gameObject.activeSelf)) list.Add(t);
        }
        if (sorted) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        int x = 0, y = 0;
        foreach (Transform t in list)
        {
            float depth = t.localPosition.z;
            t.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, depth)
                : new Vector3(cellWidth * y, -cellHeight * x, depth);
            if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
        }
    }
}

/// <summary>A camera that drags over the bounds of rootForBounds.</summary>
public partial class UIDraggableCamera : IgnoreTimeScale
{
    public Transform rootForBounds;
    public Vector2 scale = Vector2.one;
    public float scrollWheelFactor, momentumAmount = 35f;
    public bool restrictWithinPanel = true;
    public bool pressed { get; private set; }

    public void Press(bool isPressed) { pressed = isPressed; }
    public void Drag(Vector2 delta)
    {
        Vector3 offset = Vector3.Scale(new Vector3(delta.x, delta.y, 0), -(Vector3)scale);
        transform.localPosition += offset;
    }
    public void Scroll(float delta) { Drag(new Vector2(0, delta * scrollWheelFactor)); }
    /// <summary>
    /// This stub never constrains the camera and always answers false. Drag has no momentum either.
    /// NGUI's UIDraggableCamera pulls the camera back inside the bounds of rootForBounds and
    /// reports whether it moved.
    /// </summary>
    public bool ConstrainToBounds(bool immediate) { return false; }
}

/// <summary>Forwards drags on a widget to its draggable camera.</summary>
public partial class UIDragCamera : MonoBehaviour
{
    public UIDraggableCamera draggableCamera;
    void OnPress(bool down) { if (draggableCamera != null) draggableCamera.Press(down); }
    void OnDrag(Vector2 delta) { if (draggableCamera != null) draggableCamera.Drag(delta); }
    void OnScroll(float delta) { if (draggableCamera != null) draggableCamera.Scroll(delta); }
}

/// <summary>Keeps its own time, unaffected by Time.timeScale.</summary>
public partial class IgnoreTimeScale : MonoBehaviour
{
    private float lastTime, delta;
    public float realTimeDelta { get { return delta; } }
    protected virtual void OnEnable() { lastTime = Time.realtimeSinceStartup; }
    protected float UpdateRealTimeDelta()
    {
        float now = Time.realtimeSinceStartup;
        delta = Mathf.Clamp(now - lastTime, 0f, 1f);
        lastTime = now;
        return delta;
    }
}

/// <summary>Moves its object to target, closer each frame, then switches itself off.</summary>
public partial class SpringPosition : IgnoreTimeScale
{
    public delegate void OnFinished();
    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public bool worldSpace, ignoreTimeScale;
    public OnFinished onFinished;

    void Update()
    {
        float d = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        Vector3 cur = worldSpace ? transform.position : transform.localPosition;
        Vector3 next = Vector3.Lerp(cur, target, 1f - (float)Math.Exp(-strength * d));
        if ((next - target).magnitude < 0.001f) { next = target; enabled = false; if (onFinished != null) onFinished(); }
        if (worldSpace) transform.position = next; else transform.localPosition = next;
    }

    public static SpringPosition Begin(GameObject go, Vector3 pos, float strength)
    {
        // The SpringPosition must already be on go, or the next line fails on null. NGUI's Begin
        // adds the component when it is missing.
        SpringPosition sp = go.GetComponent<SpringPosition>();
        sp.target = pos; sp.strength = strength;
        if (!sp.enabled) sp.enabled = true;
        return sp;
    }
}

/// <summary>Runs from 0 to 1 over its duration, as Once, Loop or PingPong, and reports the end.</summary>
public abstract partial class UITweener : IgnoreTimeScale
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }
    public delegate void OnFinished(UITweener tween);

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float duration = 1f, delay;
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public OnFinished onFinished;

    private float factor, amountPerDelta = 1f;
    private float startAt = -1;
    public float tweenFactor { get { return factor; } }

    void Start() { Update(); }
    void Update()
    {
        float d = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
        if (startAt < 0) startAt = Time.time + delay;
        if (Time.time < startAt) return;
        float step = duration > 0 ? d / duration : 1f;
        factor += amountPerDelta * step;
        if (style == Style.Loop) { if (factor > 1f) factor -= Mathf.Floor(factor); }
        else if (style == Style.PingPong)
        {
            if (factor > 1f) { factor = 1f - (factor - 1f); amountPerDelta = -amountPerDelta; }
            else if (factor < 0f) { factor = -factor; amountPerDelta = -amountPerDelta; }
        }
        bool done = style == Style.Once && (factor > 1f || factor < 0f);
        factor = Mathf.Clamp01(factor);
        OnUpdate(factor, done);
        if (done)
        {
            if (onFinished != null) onFinished(this);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            if (style == Style.Once && (factor == 1f && amountPerDelta > 0 || factor == 0f && amountPerDelta < 0)) enabled = false;
        }
    }
    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        amountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1 : -1);
        enabled = true;
    }
    public void Reset()
    {
        startAt = -1;
        factor = amountPerDelta < 0 ? 1f : 0f;
        OnUpdate(factor, false);
    }
    public void Toggle() { Play(amountPerDelta < 0); }

    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // T must already be on go, or the next line fails on null. NGUI's UITweener.Begin adds the
        // tween when it is missing.
        T comp = go.GetComponent<T>();
        comp.duration = duration;
        comp.factor = 0; comp.amountPerDelta = 1; comp.startAt = -1;
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }
}

public partial class TweenPosition : UITweener
{
    public Vector3 from, to;
    public Vector3 position { get { return transform.localPosition; } set { transform.localPosition = value; } }
    protected override void OnUpdate(float f, bool finished) { transform.localPosition = from * (1f - f) + to * f; }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = comp.transform.localPosition; comp.to = pos;
        return comp;
    }
}

public partial class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f, bool finished) { transform.localScale = from * (1f - f) + to * f; }
}

public partial class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f, bool finished)
    {
        UIWidget w = gameObject.GetComponent<UIWidget>();
        if (w != null) w.alpha = Mathf.Lerp(from, to, f);
    }
}

public static partial class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go == null) return;
        go.SetActive(state);
    }
    public static void SetActiveSelf(GameObject go, bool state) { if (go != null) go.SetActive(state); }
    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        for (int i = 0; i < go.transform.childCount; i++) SetLayer(go.transform.GetChild(i).gameObject, layer);
    }
    public static T FindInParents<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            T[] found = t.gameObject.GetComponents<T>();
            if (found.Length > 0) return found[0];
        }
        return null;
    }
    public static GameObject AddChild(GameObject parent)
    {
        GameObject go = new GameObject();
        if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; go.transform.localScale = Vector3.one; go.layer = parent.layer; }
        return go;
    }
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
        if (parent != null) { go.transform.parent = parent.transform; go.transform.localPosition = Vector3.zero; go.transform.localRotation = Quaternion.identity; go.transform.localScale = Vector3.one; go.layer = parent.layer; }
        return go;
    }
    public static void Destroy(UnityEngine.Object obj) { if (obj != null) UnityEngine.Object.Destroy(obj); }
}

/// <summary>A text field: the text typed into it, shown by its label; OnSubmit goes to eventReceiver.</summary>
public partial class UIInput : MonoBehaviour
{
    public UILabel label;
    public string defaultText = "";
    public int maxChars;
    public bool isPassword;
    public GameObject eventReceiver;
    public string functionName = "OnSubmit";
    private string typed = "";
    public string text
    {
        get { return typed; }
        set
        {
            typed = value ?? "";
            if (maxChars > 0 && typed.Length > maxChars) typed = typed.Substring(0, maxChars);
            if (label != null) label.text = typed.Length == 0 ? defaultText : isPassword ? new string('*', typed.Length) : typed;
        }
    }
    public void Submit()
    {
        if (eventReceiver != null) eventReceiver.SendMessage(functionName, typed, SendMessageOptions.DontRequireReceiver);
    }
}
