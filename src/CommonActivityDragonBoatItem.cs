/*
 * Positions one dragon-boat lane on a track from x -322 to 322. Init parks the boat and its
 * selection frame at the left end, SetBoatFinishTime moves both by elapsed minutes, and
 * SetPosition shows a place badge. Boat clicks go to CommonActivityUI.i after checks on
 * TimelimitActivityMgr's issue, award flag and the server hour; the award button sends a claim
 * through the manager.
 */
using UnityEngine;

/// <summary>
/// 通用活动龙舟图
/// </summary>
public class CommonActivityDragonBoatItem : MonoBehaviour
{
    public GameObject objSelect;
    public GameObject objBoat;
    public GameObject objBtnAward;

    public UISprite sprPosition;

    private static int boatLeftX = -322;
    private static int boatRightX = 322;

    public void Init()
    {
        Vector3 initPos = objBoat.transform.localPosition;
        initPos.x = boatLeftX;
        objBoat.transform.localPosition = initPos;

        initPos = objSelect.transform.localPosition;
        initPos.x = boatLeftX;
        objSelect.transform.localPosition = initPos;

        objSelect.SetActive(false);
        objBtnAward.SetActive(false);
        sprPosition.gameObject.SetActive(false);
    }


    public void SetSelectState(bool visible)
    {
        objSelect.SetActive(visible);
    }

    public void SetBtnAwardState(bool visible)
    {
        objBtnAward.SetActive(visible);
    }

    public void SetPosition(int position)
    {
        // Only places 1 to 4 get a badge; any other value, including 0, hides it.
        if (position < 1 || position > 4)
        {
            sprPosition.gameObject.SetActive(false);
        }
        else
        {
            sprPosition.gameObject.SetActive(true);

            string spriteName = string.Empty;
            if (position == 1)
            {
                spriteName = "1st";
            }
            else if (position == 2)
            {
                spriteName = "2nd";
            }
            else if (position == 3)
            {
                spriteName = "3rd";
            }
            else if (position == 4)
            {
                spriteName = "04";
            }

            sprPosition.spriteName = spriteName;
            // MakePixelPerfect resizes the sprite to the new image's native size.
            sprPosition.MakePixelPerfect();
        }
    }

    //按龙舟资源，只要是活动期间能选择龙舟，点击龙舟都会挪到对应位置。能参与选择，领了再选择会提醒领取奖励先
    public void OnClickBoat()
    {
        // A player who joined an earlier issue (nonzero and not the current one) and has not
        // claimed that award (myLongZhouAward 0) must claim before choosing again.
        if (TimelimitActivityMgr.i.myLongZhouIssue != 0 &&
            TimelimitActivityMgr.i.myLongZhouIssue != TimelimitActivityMgr.i.actLongZhouIssue)
        {
            if (TimelimitActivityMgr.i.myLongZhouAward == 0)
            {
                TipDlg.i.AlertMsg(LocalLang.GET_AWARD_TO_CHOOSE);
                return;
            }
        }

        // Choosing closes from 18:00 server time onward.
        if (BaseData.nowServerDateTime.Hour >= 18)
        {
            TipDlg.i.AlertMsg(LocalLang.CANNOT_TO_CHOOSE_BOAT);
            return;
        }

        if (CommonActivityUI.i != null)
        {
            CommonActivityUI.i.OnClickBoat(this);
        }
    }

    //设置到达终点的程度会有时间影响，该时间代表终点
    public void SetBoatFinishTime(int currentMinute, int finishMinute)
    {
        // With 30 of 60 minutes, progress is 0.5, so x = -322 + 0.5 * 644 = 0; past the finish the
        // clamp holds the boat at 322. Only the top is clamped, so a negative currentMinute puts
        // the boat left of -322. A zero finishMinute with positive minutes gives infinity, which
        // clamps to 1.
        float progress = currentMinute * 1.0f / finishMinute;
  
        progress = Mathf.Min(progress, 1f);

        Vector3 pos = objBoat.transform.localPosition;
        pos.x = boatLeftX + progress * (boatRightX - boatLeftX);
        objBoat.transform.localPosition = pos;

        pos = objSelect.transform.localPosition;
        pos.x = boatLeftX + progress * (boatRightX - boatLeftX);
        objSelect.transform.localPosition = pos;
    }

    public void OnClickBtnAward()
    {
        if (TimelimitActivityMgr.i.myLongZhouAward == 1)
        {
            TipDlg.i.AlertMsg(LocalLang.HAS_GET_BOAT_AWARD);
            return;
        }
        // The button hides before the claim is sent.
        SetBtnAwardState(false);
        TimelimitActivityMgr.i.SendDragonBoatAwardMsg();
    }
}
