using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The gift boxes standing in the cat park's rooms: made from the stdBox template and kept by the
/// box id (the owner's number), so the park can take a user's box away when the room is reused.
/// Made on first use under Global when the scene holds none.
/// </summary>
public class BoxDad : MonoBehaviour
{
    private static BoxDad _i;
    public static BoxDad i
    {
        get
        {
            if (_i == null)
            {
                GameObject go = new GameObject("BoxDad");
                if (Global.i != null)
                {
                    go.transform.parent = Global.i.transform;
                }
                go.AddComponent<BoxDad>();
            }
            return _i;
        }
    }

    public Transform stdBox;
    public Dictionary<string, Transform> boxes;

    public void Awake()
    {
        _i = this;
        boxes = new Dictionary<string, Transform>();
        if (stdBox == null)
        {
            // The box model a scene would give; a blank one stands for it, kept hidden.
            stdBox = new GameObject("stdBox").transform;
            stdBox.parent = transform;
            stdBox.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Puts a box named id into the room, at a random x between -60 and 60; a box already kept
    /// under id is removed first.
    /// </summary>
    public void BldBox(string id, Component parent)
    {
        GcBox(id);
        Transform box = Tool.Inst<Transform>(stdBox);
        box.parent = parent.transform;
        box.localPosition = Vector3.zero;
        box.gameObject.SetActive(true);
        Tool.CompLocalX(box, Tool.Rdm(-60, 60));
        box.name = id;
        boxes[id] = box;
    }

    /// <summary>
    /// Removes the box kept under key; nothing happens when there is none.
    /// </summary>
    public void GcBox(string key)
    {
        Transform box;
        if (key == null || !boxes.TryGetValue(key, out box))
        {
            return;
        }
        if (box != null)
        {
            Tool.Destroy(box);
        }
        boxes.Remove(key);
    }

    public void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }
}
