using UnityEngine;

/// <summary>
/// Area 2 (home): what the home's prefab files hold beyond blank content: the hourglass over a
/// coin furniture (it takes touches), the breeding icon over an expecting pet, the firework
/// manager with its particle effects (each with its sound timing), the treasure chest model (its
/// opening animation, its box mesh), the toy rocket (a touch starts its flight, as its prefab's
/// button message wires it), the picture frame's two materials; the parts of the toolbars' scene that belong to the home
/// (HomeUiParts, which BuildUi calls): the picture viewer, the pets' alert icons, the memory
/// overlay; and the draggable info text of the event screen (HomeCommonActivityParts).
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Home()
    {
        Resources.RegisterPrefab("other/shalou", go =>
        {
            go.AddComponent<BoxCollider>();
            go.AddComponent<Shalou>();
        });
        Resources.RegisterPrefab("ItemRes/firework/simple1", go => FireWorkEffect(go, 0.5f, 1f, 2f));
        Resources.RegisterPrefab("ItemRes/firework/normal1", go => FireWorkEffect(go, 0.5f, 1.5f, 3f));
        Resources.RegisterPrefab("ItemRes/firework/FireWorkMgr", go =>
        {
            FireWorkMgr mgr = go.AddComponent<FireWorkMgr>();
            mgr.simpleParticles = new[] { Resources.Load<GameObject>("ItemRes/firework/simple1") };
            mgr.normalParticles = new[] { Resources.Load<GameObject>("ItemRes/firework/normal1") };
        });
        // the picture frame (item 40d00001): its frame and, on the second material, the photo
        Resources.RegisterPrefab("ItemRes/paint/40d00001", go => go.GetComponent<MeshRenderer>().materials =
            new[] { new Material(Shader.Find("Diffuse")) { name = "frame" }, new Material(Shader.Find("Diffuse")) { name = "photo" } });
        // the treasure chest (item 50300001): closed until touched, then its lid opens
        Resources.RegisterPrefab("ItemRes/prop/50300001", go =>
        {
            go.AddComponent<Rigidbody>();
            go.AddComponent<MeshCollider>();
            Animation anim = go.AddComponent<Animation>();
            AnimationClip open = new AnimationClip();
            open.name = "Take 001";
            open.length = 1f;
            anim.AddClip(open, "Take 001");
            go.transform.Find("xiang").GetComponent<MeshFilter>();
            go.AddComponent<Chest>();
        });
        // the breeding icon over an expecting pet: its picture, and it takes touches
        Resources.RegisterPrefab("other/babyIcon", go =>
        {
            go.AddComponent<MeshRenderer>().material.mainTexture = Blank("baby");
            go.AddComponent<BoxCollider>().size = new Vector3(12, 12, 1);
            go.AddComponent<BabyIcon>();
        });
        // the toy rocket (item 20600001): its button message starts the flight
        Resources.RegisterPrefab("ItemRes/toy/20600001", go =>
        {
            go.AddComponent<BoxCollider>();
            go.AddComponent<Rocket>();
            SendsTo(go, go, "run");
        });
    }

    // The toolbars' scene (BuildUi calls this) also holds the picture viewer of the room's picture
    // frames, the alert icons over the pets (TepmUI) and the memory overlay: three texts and the
    // handle it is dragged by.
    private static void HomeUiParts(Transform ui)
    {
        Obj(ui, "PicViewUi", typeof(PicViewUi), true, null);
        Obj(ui, "TepmUI", typeof(TepmUI), true, null);
        MemoryInfoUI mem = (MemoryInfoUI)Obj(ui, "MemoryInfo", typeof(MemoryInfoUI), false, null);
        // the overlay's own camera looks at it far above the scene
        mem.transform.localPosition = new Vector3(0, 10000, 0);
        mem.leftLable.transform.localPosition = new Vector3(0, 0, 0);
        mem.totalLable.transform.localPosition = new Vector3(0, -20, 0);
        mem.percentLable.transform.localPosition = new Vector3(0, -40, 0);
        GameObject handle = mem.transform.Find("handle").gameObject;
        handle.AddComponent<BoxCollider>().size = new Vector3(120, 60, 1);
        handle.AddComponent<MemoryUiCtrl>();
        mem.gameObject.SetActive(true);
    }

    // The event screen (BuildCommonActivity calls this): its info text is dragged to scroll it (it
    // drags the info page's draggable camera), and its scroll bar follows.
    private static void HomeCommonActivityParts(TextMesh text)
    {
        text.GetComponent<BoxCollider>();
        text.gameObject.AddComponent<UIDragCamera>().draggableCamera = Part<UIDraggableCamera>(text.transform.parent, "draggableCamera");
        text.gameObject.AddComponent<DraggableText>();
    }

    // A firework effect: its particles and the sound that follows them (delay, rise, pause).
    private static void FireWorkEffect(GameObject go, float delay, float upTime, float interval)
    {
        go.AddComponent<ParticleSystem>();
        FireWorkSound sound = go.AddComponent<FireWorkSound>();
        sound.delay = delay;
        sound.upTime = upTime;
        sound.interval = interval;
        sound.audioUp = Resources.Load<AudioClip>("Sound/firework_up");
        sound.audioExplore = Resources.Load<AudioClip>("Sound/firework_explore");
    }
}
