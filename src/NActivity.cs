/*
 * Runs the lottery wheel: itemArray slots hold prize items, and a cursor spins, then slows down to
 * stop on the slot that was drawn. A start click checks that allRMB is at least 60 and asks for
 * confirmation. It then charges bound money before regular money, starts the cursor at full speed
 * and sends the lottery request through NActivityMgr. SetFinalIndex picks the target slot for an
 * item id, and DoFall works out a steady slowdown that ends there. Update turns the cursor each
 * frame, snaps it to the exact angle when the speed reaches zero and calls DoRotEnd to announce
 * the prize.
 */
using UnityEngine;
using System.Collections.Generic;
public class NActivity : MonoBehaviour{
	private static NActivity _i;
	public GameObject m_btn_close;
	public GameObject m_btn_start;
    public GameObject textTf;
	public TextMesh text_btn_start;
	public TextMesh text_top_tips;
	public TextMesh text_bottom_tips1;
	public TextMesh text_bottom_tips2;
    public TextMesh text_bottom_tips3;
	public Transform cursorTf;
	public NActivityItem[] itemArray;

    public GameObject m_btn_coin;
    public TextMesh text_btn_coin;

    public LotteryTipUI m_tipUI;

    public Texture m_coinTexture;
    public Texture m_boneTexture;

    public GameObject norTextTf;                //普通转盘
    public TextMesh nor_text_top_tips;          //普通转盘
    public TextMesh nor_text_bottom_tips1;      //普通转盘
    public TextMesh nor_text_bottom_tips2;      //普通转盘

    public GameObject christmasTextTf;          //圣诞转盘             
    public TextMesh christ_text_top_tips;       //圣诞转盘
    public TextMesh christ_text_bottom_tips1;   //圣诞转盘
    public TextMesh christ_text_bottom_tips2;   //圣诞转盘
    public TextMesh christ_text_bottom_tips3;   //圣诞转盘

    /// <summary>
    /// Stop angle for each slot index 0 to 8, spaced 40 degrees apart going down from 350.
    /// </summary>
    private float[] itemBorderAngle = { 350, 310, 270, 230, 190, 150, 110, 70, 30 };
    /// <summary>
    /// Starting speed in degrees per second; Update multiplies it by Time.deltaTime.
    /// </summary>
    private int maxRotSpeed = 2300;
    private float slowFallFactor = 10f;
    private int slowDwonAngle = 65;
    private float offset = 0.5f;

    public TextMesh boneNum;
    public TextMesh bindBoneNum;

    public static NActivity i
    {
        get
        {
            return _i;
        }
    }

	public static void OpenUI(){
		Native.i.LoadLv("NActivity");
	}
	
	public void CloseUI()
    {
        _i = null;
        Tool.Destroy(this.gameObject);
	}
	void Awake()
    {
		_i=this;
		if(Global.i!=null)
        {	
			transform.parent=Global.i.transform;
		}
	}
	void Start()
    {
        NActivityMgr.i.InitActivity();
        UpdateMoney();
		m_btn_start.GetComponent<BoxCollider>().enabled=true;
		m_btn_coin.GetComponent<BoxCollider>().enabled=true;
	}
    private bool isStartRotate = false;
    private float fallFactor = 0;
    private float rotSpeed = 0;
    private bool isFall = false;
    private float diffAngleZ;

    /// <summary>
    /// While slowing, the speed drops by fallFactor per second, and each frame's step uses the mean
    /// of the speeds before and after, matching the distance DoFall planned. Until SetFinalIndex
    /// runs, isFall is false and the cursor spins at constant speed.
    /// </summary>
    void Update()
    {
        if (isStartRotate)
        {
            float lastSpeed = rotSpeed;
            float curSpeed = rotSpeed;
            
            if (isFall)
            {
                float f = fallFactor;
                lastSpeed = rotSpeed;
                rotSpeed -= Time.deltaTime * f;
                curSpeed = (lastSpeed + rotSpeed) / 2;
            }
            if (curSpeed <= 0)
            {
                isStartRotate = false;
                Vector3 angle = cursorTf.localEulerAngles;
                
                // Snaps to the exact target angle, which hides any overshoot from the last frame.
                angle.z = finalAngle;
                cursorTf.localEulerAngles = angle;
                DoRotEnd();
            }
            else
            {
                // Rotating about Vector3.back lowers the z angle, which is why DoFall measures the
                // remaining distance downward.
                cursorTf.Rotate(Vector3.back, Time.deltaTime * curSpeed);
            }
        }
    }

    public void UpdateMoney()
    {
        boneNum.text = DataFactory.MyUserData.rmbMoney.ToString();
        bindBoneNum.text = DataFactory.MyUserData.bindRMB.ToString();
    }

    //圣诞活动初始化界面
    private void InitChristmasUI()
    {
        textTf.SetActive(false);
        norTextTf.SetActive(false);
        christmasTextTf.SetActive(true);
        m_btn_coin.SetActive(false);
        text_btn_start.text = "X60";

        christ_text_top_tips.text = LocalLang.CHRIST_ACTIVITY_TIPS;
        christ_text_bottom_tips1.text = LocalLang.CHRIST_ACTIVITY_BOTTOM_TIPS1;
        christ_text_bottom_tips2.text = LocalLang.CHRIST_ACTIVITY_BOTTOM_TIPS2;

        System.DateTime startTime = CommonUtils.DateParse(BaseData.actStartTime);
        System.DateTime endTime = CommonUtils.DateParse(BaseData.actEndTime); 
        // Dates are shown as unpadded year.month.day pairs joined by a dash.
        string time_christ_tip = startTime.Year + "." + startTime.Month + "." + startTime.Day + "-" + endTime.Year + "." + endTime.Month + "." + endTime.Day;
        christ_text_bottom_tips3.text = string.Format(LocalLang.NEW_ACTIVITY_BOTTOM_TIPS3, time_christ_tip);
    }

    private void InitNormalUI()     //普通转盘
    {
        textTf.SetActive(false);
        norTextTf.SetActive(true);
        christmasTextTf.SetActive(false);
        m_btn_coin.SetActive(false);
        text_btn_start.text = "X60";
        text_btn_coin.text = "X500";

        // When actLottery is set, the limited period is shown as yyyy-MM-dd~yyyy-MM-dd; otherwise
        // fixed texts for the normal wheel are shown.
        if (BaseData.actLottery)
        {
            nor_text_top_tips.text = LocalLang.NEW_ACTIVITY_TIPS;
            nor_text_bottom_tips1.text = LocalLang.NEW_ACTIVITY_BOTTOM_TIPS4;

            System.DateTime startTime = CommonUtils.DateParse(BaseData.actLimitStartTime);
            System.DateTime endTime = CommonUtils.DateParse(BaseData.actLimitEndTime);
            string time = startTime.ToString("yyyy-MM-dd") + "~" + endTime.ToString("yyyy-MM-dd");

            nor_text_bottom_tips2.text = string.Format(LocalLang.NEW_ACTIVITY_BOTTOM_TIPS3, time);
        }
        else
        {
            nor_text_top_tips.text = LocalLang.NORMAL_ACTIVITY_TIPS;
            nor_text_bottom_tips1.text = LocalLang.NORMAL_ACTIVITY_BOTTOM_TIPS1;
            nor_text_bottom_tips2.text = LocalLang.NEW_ACTIVITY_BOTTOM_TIPS2;
        }
    }

    public void OnBtnClick(GameObject obj)
    {
        if(obj==m_btn_close)
        {
            CloseUI();
        }else if(obj==m_btn_start)
        {
            DoBoneStart();
        }
        
    }

    /// <summary>
    /// The combined balance is checked before the dialog, so a player who cannot pay never sees it.
    /// DoRealStart is the confirm callback.
    /// </summary>
    private void DoBoneStart()
    {
        if (DataFactory.MyUserData.allRMB < 60)
        {
            TipDlg.i.AlertMsg(LocalLang.TreeConst.BONE_NOT_ENOUGH);
            return;
        }
        SoundManager.Instance.PlaySound("click_btn", false);
        TipDlg.i.AlertMsgTypeNullParam(1, "10342", DoRealStart, null, new string[]{"60"});
    }
    private void DoRealStart(object param)
    {
        RoundCursor(0f);
        m_btn_start.GetComponent<BoxCollider>().enabled = false;

        // Bound money pays first. With bindRMB at 25, it drops to 0 and the other 35 is taken from
        // rmbMoney. The change is made locally, before the request goes to NActivityMgr.
        if (DataFactory.MyUserData.bindRMB >= 60)
        {
            DataFactory.MyUserData.bindRMB -= 60;
            UpdateMoney();
        }
        else
        {
            int useRmb = 60 - DataFactory.MyUserData.bindRMB;
            DataFactory.MyUserData.bindRMB = 0;
            DataFactory.MyUserData.rmbMoney -= useRmb;
            UpdateMoney();
        }

        NActivityMgr.i.SendLotteryGetMsg();
    }
    private void RoundCursor(float angle)
    {
        if (cursorTf == null)
        {
            return;
        }
        DoRoundReady(angle);


        isStartRotate = true;
    }

    private void DoRoundReady(float angle)
    {
        rotSpeed = maxRotSpeed;
        canCheck = false;
        isFall = false;
    }

    /// <summary>
    /// Plans a steady slowdown from maxRotSpeed to zero over the distance to the target. z is
    /// raised by whole turns until it is at or above the target, the gap is measured downward, and
    /// 25 more turns are added. Constant slowdown gives fallFactor = v²/(2d) and a stop time of
    /// 2d/v. Example: z 100 and target 310 give 460 - 310 = 150, plus 9000 makes 9150. So
    /// fallFactor is 5290000 / 18300, about 289, and the cursor stops after about 8 seconds.
    /// </summary>
    private void DoFall(float angle)
    {
        canCheck = true;
        diffAngleZ=GetAngleUnder360(angle);
        float z = cursorTf.localEulerAngles.z;
        for (; z < diffAngleZ; z += 360)
        {
        }

        float angle1 = z - diffAngleZ;

        angle1 += 360 * 25;

        fallFactor = maxRotSpeed * maxRotSpeed / (2 * angle1);

        t_realT = 2 * angle1 / maxRotSpeed;

        isFall = true;
    }

    /// <summary>
    /// Turns the start button back on and announces the prize by name when ItemMgr knows the id. It
    /// plays one sound for a single specific item id and another for all others.
    /// </summary>
    private void DoRotEnd()
    {
        m_btn_start.GetComponent<BoxCollider>().enabled = true;
        StdItem item = ItemMgr.i[NActivityMgr.i.GetFinalItemId()];
        if (item != null)
        {
            NoticeUi.iNote(string.Format(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_GET, 1, item.name));
        }
        if (NActivityMgr.i.GetFinalItemId() == "6030a001")
	{
	    SoundManager.Instance.PlaySound("turntable_big_award",false);
	}
	else
	{
	    SoundManager.Instance.PlaySound("turntable_award",false);
	}
        TaskManager.TaskExecute(39, 1);//抽奖
    }


    /// <summary>
    /// Brings an angle into the range 0 to 360: -30 becomes 330 and 370 becomes 10.
    /// </summary>
    private float GetAngleUnder360(float angle)
    {
        if (angle == 0)
        {
            return 0f;
        }
        for (; angle < 0; angle += 360)
        {
        }
        float angle1 = angle % 360;
        return angle1;
    }

    /// <summary>
    /// Indexes outside 0 to 8 fall back to angle 0.
    /// </summary>
    private float GetTargetAngleZ(int idx)
    {
        float a = 0;
        if (idx >= 0 && idx <= 8)
        {
            a = itemBorderAngle[idx];
        }
        return a;

    }
    private bool canCheck = false;
    private float t_realT;
    private float finalAngle;

    /// <summary>
    /// Each item goes into a different slot, drawn at random from the slots not yet used, and slot
    /// index id gets id + 1 as its number. Slots that are not drawn keep whatever they held. An
    /// empty array leaves everything unchanged, including the text.
    /// </summary>
    public void InitActivity(string[] items)
    {
        if (items.Length <= 0)
        {
            return;
        }
        List<int> s1 = new List<int>();
        for (int i = 0; i < itemArray.Length; i++)
        {
            s1.Add(i);
        }
        for (int i = 0; i < items.Length; i++)
        {
            int key = Random.Range(0, s1.Count);
            int id = s1[key];
            s1.RemoveAt(key);
            itemArray[id].ClearItem();
            itemArray[id].SetItem(id + 1, items[i]);
        }
        Debug.Log("actStartTime" + CommonUtils.DateParse(BaseData.actStartTime));
        Debug.Log("actEndTime" + CommonUtils.DateParse(BaseData.actEndTime));
        InitNormalUI();
    }

    public void InitNormalActivity()    //普通活动初始化
    {
        InitNormalUI();
    }

    /// <summary>
    /// Collects the slots that hold itemId. For most ids the search stops at the first match, but
    /// for one id every matching slot is collected, so the wheel can stop on any of them. One match
    /// is then chosen with CommonUtils.GetRandomInt, and the slowdown starts.
    /// </summary>
    public void SetFinalIndex(string itemId)
    {
        List<int> tmpList = new List<int>();
        for (int i = 0; i < itemArray.Length; i++)
        {
            if (itemArray[i].GetItemId().Equals(itemId))
            {
                tmpList.Add(i);
                if (itemId != "20a10003")
                {
                    break;
                }
            }
        }
        int rand = CommonUtils.GetRandomInt(0, tmpList.Count);
        int lastIdx = tmpList[rand];
        finalAngle = GetTargetAngleZ(lastIdx);
        DoFall(finalAngle);
    }

    private void showTip(int idx)
    {
    }
}
