using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: it does the engine's part and no more. It registers the scene table (each scene's
/// root with the game's scripts on it, as the scene files would hold them), opens the first scene,
/// runs frames and applies input commands: click PATH, type PATH TEXT, wait N, dump [PATH], quit.
/// </summary>
public static class GameStart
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
    private static void RegisterScenes()
    {
        Application.RegisterScene("Login", () => Root("Global", typeof(Global)));
        Application.RegisterScene("Ref", () => Root("Ref", typeof(ResRef)));
        Application.RegisterScene("Ui", BuildUi);
        Application.RegisterScene("House", BuildHouse);
        Application.RegisterScene("OptUI", () => Scene("OptUI", typeof(OptUI)));
        Application.RegisterScene("AdUi", () => Scene("AdUi", typeof(AdUi)));
        Application.RegisterScene("Activity", () => Scene("Activity", typeof(ActivityUI)));
        Application.RegisterScene("BeautyPark", () => Scene("BeautyPark", typeof(BeautyPark)));
        Application.RegisterScene("PhbUI", () => Scene("PhbUI", typeof(CPhbUI)));
        Application.RegisterScene("CatShopUI", () => Scene("CatShopUI", typeof(CatShopUI)));
        Application.RegisterScene("CommonActivityUI", () => Scene("CommonActivityUI", typeof(CommonActivityUI)));
        Application.RegisterScene("CreateFamily", () => Scene("CreateFamily", typeof(CreateFamilyUI)));
        Application.RegisterScene("Family", () => Scene("Family", typeof(FamilyUI)));
        Application.RegisterScene("FarmCreation", () => Scene("FarmCreation", typeof(FarmCreationUI)));
        Application.RegisterScene("Friend", () => Scene("Friend", typeof(Friend)));
        Application.RegisterScene("MarketUI", () => Scene("MarketUI", typeof(MarketUI)));
        Application.RegisterScene("NActEgg", () => Scene("NActEgg", typeof(NActEgg)));
        Application.RegisterScene("NActivity", () => Scene("NActivity", typeof(NActivity)));
        Application.RegisterScene("NPaintUI", () => Scene("NPaintUI", typeof(NPaintUI)));
        Application.RegisterScene("NewTipUI", () => Scene("NewTipUI", typeof(NewTipUI)));
        Application.RegisterScene("Package", () => Scene("Package", typeof(PackageUI)));
        Application.RegisterScene("PaintUi", () => Scene("PaintUi", typeof(PaintUi)));
        Application.RegisterScene("RobotUINew", () => Scene("RobotUINew", typeof(RobotUI)));
        Application.RegisterScene("TaskUI", () => Scene("TaskUI", typeof(TaskUI)));
    }

    // ---- the prefab table: prefabs that hold the game's scripts ----
    private static void RegisterPrefabs()
    {
        Resources.RegisterPrefab("other/NumberGO", go => go.AddComponent<NumberGO>());
        Resources.RegisterPrefab("other/shalou", go => go.AddComponent<Shalou>());
        Resources.RegisterPrefab("ItemRes/firework/FireWorkMgr", go => go.AddComponent<FireWorkMgr>());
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
        foreach (Type t in scripts)
        {
            GameObject go = new GameObject(t.Name);
            go.transform.SetParent(root.transform, false);
            SceneContent.Add(go, t);
        }
        return root;
    }

    // The toolbars' scene holds the two frames of the care robot's icon.
    private static void BuildUi()
    {
        GameObject root = Scene("Ui", typeof(FixUi), typeof(RMenuUi));
        GameObject go = new GameObject("UserUi");
        go.transform.SetParent(root.transform, false);
        go.SetActive(false);
        UserUi user = (UserUi)SceneContent.Add(go, typeof(UserUi));
        user.picRobot = Blanks("picRobot", 2);
        go.SetActive(true);
    }

    private static Texture2D[] Blanks(string name, int n)
    {
        Texture2D[] a = new Texture2D[n];
        for (int i = 0; i < n; i++) a[i] = Blank(name + i);
        return a;
    }

    // The house's scene holds two floors' door textures and a wall with two materials.
    private static void BuildHouse()
    {
        GameObject root = new GameObject("House");
        root.SetActive(false);
        House house = (House)SceneContent.Add(root, typeof(House));
        house.picDors = new[] { Blank("door1"), Blank("door2") };
        foreach (Transform wall in new[] { house.m_firstWall, house.m_secondWall, house.wall })
            wall.GetComponent<Renderer>().sharedMaterials = new[] { new Material(Shader.Find("Diffuse")), new Material(Shader.Find("Diffuse")) };
        BuildGarden(house.yard);
        root.SetActive(true);
    }

    // The yard's garden: twelve plots, each with its earth, plant, care icon and timer, and the
    // way into planting.
    private static void BuildGarden(Transform yard)
    {
        GameObject go = new GameObject("Garden");
        go.transform.SetParent(yard, false);
        go.SetActive(false);
        Garden garden = (Garden)SceneContent.Add(go, typeof(Garden));
        garden.landCells = new Transform[12];
        for (int n = 0; n < 12; n++)
        {
            GameObject cell = new GameObject("landCell" + (n + 1));
            cell.transform.SetParent(go.transform, false);
            cell.transform.localPosition = new Vector3(n % 4 * 100, 0, n / 4 * 100);
            cell.AddComponent<BoxCollider>();
            landCell lc = (landCell)SceneContent.Add(cell, typeof(landCell));
            SceneContent.Add(lc.earth.gameObject, typeof(Earth));
            SceneContent.Add(lc.flower.gameObject, typeof(Flower));
            SceneContent.Add(lc.think.gameObject, typeof(CarePlant));
            SceneContent.Add(lc.show.gameObject, typeof(ShowTime));
            garden.landCells[n] = cell.transform;
        }
        SceneContent.Add(garden.enterFarm.gameObject, typeof(EnterPlant));
        go.SetActive(true);
    }

    private static Texture2D Blank(string name)
    {
        Texture2D t = new Texture2D(2, 2);
        t.name = name;
        return t;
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
        GUIElement gui = go.GetComponents<GUIElement>().Length > 0 ? go.GetComponents<GUIElement>()[0] : null;
        if (gui != null)
        {
            Rect r = gui.GetScreenRect();
            Press(new Vector3(r.x + r.width / 2, r.y + r.height / 2, 0), null);
        }
        else if (IsWidget(go)) { UICamera.Click(go); EngineLoop.Frame(); }
        else
        {
            Camera cam = Camera.main;
            Vector3 p = cam != null ? cam.WorldToScreenPoint(go.transform.position) : Vector3.zero;
            Press(new Vector3(p.x, p.y, 0), go);
        }
    }

    private static void Press(Vector3 screen, GameObject target)
    {
        Input.Press(screen, target);
        EngineLoop.Frame();
        Input.Release();
        EngineLoop.Frame();
    }

    // an NGUI widget, or anything that answers NGUI's click messages
    private static bool IsWidget(GameObject go)
    {
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c.GetType().Assembly == typeof(UICamera).Assembly) return true;
            if (c is MonoBehaviour && (c.GetType().GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)) return true;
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
        sb.AppendLine();
        for (int i = 0; i < t.childCount; i++) Dump(t.GetChild(i), depth + 1, sb);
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
