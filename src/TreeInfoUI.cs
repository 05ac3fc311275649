/*
 * Shows the tree panel for whichever room is open. It derives the tree's level and stage from its
 * total water count, fills the text meshes and the progress bar, and chooses between the watering
 * counters and the shake counter. UpdateTreeInfo does the full refresh, while ShowPanel only
 * toggles the panel and which counters are visible, so the text it shows is whatever the last
 * UpdateTreeInfo wrote. Both read my tree or the friend tree from TreeMgr according to
 * Global.i.IsMyRoom.
 */
using UnityEngine;

public class TreeInfoUI : MonoBehaviour
{
    public TextMesh m_treeStage;
    public TextMesh m_treeLevel;
    public TextMesh m_myWaterTimes;
    public TextMesh m_friendWaterTimes;
    public TextMesh m_shakeTreeTimes;
    public TextMesh m_leafLabel;
    public TextMesh m_btnLabel;
    public TextMesh m_btnDuihuan;
    public Transform m_panel;
    public ProgressCtrl m_progressCtrl;

    /// <summary>
    /// Set in Start, so it stays null until this component's Start has run, and a later instance's
    /// Start replaces it.
    /// </summary>
    public static TreeInfoUI i;
    /// <summary>
    /// Global.i must already exist here, since every label takes its font and material from it.
    /// </summary>
    void Start()
    {
        i = this;
        //设置字体样式
        m_treeStage.font = Global.i.font;
        m_treeLevel.font = Global.i.font;
        m_myWaterTimes.font = Global.i.font;
        m_friendWaterTimes.font = Global.i.font;
        m_shakeTreeTimes.font = Global.i.font;
        m_leafLabel.font = Global.i.font;
        m_btnDuihuan.font = Global.i.font;
        m_btnLabel.font = Global.i.font;

        m_treeStage.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_treeLevel.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_myWaterTimes.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_friendWaterTimes.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_shakeTreeTimes.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_leafLabel.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_btnDuihuan.GetComponent<Renderer>().material = Global.i.fontOrgMat;
        m_btnLabel.GetComponent<Renderer>().material = Global.i.fontOrgMat;
    }

    public void UpdateTreeInfo()
    {
        TreeData data;
        if (Global.i.IsMyRoom)
        {
            data = TreeMgr.i.m_myTreeData;
        }
        else
        {
            data = TreeMgr.i.m_friendTreeData;
        }

        // With no data yet, the labels keep their previous text.
        if (data == null)
            return;

        //设置等级
        int total = 0;
        // Level is the index of the cumulative band that holds the total water count. For example,
        // with entries 3 and 5, a count of 4 fails band 0 (0 to 2) and lands in band 1 (3 to 7),
        // so the level is 1. If the count is past every band, the loop never matches and m_nLevel
        // keeps its prior value.
        for (int i = 0; i < Constants.TREE_EXP_VALUE.Length; i++)
        {
            if(data.m_nTotalWaterTime >= total && data.m_nTotalWaterTime < (total + Constants.TREE_EXP_VALUE[i]))
            {
                data.m_nLevel = i;
                break;
            }

            total += Constants.TREE_EXP_VALUE[i];
        }

        //设置进化阶段
        total = 0;
        // The same banding runs over levels, but the stage is the index plus one, so stages start
        // at 1 to match the switch cases below.
        for (int i = 0; i < Constants.TREE_STAGE_WITH_LEVEL.Length; i++)
        {
            if(data.m_nLevel >= total && data.m_nLevel < (total + Constants.TREE_STAGE_WITH_LEVEL[i]))
            {
                data.m_nStage = i + 1;
                break;
            }

            total += Constants.TREE_STAGE_WITH_LEVEL[i];
        }

        switch (data.m_nStage)
        {
            case 1:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_SMALL;
                break;
            case 2:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_MIDDLE;
                break;
            case 3:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_BIG;
                break;
            // Any stage outside 1 to 3 shows the small-stage label.
            default:
                m_treeStage.text = LocalLang.TreeConst.TREE_STAGE_SMALL;
                break;
        }
        m_treeLevel.text = data.m_nLevel.ToString();

        // The bar spans only the current level's band and shows progress within it. With entries 3
        // and 5 and a count of 4, the size is 5, curValue sums the earlier bands to 3, and the bar
        // shows 1.
        m_progressCtrl.SetSize(1, Constants.TREE_EXP_VALUE[data.m_nLevel]);
        int curValue = 0;
        for (int i = 0; i < data.m_nLevel; i++)
        {
            curValue += Constants.TREE_EXP_VALUE[i];
        }

        m_progressCtrl.SetCurValue(data.m_nTotalWaterTime - curValue);

        m_progressCtrl.activeUse(true);

        //设置浇水次数

        if (data.m_waterData.m_nTotalTimes < 6)
        {
            // Below a total of 6 waterings the two watering counters are shown; at 6 or more they
            // are hidden and the shake counter replaces them. The friend count is whatever part of
            // the total is not my own.
            m_myWaterTimes.text = string.Format(LocalLang.TreeConst.TREE_MY_WATER_TIME_LABEL, data.m_waterData.m_nMyWaterTime, 4);

            int friendTimes = data.m_waterData.m_nTotalTimes - data.m_waterData.m_nMyWaterTime;
            m_friendWaterTimes.text = string.Format(LocalLang.TreeConst.TREE_FRIEND_WATER_TIME_LABEL, friendTimes, 2);

            NGUITools.SetActive(m_myWaterTimes.gameObject, true);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, true);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, false);
        }
        else
        {
            m_shakeTreeTimes.text = string.Format(LocalLang.TreeConst.SHAKE_TREE_TIMES_LABEL, data.m_shakeTreeData.m_nMyShakeTimes, 6);

            NGUITools.SetActive(m_myWaterTimes.gameObject, false);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, false);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, true);
        }

        m_btnLabel.text = LocalLang.TreeConst.SHAKE_TREE_BY_BONE_BUTTON;
        m_btnDuihuan.text = LocalLang.TreeConst.DUIHUAN_BTN_TEXT;

        //颜色爱心
        if (Global.i.IsMyRoom)
        {
            // The leaf count comes from the room owner's user data, matching the tree data chosen
            // above.
            m_leafLabel.text = string.Format(LocalLang.TreeConst.COLOR_LEAF_COUNT, DataFactory.MyUserData.m_nLeaf);
        }
        else
        {
            m_leafLabel.text = string.Format(LocalLang.TreeConst.COLOR_LEAF_COUNT, DataFactory.OUserData.m_nLeaf);
        }
    }
    public void ShowPanel(bool bshow)
    {
        // The panel object is toggled first. Counter visibility is then set by the same under-6
        // rule as in UpdateTreeInfo, even when hiding.
        NGUITools.SetActive(this.gameObject, bshow);

        TreeData data;
        if (Global.i.IsMyRoom)
        {
            data = TreeMgr.i.m_myTreeData;
        }
        else
        {
            data = TreeMgr.i.m_friendTreeData;
        }

        // Nothing below applies until tree data exists.
        if (data == null)
            return;

        if (data.m_waterData.m_nTotalTimes < 6)
        {
            NGUITools.SetActive(m_myWaterTimes.gameObject, true);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, true);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(m_myWaterTimes.gameObject, false);
            NGUITools.SetActive(m_friendWaterTimes.gameObject, false);
            NGUITools.SetActive(m_shakeTreeTimes.gameObject, true);
        }

    }
    void OnClickShakeByBones()
    {
        int nShakeType = 0;
        // This reads my own tree, not the friend tree, whatever the room. Stages 1 to 3 map to
        // types 4 to 6, and any other stage sends 0.
        if (TreeMgr.i.m_myTreeData.m_nStage == 1)
        {
            nShakeType = 4;
        }
        else if (TreeMgr.i.m_myTreeData.m_nStage == 2)
        {
            nShakeType = 5;
        }
        else if (TreeMgr.i.m_myTreeData.m_nStage == 3)
        {
            nShakeType = 6;
        }

        TreeMgr.i.SendShakeTreeRQ(nShakeType, 8);
    }

    public void OnClickDuihuanBtn()
    {
        // Hides this panel before the shop page opens.
        ShowPanel(false);

        ShopUi.ActPage(3, 2);
    }
    void OnClickTitle()
    {
        if (m_panel.gameObject.active)
        {
            NGUITools.SetActive(m_panel.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(m_panel.gameObject, true);
        }

        // Refreshes the content both when the panel opens and when it closes.
        UpdateTreeInfo();
    }
}
