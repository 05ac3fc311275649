/*
 * Singleton, set in Awake, that builds boxes from stdBox under given parents and removes them
 * again, keeping one box per parent keyed by the parent's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class BeautyParkBoxDad : MonoBehaviour 
{
    public Transform stdBox;
    public Texture2D[] boxTts;

    public static BeautyParkBoxDad i;
    public Dictionary<string, Transform> boxes;

    public void Awake()
    {
        i = this;
        _Start();
    }

    void _Start()
    {
        boxes = new Dictionary<string, Transform>();
    }

    public void BldBox(string id,Component parent)
    {
        Transform box = Tool.Inst<Transform>(stdBox);
        box.transform.parent = parent.transform;
        // Each box gets a random local x from Tool.Rdm(-60, 60) and is named by id; a second box
        // under the same parent replaces the dictionary entry.
        int boxX = Tool.Rdm(-60,60);
        Tool.CompLocalX(box, boxX);
        box.name = id;
        boxes[parent.name] = box;
    }
    public void GcBox(string key)
    {
        // The key must already be present, since the dictionary indexer throws for a missing key.
        Transform box = boxes[key];
        Tool.Destroy(box);
        boxes.Remove(key);
    }
}
