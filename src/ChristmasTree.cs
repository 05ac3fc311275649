/*
 * Drives the shake and gain buttons over a tree item. ShowBtnShake starts a 5-second countdown in
 * Update that hides both buttons. A shake click spends 3 power and sends cmd "9" for the item in
 * mItem, a gain click sends cmd "10", and DropCandy spawns candy over time. SetItem must run
 * before either click, since both messages read mItem.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 圣诞贴图脚本
/// </summary>
public class ChristmasTree : MouseGo
{
    public GameObject panelCtrl;
    public GameObject panelTips;

    public GameObject btnShake;
    public GameObject btnGain;

    private BagItem mItem;
    /// <summary>
    /// Countdown in seconds; zero or below means stopped. It starts at 5, so the buttons also hide
    /// after about 5 s of Update even without ShowBtnShake.
    /// </summary>
    private float timer = 5f;
    private Vector3 btnShakePos = Vector3.zero;
  
    void Awake()
    {
        // Saved once so ShowBtnGain can put the shake button back after ShowBtnShake moves it to x
        // 0.
        btnShakePos = btnShake.transform.localPosition;        
    }

    void Update()
    {
        if (timer > 0f)
        {
            timer -= Time.deltaTime;
            if (timer <= 0f)
            {
                HideBtnShake();
                HideBtnGain();
                // Setting -1 stops the countdown, so the hide runs once per ShowBtnShake.
                timer = -1f;
            }
        }
    }

    public void SetItem(BagItem item)
    {
        mItem = item;
    }

    public void ResetTimer()
    {
        timer = -1f;
    }

    public void HideBtnShake()
    {
        btnShake.SetActive(false);
    }

    public void HideBtnGain()
    {
        btnGain.SetActive(false);
    }

    public void ShowBtnShake()
    {
        btnShake.SetActive(true);
        timer = 5f;
        btnShake.transform.localPosition = new Vector3(0, btnShakePos.y, 0);
    }

    public void ShowBtnGain()
    {
        btnGain.SetActive(true);
        btnShake.transform.localPosition = btnShakePos;
    }


    public void OnBtnClick(GameObject obj)
    {
        if (obj == btnShake)
        {
            Transform me = transform.parent;
            if (me != null)
            {
                ResetTimer();
                HideBtnGain();
                HideBtnShake();
                // Below 3 power the click only hides the buttons: the item does not shake and
                // nothing is sent.
                if (DataFactory.MyUserData.power < 3)
                {
                    return;
                }
                ItemManager.ShakeItem(me, 2);
                if(ChildrenActivityMgr.i.christCandyNum>0)
                {
                    // Power is cut locally before any reply. With christCandyNum at zero the shake
                    // still plays, but no power is spent and alert "10343" shows instead.
                    DataFactory.MyUserData.power -= 3;
                    UserUi.i.FreshPowerLine();
                    JSONObject json = new JSONObject();
                    json.Add("m", "b");
                    json.Add("cmd", "9");
                    json.Add("i", mItem.sId);
                    json.Add("idx", mItem.idx);
                    // The target user is the player in their own room, otherwise the visited user.
                    if (Global.i.IsMyRoom)
                    {
                        json.Add("t_user_id", DataFactory.MyUserId);
                    }
                    else
                    {
                        json.Add("t_user_id", DataFactory.VisitUserId);
                    }
                    
                    json.JustAdd("p", me.position);
                    json.JustAdd("tree", this);
                    GameUtils.SendMsg(json);
                    return;
                }
                if (ChildrenActivityMgr.i.christCandyNum <= 0)
                {
                  MsgConfirmUI.i.Alert("10343");
                    return;
                }
            }
            return;
        }
        if (obj == btnGain)
        {
            Transform me = transform.parent;
            ItemManager.ShakeItem(me, 2);

            ResetTimer();
            HideBtnGain();
            HideBtnShake();
            JSONObject json = new JSONObject();
            json.Add("m", "b");
            json.Add("cmd", "10");
            json.Add("i", mItem.sId);
            json.Add("idx", mItem.idx);
            json.JustAdd("p", me.position);            
            GameUtils.SendMsg(json);
           
            return;
        }
    }

    public override void MouseDown(Transform tf1, Vector3 posi)
    {
        OnBtnClick(tf1.gameObject);
    }
    public IEnumerator DropCandy(int num, Vector3 pos)
    {
        // Waits 1 s, then drops one candy every 0.3 s. pos.x drifts because each random offset
        // adds to the last: num 3 with offsets 10, -5 and 20 drops at x+10, x+5 and x+25 at 1.3,
        // 1.6 and 1.9 s.
        yield return new WaitForSeconds(1);
        for(int i=0;i<num;i++)
        {         
            yield return new WaitForSeconds(0.3f);
            pos.x += CommonUtils.GetRandomInt(-30,30);            
             ItemFactory.DropItem<Sweet>(pos, "20910002");//生成糖果
        }
      
    }
}
