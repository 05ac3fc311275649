using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: it does the engine's part and no more. It registers the scene table (each scene's
/// root with the game's scripts on it, as the scene files would hold them), opens the first scene,
/// runs frames and applies input commands: click PATH, drag PATH TOPATH, type PATH TEXT, wait N,
/// pause SECONDS, pos PATH, dump [PATH], quit.
/// </summary>
public static partial class GameStart
{
    /// <summary>Points the game at a server and a data folder, registers the scenes, opens the first.</summary>
    public static void Boot(string server, string dataDir)
    {
        Directory.CreateDirectory(dataDir);
        Application.persistentDataPath = dataDir;
        PlayerPrefs.path = Path.Combine(dataDir, "playerprefs.txt");
        PlayerPrefs.Reload();
        PhoneDevice.idFile = Path.Combine(dataDir, "device-id");
        UrlMgr.SetServer(server);
        RegisterScenes();
        RegisterPrefabs();
        Application.LoadLevel("Login");
        EngineLoop.Frames(2);
    }

    // ---- the scene table ----
    // Each scene is registered once: here, or in its area's file (RegisterScenes_<Area> in
    // Scenes.<Area>.cs). A scene that holds parts of several areas (the house, the toolbars) is
    // built here, calling each area's part.
    private static void RegisterScenes()
    {
        Application.RegisterScene("Login", () => Root("Global", typeof(Global)));
        Application.RegisterScene("Ref", () => Root("Ref", typeof(ResRef)));
        Application.RegisterScene("Ui", BuildUi);
        Application.RegisterScene("House", BuildHouse);
        Application.RegisterScene("NewTipUI", BuildNewTip);
        Application.RegisterScene("RobotUI", () => Scene("RobotUI", typeof(CareRobotMgr)));
        Application.RegisterScene("SettleUI", () => Scene("SettleUI", typeof(SettleUi)));
        Application.RegisterScene("PhbUI", () => Scene("PhbUI", typeof(CPhbUI)));
        foreach (Type t in new[] { typeof(OptUI), typeof(AdUi), typeof(PaintUi), typeof(StorageUI), typeof(RwdUI), typeof(BabyUI),
            typeof(SelfInfo), typeof(ScreenShot), typeof(GiftUI), typeof(NewsUI), typeof(LeaveMsgUI), typeof(Sport) })
        {
            Type script = t;
            Application.RegisterScene(script.Name, () => Scene(script.Name, script));
        }
        RegisterScenes_Activity();
        RegisterScenes_Family();
        RegisterScenes_Farm();
        RegisterScenes_Games();
        RegisterScenes_Home();
        RegisterScenes_Shop();
        RegisterScenes_Social();
        RegisterScenes_Street();
    }

    private static GameObject Root(string name, Type script)
    {
        GameObject go = new GameObject(name);
        SceneContent.Add(go, script);
        return go;
    }

    /// <summary>A scene: a root named after it, one child a script.</summary>
    private static GameObject Scene(string name, params Type[] scripts)
    {
        GameObject root = new GameObject(name);
        foreach (Type t in scripts) Obj(root.transform, t.Name, t, true, null);
        return root;
    }

    /// <summary>
    /// A child holding a script: the fields the scene file wires are set first (wire), the rest is
    /// blank content, then it is shown (and wakes) or stays hidden. Wiring that builds on the blank
    /// content takes the child hidden (wire null), wires it, then shows it.
    /// </summary>
    private static Component Obj(Transform parent, string name, Type script, bool active, Action<Component> wire)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent, false);
        go.SetActive(false);
        Component c = go.AddComponent(script);
        if (wire != null) wire(c);
        SceneContent.Fill(c);
        go.SetActive(active);
        return c;
    }

    /// <summary>Obj for a script type known here: the wiring gets it as T.</summary>
    private static T Obj<T>(Transform parent, string name, bool active, Action<T> wire) where T : Component
    {
        return (T)Obj(parent, name, typeof(T), active, wire == null ? null : (Action<Component>)(c => wire((T)c)));
    }

    /// <summary>A component on the child at path (the child made when missing).</summary>
    private static T Part<T>(Transform parent, string path) where T : Component
    {
        return parent.Find(path).GetComponent<T>();
    }

    private static Texture2D Blank(string name)
    {
        Texture2D t = new Texture2D(2, 2);
        t.name = name;
        return t;
    }

    private static Texture2D[] Blanks(string name, int n)
    {
        Texture2D[] a = new Texture2D[n];
        for (int i = 0; i < n; i++) a[i] = Blank(name + i);
        return a;
    }

    /// <summary>A button as NGUI scenes wire it: a collider, and a message sending function (with the button) to target.</summary>
    private static void SendsTo(GameObject button, GameObject target, string function)
    {
        button.GetComponent<BoxCollider>();
        UIButtonMessage msg = button.GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = function;
    }

    /// <summary>The child at name (made when missing) as a button sending function to target.</summary>
    private static Transform Button(Transform parent, string name, GameObject target, string function)
    {
        Transform t = parent.Find(name);
        SendsTo(t.gameObject, target, function);
        return t;
    }

    /// <summary>Button, and the text of the label under it.</summary>
    private static Transform Button(Transform parent, string name, GameObject target, string function, string label, out TextMesh text)
    {
        Transform t = Button(parent, name, target, function);
        text = Part<TextMesh>(t, label);
        return t;
    }

    // A button's face as the scene holds it: a label and a sprite under it, and its collider.
    private static void ButtonFace(GameObject go)
    {
        Transform bg = go.transform.Find("Background");
        bg.GetComponent<UISprite>();
        bg.Find("Label").GetComponent<UILabel>();
        go.GetComponent<BoxCollider>();
    }

    // The toolbars' scene: the toolbars with the two frames of the care robot's icon; beside them
    // the award notice (activity), the picture viewer, the pets' alert icons and the memory overlay
    // (home); the right menu's pictures (street).
    private static void BuildUi()
    {
        GameObject root = new GameObject("Ui");
        Obj(root.transform, "FixUi", typeof(FixUi), true, null);
        RMenuUi menu = (RMenuUi)Obj(root.transform, "RMenuUi", typeof(RMenuUi), true, null);
        Obj(root.transform, "UserUi", typeof(UserUi), true, c => ((UserUi)c).picRobot = Blanks("picRobot", 2));
        ActivityUiParts(root.transform);
        HomeUiParts(root.transform);
        StreetUiParts(menu);
    }

    // The house's scene holds two floors' door textures, a wall with two materials, the doors and
    // the gifts waiting at them, the note box (these take touches), and the garden; then the yard's
    // farm parts, the paint tier and cameras (street), the rooms' sizes and solid floors (games).
    private static void BuildHouse()
    {
        GameObject root = new GameObject("House");
        root.SetActive(false);
        House house = (House)SceneContent.Add(root, typeof(House));
        house.picDors = new[] { Blank("door1"), Blank("door2") };
        foreach (Transform wall in new[] { house.m_firstWall, house.m_secondWall, house.wall })
            wall.GetComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        foreach (Transform door in new[] { house.m_firstDoor, house.m_secondDoor })
        {
            door.GetComponent<BoxCollider>();
            SceneContent.Add(door.gameObject, typeof(RoomDoor));
        }
        house.m_firstDoorGift.GetComponent<BoxCollider>();
        house.m_secondDoorGift.GetComponent<BoxCollider>();
        house.msgBox.GetComponent<BoxCollider>();
        BuildGarden(house.yard);
        root.SetActive(true);
        FarmHouseParts(house);
        StreetHouseParts(house);
        GamesHouseParts(house);
    }

    // The yard's garden: twelve plots, each with its earth, plant, care icon and timer, and the
    // way into planting.
    private static void BuildGarden(Transform yard)
    {
        Garden garden = (Garden)Obj(yard, "Garden", typeof(Garden), false, null);
        garden.landCells = new Transform[12];
        for (int n = 0; n < 12; n++)
        {
            landCell lc = (landCell)Obj(garden.transform, "landCell" + (n + 1), typeof(landCell), false, null);
            lc.transform.localPosition = new Vector3(n % 4 * 100, 0, n / 4 * 100);
            lc.gameObject.AddComponent<BoxCollider>();
            SceneContent.Add(lc.earth.gameObject, typeof(Earth));
            SceneContent.Add(lc.flower.gameObject, typeof(Flower));
            SceneContent.Add(lc.think.gameObject, typeof(CarePlant));
            SceneContent.Add(lc.show.gameObject, typeof(ShowTime));
            lc.gameObject.SetActive(true);
            garden.landCells[n] = lc.transform;
        }
        SceneContent.Add(garden.enterFarm.gameObject, typeof(EnterPlant));
        garden.gameObject.SetActive(true);
    }

    // The tip's OK button sends OnClickOK to the tip, as its prefab wires it.
    private static void BuildNewTip()
    {
        GameObject root = new GameObject("NewTipUI");
        NewTipUI tip = (NewTipUI)Obj(root.transform, "NewTipUI", typeof(NewTipUI), false, null);
        SendsTo(tip.textBtnOK.gameObject, tip.gameObject, "OnClickOK");
        tip.gameObject.SetActive(true);
    }

    // ---- the prefab table: prefabs that hold the game's scripts ----
    private static void RegisterPrefabs()
    {
        Resources.RegisterPrefab("other/NumberGO", go => go.AddComponent<NumberGO>());
        // a pet model: its body and its eyes, each drawn by a skinned mesh; the games' colliders
        foreach (string model in new[] { "DogRes/BorderCollie", "DogRes/Dog" })
            Resources.RegisterPrefab(model, go =>
            {
                go.transform.Find("body").GetComponent<SkinnedMeshRenderer>();
                go.transform.Find("eye").GetComponent<SkinnedMeshRenderer>();
                GamesPetParts(go);
            });
    }

    // ---- input commands ----
    /// <summary>Applies one command line; false once it is quit.</summary>
    public static bool Run(string line, TextWriter output)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return true;
        string[] parts = line.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
        switch (parts[0])
        {
            case "quit":
                return false;
            case "wait":
                EngineLoop.Frames(parts.Length > 1 ? int.Parse(parts[1]) : 1);
                break;
            case "click":
                Click(parts.Length > 1 ? parts[1] : "", output);
                break;
            case "drag":
                Drag(parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "", output);
                break;
            case "pos":
                GameObject at = Find(parts.Length > 1 ? parts[1] : "");
                output.WriteLine("pos " + (parts.Length > 1 ? parts[1] : "") + " " + (at != null ? at.transform.position.ToString() : "?"));
                break;
            case "pause":
                // real time passes, for the game's code that reads the clock
                System.Threading.Thread.Sleep((int)(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture) * 1000));
                break;
            case "type":
                Type(parts.Length > 1 ? parts[1] : "", parts.Length > 2 ? parts[2] : "", output);
                break;
            case "dump":
                output.Write(Dump(parts.Length > 1 ? parts[1] : null));
                break;
            default:
                output.WriteLine("? unknown command: " + line);
                break;
        }
        return true;
    }

    /// <summary>The object at a path of names from a root ("Global/LoginUi/BtnLogin").</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in EngineLoop.Roots())
        {
            if (root.name != names[0]) continue;
            Transform t = root.transform;
            for (int i = 1; i < names.Length && t != null; i++) t = Child(t, names[i]);
            if (t != null) return t.gameObject;
        }
        return null;
    }

    private static Transform Child(Transform t, string name)
    {
        for (int i = 0; i < t.childCount; i++) if (t.GetChild(i).name == name) return t.GetChild(i);
        return null;
    }

    // A press and release as the engine and NGUI deliver them: NGUI widgets get NGUI's messages;
    // GUI textures and texts, and scene objects, are pressed on the screen where they show so that
    // the game's own input code finds them.
    private static void Click(string path, TextWriter output)
    {
        GameObject go = Find(path);
        if (go == null || !go.activeInHierarchy) { output.WriteLine("? no active object at " + path); return; }
        if (!IsGui(go) && IsWidget(go)) { UICamera.Click(go); EngineLoop.Frame(); return; }
        Input.Press(ScreenPoint(go), IsGui(go) ? null : go);
        EngineLoop.Frame();
        Input.Release();
        EngineLoop.Frame();
    }

    // A press on one object, the finger moved to where another shows, and the release there.
    private static void Drag(string path, string toPath, TextWriter output)
    {
        GameObject go = Find(path), to = Find(toPath);
        if (go == null || !go.activeInHierarchy || to == null) { output.WriteLine("? no active object at " + (go == null || !go.activeInHierarchy ? path : toPath)); return; }
        Vector3 from = ScreenPoint(go), end = ScreenPoint(to);
        if (!IsGui(go) && IsWidget(go)) { UICamera.Drag(go, end - from); EngineLoop.Frame(); return; }
        Input.Press(from, IsGui(go) ? null : go);
        EngineLoop.Frame();
        Input.Move(end);
        EngineLoop.Frame();
        Input.Release();
        EngineLoop.Frame();
    }

    private static bool IsGui(GameObject go) { return go.GetComponents<GUIElement>().Length > 0; }

    // where an object shows on the screen: a GUI element's middle, a scene object's point as the
    // main camera sees it
    private static Vector3 ScreenPoint(GameObject go)
    {
        GUIElement[] gui = go.GetComponents<GUIElement>();
        if (gui.Length > 0)
        {
            Rect r = gui[0].GetScreenRect();
            return new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0);
        }
        Camera cam = Camera.main;
        Vector3 p = cam != null ? cam.WorldToScreenPoint(go.transform.position) : Vector3.zero;
        return new Vector3(p.x, p.y, 0);
    }

    // an NGUI widget, or anything that answers NGUI's click or drag messages
    private static bool IsWidget(GameObject go)
    {
        const System.Reflection.BindingFlags any = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c.GetType().Assembly == typeof(UICamera).Assembly) return true;
            if (c is MonoBehaviour && (c.GetType().GetMethod("OnClick", any) != null || c.GetType().GetMethod("OnDrag", any) != null)) return true;
        }
        return false;
    }

    private static void Type(string path, string text, TextWriter output)
    {
        GameObject go = Find(path);
        if (go != null)
        {
            UIInput[] inputs = go.GetComponents<UIInput>();
            if (inputs.Length > 0) { inputs[0].text = text; return; }
            foreach (Component c in go.GetComponents<Component>())
            {
                System.Reflection.PropertyInfo p = c.GetType().GetProperty("text");
                if (p != null && p.CanWrite && p.PropertyType == typeof(string) && !(c is UILabel)) { p.SetValue(c, text); return; }
            }
        }
        // a field the phone shows natively, by name
        PhoneDevice.Type(path, text);
    }

    /// <summary>The object tree under a path (all roots without one), with each label's text.</summary>
    public static string Dump(string path)
    {
        StringBuilder sb = new StringBuilder();
        if (path == null) foreach (GameObject r in EngineLoop.Roots()) Dump(r.transform, 0, sb);
        else
        {
            GameObject go = Find(path);
            if (go == null) sb.AppendLine("? no object at " + path);
            else Dump(go.transform, 0, sb);
        }
        return sb.ToString();
    }

    private static void Dump(Transform t, int depth, StringBuilder sb)
    {
        sb.Append(new string(' ', depth * 2)).Append(t.name);
        if (!t.gameObject.activeSelf) sb.Append(" (off)");
        string text = TextOf(t.gameObject);
        if (text != null) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
        string tex = TextureOf(t.gameObject);
        if (tex != null) sb.Append(" [").Append(tex).Append(']');
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1, sb);
    }

    // the picture an object shows: its GUI texture's, its renderer's main texture, or its material's name
    private static string TextureOf(GameObject go)
    {
        GUITexture[] gui = go.GetComponents<GUITexture>();
        if (gui.Length > 0) return gui[0].texture != null ? gui[0].texture.name : null;
        Renderer[] r = go.GetComponents<Renderer>();
        if (r.Length == 0 || r[0].sharedMaterials.Length == 0 || r[0].sharedMaterials[0] == null) return null;
        Material m = r[0].sharedMaterials[0];
        if (m.mainTexture != null) return m.mainTexture.name;
        // a material that shows no texture (a digit's, say) is named after what it shows
        string name = m.name.EndsWith("(Clone)") ? m.name.Substring(0, m.name.Length - "(Clone)".Length) : m.name;
        return name.Length == 0 ? null : name;
    }

    private static string TextOf(GameObject go)
    {
        UIInput[] inputs = go.GetComponents<UIInput>();
        if (inputs.Length > 0) return inputs[0].text;
        UILabel[] labels = go.GetComponents<UILabel>();
        if (labels.Length > 0) return labels[0].text;
        GUIText[] texts = go.GetComponents<GUIText>();
        if (texts.Length > 0) return texts[0].text;
        TextMesh[] meshes = go.GetComponents<TextMesh>();
        if (meshes.Length > 0) return meshes[0].text;
        return null;
    }
}
