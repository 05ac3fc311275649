/*
 * Keeps one static instance that survives scene loads, plus a map from keys to GUITexture
 * elements; when the mouse is released on one of those textures, the dog fetched by that texture's
 * key gets ClickAlertBaby.
 */
using UnityEngine;
using System.Collections.Generic;

public class TepmUI : BaseUI {

    public Dictionary<string, GUITexture> guiTtDict;
    static TepmUI _i;
    public static TepmUI i {
        get
        {
            return _i;
        }
    }

    public void Awake()
    {
        // i stays null until Awake runs, and a later instance's Awake replaces it.
        _i = this;
        DontDestroyOnLoad(this);
        guiTtDict = new Dictionary<string, GUITexture>();
    }
    /// <summary>
    /// 添加guitexture
    /// </summary>
    /// <param name="key"></param>
    /// <param name="tt"></param>
    public void AddGUITt(string key, GUITexture tt)
    {
        // Assigning through the indexer replaces any entry with the same key instead of throwing.
        guiTtDict[key] = tt;
    }

    public override void MouseDown(GUIElement guiE, Vector3 posi)
    {
        base.MouseDown(guiE, posi);
    }

    public override void MouseUp(GUIElement guiE, Vector3 posi)
    {
        base.MouseUp(guiE, posi);
        foreach (var it in guiTtDict.Keys)
        {
            GUITexture tt = guiTtDict[it];
            if (guiE == tt)
            {
                DogMgr.i.GetDog(it).GetComponent<BaseDogScript>().ClickAlertBaby();
                // Stops after the first match, so each release notifies at most one dog.
                return;
            }
        }
    }
}
