/*
 * A single-instance task-list screen. OpenUI loads the scene additively the first time and
 * re-activates the instance after that. Awake registers the instance and parents it under Global.
 * Start hides the detail panel, sets the title and builds one item per task from TaskManager.
 * Selecting an item hides the list, fills the detail view and raises a static flag. Update copies
 * that flag to the detail background every frame. Exit destroys the whole object.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TaskUI : MonoBehaviour
{
    /// <summary>
    /// Set in Awake and never cleared here.
    /// </summary>
    static TaskUI _i;

    public GameObject m_taskItemPrefab;
    public UIDraggableCamera m_camera;
    public Transform m_itemParent;

    public GameObject m_listView;

    public TaskInfo m_taskInfoUI;

    public TextMesh m_txtTitle;

    /// <summary>
    /// Read every frame by Update. SetSelectItem sets it to true, and Start resets it to false.
    /// </summary>
    public static bool m_bIsShowTaskDetail;

    #region 接口

    public static TaskUI i
    {
        get{ 
            return _i;
        }
    }

    public static void OpenUI()
    {
        // After GC destroys the object, Unity's overloaded == makes i compare equal to null, so
        // the scene is loaded again rather than re-shown.
        if (TaskUI.i == null)
        {
            Application.LoadLevelAdditive("TaskUI");
        }
        else
        {
            TaskUI.i.SetShow(true);
        }
    }

    #endregion

    #region 初始化
    void Awake()
    {
        _i = this;

        this.transform.parent = Global.i.transform;
    }

	void Start ()
    {
        m_taskInfoUI.HideTask();

        Tool.InitTextMesh(m_txtTitle, Global.i.btnFont, Global.i.btnMat, LocalLang.CommConst.STR_TASK);

        InitTaskData(TaskManager.GetTaskList());

        m_bIsShowTaskDetail = false;
	}

    public void InitTaskData(SortedList<string, TaskData> sortList)
    {
        // An empty or null list returns before the old items are destroyed, so the previous rows
        // stay on screen.
        if (sortList == null || sortList.Count == 0)
        {
            return;
        }

        List<TaskProp> taskPropList = new List<TaskProp>();
        foreach (KeyValuePair<string, TaskData> kvp in sortList)
        {
            // Only the key is used, and each prop is fetched again from TaskManager. Item order
            // follows the SortedList key order.
            TaskProp prop = TaskManager.GetTask(kvp.Key);
            taskPropList.Add(prop);
        }

        // Destroy is deferred until the end of the frame, so childCount does not shrink inside
        // this loop and every old child is visited once.
        for (int i = 0; i < m_itemParent.childCount; i++)
        {
            Destroy(m_itemParent.GetChild(i).gameObject);
        }

        for (int i = 0; i < taskPropList.Count; i++)
        {
            GameObject itemGameObject = Instantiate(m_taskItemPrefab) as GameObject;
            itemGameObject.transform.parent = m_itemParent;
            // The item gets its list index twice: as its object name and in m_nIndex.
            itemGameObject.name = i.ToString();
            itemGameObject.transform.localEulerAngles = Vector3.zero;
            itemGameObject.transform.localScale = Vector3.one;
            itemGameObject.transform.localPosition = new Vector3(0, 0, -1);

            // 设置拖动组件
            itemGameObject.GetComponent<UIDragCamera>().draggableCamera = m_camera;

            TaskItem taskItem = (TaskItem)itemGameObject.GetComponent("TaskItem");
            taskItem.SetTaskProp(taskPropList[i]);
            taskItem.m_nIndex = i;
        }
    }

    public void DeleteTask(string strTaskID)
    {
        if (String.IsNullOrEmpty(strTaskID))
        {
            return;
        }

        // Only the first item with a matching id is removed, and it stays a child until the end of
        // the frame.
        for (int i = 0; i < m_itemParent.childCount; i++)
        {
            TaskItem taskItem = m_itemParent.GetChild(i).GetComponent<TaskItem>();

            if (taskItem.GetTaskProp().Id == strTaskID)
            {
                GameObject.Destroy(taskItem.gameObject);

                break;
            }
        }
    }

	#endregion

    #region 逻辑处理

    void Update()
    {
        // Because this runs every frame, the background follows the static flag even when that
        // flag is changed outside this class.
        if (m_bIsShowTaskDetail)
        {
            TaskInfo.i.m_spriteBg1.transform.gameObject.active = true;
        }
        else
        {
            TaskInfo.i.m_spriteBg1.transform.gameObject.active = false;
        }
    }

    /// <summary>
    /// 资源释放
    /// </summary>
    public void GC()
    {
        Destroy(this.gameObject);
    }

    #endregion

    #region 按钮事件
    void OnClickExit()
    {
        GC();
    }
    
    #endregion

    #region 共享接口
    public void SetSelectItem(TaskProp prop)
    {
        // The list is hidden first, so the detail view replaces it rather than appearing over it.
        NGUITools.SetActive(m_listView, false);
        m_taskInfoUI.SetTaskPropData(prop);
        m_bIsShowTaskDetail = true;
    }

    void SetShow(bool bShow)
    {
        // Called only from OpenUI when the instance already exists, to re-show it.
        NGUITools.SetActive(this.gameObject, bShow);    
    }
    #endregion
}
