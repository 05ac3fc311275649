/*
 * Loads the family scene once and registers its root as the full-screen close target.
 * isInOpenState blocks repeated loads until the instance is destroyed, and OnDestroy clears it
 * along with the singleton so OpenUI can load again.
 */
using UnityEngine;


public class FamilyHomePageUI : MonoBehaviour
{
    #region 静态方法
    static bool isInOpenState = false; //是否打开中
    static FamilyHomePageUI _i = null;
    public static FamilyHomePageUI i
    {
        get
        {
            return _i;
        }
    }

    [HideInInspector]
    public bool isAct
    {
        get
        {
            return this.gameObject.active;
        }

    }


    static ResCallback of;
    /// <summary>
    /// Does nothing while a load is pending or an instance exists; the CN branch fetches the level
    /// object through Store before loading.
    /// </summary>
    public static void OpenUI()
    {
        if (isInOpenState == true)
        {
            return;
        }
        if (_i == null)
        {
            isInOpenState = true;

            if (LocalLang.myLang == MyLang.CN)
            {
                Store.i.GetLevelObject("level/CreateFamily", new ResCallback((string path, object obj, object param) => { Native.i.LoadLv("CreateFamily"); }), null);
            }
            else
            {
                Native.i.LoadLv("CreateFamily");
            }
        }
    }

    #endregion

    void Awake()
    {
        // Releases the level object fetched by OpenUI, then parents this object under Global.i.
        Store.i.UnLoadLevelObject("CreateFamily");

        _i = this;

        transform.parent = Global.i.transform;

    }



    // Use this for initialization
    void Start()
    {
        BgClose.SetTarget(this.transform);
    }

    /// <summary>
    /// Re-registers as close target, reopens the home page and hides the create panel.
    /// </summary>
    public void FreshUI()
    {
        BgClose.SetTarget(this.transform);
        HomePageUI.OpenUI();
        CreateFamilyUI.i.SetAwake(false);
    }

    public void GC()
    {
        GameObject.Destroy(this.gameObject);

        _i = null;
    }

    //销毁本身释放资源
    void OnDestroy()
    {
        isInOpenState = false;
        _i = null;
    }
}
