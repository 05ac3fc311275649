/*
 * Turns a small JSON skin description into materials for a dog. Init picks the JSON, falling back
 * to a built-in default by type. Parse splits out the main, mask, alpha and eye ids. Render loads
 * each texture through the shared DogRef cache, building skinMat with a layered shader when alpha
 * ids exist and eyeMat only for certain typeStr values. DogRef.i and Global.i must be set before
 * Init runs.
 */
using UnityEngine;
using System.Collections;

//狗身上的色块数据
public class DogSkin: MonoBehaviour
{
    //默认皮肤
    private const string STD_SKIN_1 = "{\"s\":\"11300001\",\"e\":\"11100001\"}";

    private const string STD_SKIN_2 = "{\"s\":\"11300002\",\"e\":\"11100002\"}";

    private const string STD_SKIN_3 = "{\"s\":\"11300003\",\"e\":\"11100002\"}";

    private const string STD_SKIN_4 = "{\"s\":\"11300004\",\"e\":\"11100002\"}";

    private const string STD_SKIN_5 = "{\"s\":\"11300005\",\"e\":\"11100001\"}";

    private const string STD_SKIN_6 = "{\"s\":\"11300006\",\"e\":\"11100002\"}";

    private const string STD_SKIN_7 = "{\"s\":\"11300007\",\"e\":\"11100002\"}";

    private const string STD_SKIN_8 = "{\"s\":\"11300008\",\"e\":\"11100002\"}";

    private const string STD_SKIN_9 = "{\"s\":\"11300009\",\"e\":\"11100001\"}";

    private const string STD_SKIN_10 = "{\"s\":\"11300010\",\"e\":\"11100002\"}";

    private const string STD_SKIN_11 = "{\"s\":\"11300011\",\"e\":\"11100001\"}";

    private const string STD_SKIN_12 = "{\"s\":\"11300012\",\"e\":\"11100001\"}";

    private const string STD_SKIN_13 = "{\"s\":\"11300013\",\"e\":\"11100001\"}";

    private const string STD_SKIN_14 = "{\"s\":\"11300014\",\"e\":\"11100001\"}";

    private const string STD_SKIN_15 = "{\"s\":\"11300015\",\"e\":\"11100003\"}";

    private const string STD_SKIN_16 = "{\"s\":\"11300016\",\"e\":\"11100005\"}";

    private const string STD_SKIN_17 = "{\"s\":\"11300017\",\"e\":\"11100009\"}";
    //default 11300001
    public string mainId;

    public string maskId;

    public float alphaPer;

	public string[] alphaIds;

    public string eyeId;
	/// <summary>
	/// The part ids. 顺序： mainid, eyeid
	/// </summary>
	public string[] partIds;

    public int type;

    public Material skinMat;

    public Material eyeMat;

    public string typeStr;

    /// <summary>
    /// Index 0 and index 1 both hold STD_SKIN_1, so from 1 upward index n holds STD_SKIN_n, and the
    /// 18 entries run from 0 to 17.
    /// </summary>
    public static string[] STD_SKINS = new string[]{
        STD_SKIN_1,
        STD_SKIN_1,
        STD_SKIN_2,
        STD_SKIN_3,
        STD_SKIN_4,
        STD_SKIN_5,
        STD_SKIN_6,
        STD_SKIN_7,
        STD_SKIN_8,
        STD_SKIN_9,
        STD_SKIN_10,
        STD_SKIN_11,
        STD_SKIN_12,
        STD_SKIN_13,
        STD_SKIN_14,
        STD_SKIN_15,
        STD_SKIN_16,
        STD_SKIN_17,
    };

    /// <summary>
    /// Out-of-range types fall back to index 0, which holds the same JSON as index 1, the fallback
    /// Init uses.
    /// </summary>
    public string GetStdSkin(int type)
    {
        if (type >= STD_SKINS.Length)
        {
            type = 0;
        }

        return STD_SKINS[type];
    }
    /// <summary>
    /// An empty skin string uses the default JSON for the type, e.g. type 5 gives STD_SKIN_5, and
    /// type 40 is reset to 1. This overload leaves typeStr as it was, so the eye material is built
    /// only if typeStr already holds a matching value.
    /// </summary>
    public void Init(string skin, int _type)
    {
        this.type = _type;

        if (this.type >= STD_SKINS.Length)
        {
            this.type = 1;
        }

        if (string.IsNullOrEmpty(skin))
        {
            skin = STD_SKINS[this.type];
        }

        Hashtable ht = JSONObject.Parse(skin).RecdData;

        Parse(ht);
    }

    /// <summary>
    /// Same as the two-argument Init, but also records typeStr, which Render checks before building
    /// the eye material.
    /// </summary>
    public void Init(string skin, int _type, string _str)
    {
        this.type = _type;
        this.typeStr = _str;

        if (this.type >= STD_SKINS.Length)
        {
            this.type = 1;
        }

        if (string.IsNullOrEmpty(skin))
        {
            skin = STD_SKINS[this.type];
        }

        Hashtable ht = JSONObject.Parse(skin).RecdData;
        Parse(ht);
    }

    /// <summary>
    /// Assigns the fields and then calls Render; a null table leaves everything unchanged.
    /// </summary>
    private void Parse(Hashtable data)
    {
        if (data == null)
        {
            return;
        }

        // "s" holds the main id, optionally followed by an underscore and a mask id. For example,
        // "m_k" gives mainId m and maskId k, while a single id skips the mask, ratio and alpha
        // reads.
        string[] ids = CommonUtils.GetVal<string>(data, "s").Split('_');
        string[] ida = null;
        string[] idb = null;

        this.mainId = ids[0];

        // Without a mask part, maskId and alphaPer keep whatever an earlier Parse left in them.
        if (ids.Length > 1)
        {
            this.maskId = ids[1];

            this.alphaPer = CommonUtils.GetVal<float>(data, "r");

            string alphaA = CommonUtils.GetVal<string>(data, "a");
            string alphaB = CommonUtils.GetVal<string>(data, "b");

            if (!string.IsNullOrEmpty(alphaA))
            {
                ida = alphaA.Split('_');
            }

            if (!string.IsNullOrEmpty(alphaB))
            {
                idb = alphaB.Split('_');
            }
        }

        // Ids from "a" come before those from "b"; Render uses at most the first four.
        this.alphaIds = Tool.Concat(ida, idb);

        this.eyeId = CommonUtils.GetVal<string>(data, "e");


        // Taken before Render, so if Render swaps a missing id for a fallback, partIds still holds
        // the parsed id.
        partIds = new string[] { mainId, eyeId };

        Render();
    }

    private void Render()
    {
        // Shader variants take up to four alpha textures, so six ids would use only the first
        // four.
        int num = Mathf.Clamp(alphaIds.Length, 0, 4);

        //获取资源
        if (!DogRef.i.dkinTts.ContainsKey(mainId))
        {
            // A missing skin texture rewrites mainId to the default id. The missing id itself is
            // not cached, so a later Render tries to load it again.
            Texture2D tmp = Resources.Load("DogRes/Skin/" + mainId) as Texture2D;

            if (tmp != null)
            {
                DogRef.i.dkinTts[mainId] = tmp;
            }
            else
            {
                mainId = "11300001";
                if (!DogRef.i.dkinTts.ContainsKey(mainId))
                {
                    DogRef.i.dkinTts[mainId] = Resources.Load("DogRes/Skin/" + mainId) as Texture2D;
                }              
            }
        }


        Texture2D main = DogRef.i.dkinTts[mainId];

        // Each Render makes a fresh material from Global.i.shader instead of sharing one across
        // dogs.
        skinMat = new Material(Global.i.shader);

        if ( num == 0)
        {

            skinMat.mainTexture = main;

        }
        else
        {
            // The shader name carries the alpha count, e.g. two alpha ids select the name ending
            // in "Alpha 2".
            skinMat.shader = Shader.Find("Custom/Layer/Alpha Lerp Mask with Alpha " + num);
    
            skinMat.mainTexture = main;

            // The ratio read from "r" goes into the colour's alpha channel for the shader.
            skinMat.color = new Color(1, 1, 1, alphaPer);

            if (!DogRef.i.dkinTts.ContainsKey(maskId))
            {
                Texture2D tmp = Resources.Load("DogRes/Skin/" + maskId) as Texture2D;

                if (tmp != null)
                {
                    DogRef.i.dkinTts[maskId] = tmp;
                }
                else
                {
                    maskId = "11300001";

                    if (!DogRef.i.dkinTts.ContainsKey(maskId))
                    {
                        DogRef.i.dkinTts[maskId] = Resources.Load("DogRes/Skin/" + maskId) as Texture2D;
                    }
                }
            }
            skinMat.SetTexture("_MaskTex", DogRef.i.dkinTts[maskId]);

            // Alpha slots are numbered from zero, _AlphaTex0 up to _AlphaTex3, and alpha ids get
            // no fallback texture when loading fails.
            for (int i = 0; i < num; i++)
            {
                string id = alphaIds[i];

                if (!DogRef.i.dkinATts.ContainsKey(id))
                {
                    DogRef.i.dkinATts[id] = Resources.Load("DogRes/Alpha/" + id) as Texture2D;
                }

                if (DogRef.i.dkinATts.ContainsKey(id))
                {
                    skinMat.SetTexture("_AlphaTex" + i, DogRef.i.dkinATts[id]);
                }
            }
        }

        // The eye material is built only for these two typeStr values; otherwise eyeMat keeps its
        // previous value or stays null.
        if ( typeStr == "BorderCollie" || typeStr == "Dog")
        {
            //眼睛

            eyeMat = new Material(Global.i.shader);

            if (!DogRef.i.dEyeTts.ContainsKey(eyeId))
            {
                Texture2D tmp = Resources.Load("DogRes/Eye/" + eyeId) as Texture2D;

                if (tmp != null)
                {
                    DogRef.i.dEyeTts[eyeId] = tmp;
                }
                else
                {
                    // Same fallback as the skin: a missing eye texture switches eyeId to the
                    // default and caches that.
                    eyeId = "11100001";

                    if (!DogRef.i.dEyeTts.ContainsKey(eyeId))
                    {
                        DogRef.i.dEyeTts[eyeId] = Resources.Load("DogRes/Eye/" + eyeId) as Texture2D;
                    }
                }
            }

            eyeMat.mainTexture = DogRef.i.dEyeTts[eyeId];

        }


    }
}
