/*
 * Owns the family screen. OpenUI loads the Family level, the loaded object registers itself as the
 * instance, and FreshUI returns it to the main page with every sub-panel hidden. GC tears down the
 * family managers and cached resources and destroys the screen. LogouGC clears the managers,
 * FamilyMgr included, without touching the screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class FamilyUI : MonoBehaviour
{
    private static bool isInOpenState = false;
    private static FamilyUI _i = null;
    public static FamilyUI i
    {
        get { return _i; }
    }

    public static void OpenUI()
    {
        // The flag blocks a second load while one is in flight, and it is reset only in OnDestroy.
        if (isInOpenState)
        {
            return;
        }
        if (FamilyUI._i == null)
        {
            isInOpenState = true;
            // For the CN language, the level object is fetched through Store first, and the level
            // is loaded in its callback.
            if (LocalLang.myLang == MyLang.CN)
            {
                Store.i.GetLevelObject("level/Family", delegate(string path, object obj, object param) {
                    Native.i.LoadLv("Family");
                }, null);
            }
            else
            {
                Native.i.LoadLv("Family");
            }
        }
    }

    [HideInInspector]
    public bool isAct { get { return gameObject.active; } }

    void Awake()
    {
        Store.i.UnLoadLevelObject("Family");
        _i = this;
        transform.parent = Global.i.transform;
    }
    void Start()
    {
        FMainPageUI.OpenUI();
        BgClose.SetTarget(transform);
    }
    static ResCallback oh;
    /// <summary>
    /// 刷新界面
    /// </summary>
    public void FreshUI()
    {
        BgClose.SetTarget(transform);
        FMainPageUI.OpenUI();
        FJuanXianUI.i.SetAwake(false);
        FMemberLookUI.i.SetAwake(false);
        FMembermgrUI.i.SetAwake(false);
        FDeviceMgrUI.i.SetAwake(false);
        FStorageUI.i.SetAwake(false);
        FamilyMgrUI.i.SetAwake(false);
        FUpgradeUI.i.SetAwake(false);
        FPostMgrUI.i.SetAwake(false);
        FDelcareUI.i.SetAwake(false);
        FamilyAssignUI.i.SetAwake(false);
    }

    public void GC()
    {
        FamilyMembersMgr.GC();
        FamilyPostMgr.GC();
        FDeviceMgrMsg.GC();
        FMainPageMgr.GC();
        FUpgradeMgr.GC();
        Store.i.ClearRes();
        Destroy(gameObject);
    }
    /// <summary>
    /// 用户退出登录时清空数据创建一个新的实例
    /// </summary>
    public static void LogouGC()
    {
        FamilyMgr.GC();
        FamilyMembersMgr.GC();
        FamilyPostMgr.GC();
        FDeviceMgrMsg.GC();
        FMainPageMgr.GC();
        FUpgradeMgr.GC();
    }
    /// <summary>
    /// 退出页面时将_i置空
    /// </summary>
    public void OnDestroy()
    {
        // Clearing the flag and the instance lets the next OpenUI load the level again.
        isInOpenState = false;
        _i = null;
        Destroy(gameObject);
    }
}
