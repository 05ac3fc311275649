/*
 * Runs the egg-cracking screen. Each tap on the egg raises a count, shakes the egg and may change
 * its sprite, and the tap that brings the count to 31 uses the stored bag item. OpenUI keeps that
 * item in a static field before loading the scene, and Start shows how many the player has. The
 * tap count is static too, so it lasts past closing the screen until Fresh resets it. Update plays
 * the shake that OnClickEgg sets up.
 */
using UnityEngine;
public class NActEgg : MonoBehaviour
{
    public Transform tfEgg;
    public TextMesh txtEggHave;
    public TextMesh txtTitle;
    public TextMesh txtClickMe;
    private UISprite uiSpriteEgg;
    private static NActEgg _i;
    public static NActEgg i
    {
        get
        {
            return _i;
        }
    }
    private static int clickCnt = 0;
    private static BagItem bagItem;
    public static void OpenUI(BagItem item)
    {
        bagItem = item;

        Native.i.LoadLv("NActEgg");
        
	}

    public void Awake()
    {
        _i = this;
    }

	public void Start()
	{
        uiSpriteEgg = tfEgg.gameObject.GetComponent<UISprite>();
		txtTitle.text = LocalLang.EGG_TITLE;
        int num = 0;
        if (bagItem != null)
        {
            num = bagItem.num;
        }
        txtEggHave.text = string.Format(LocalLang.EGG_HAVE, num);
		txtClickMe.text = LocalLang.EGG_CLICK_ME;
        setEggSkin();
	}

    public void Fresh()
    {
        clickCnt = 0;
        setEggSkin();
    }

    private void resetTextEgg()
    {
        int num = 0;
        if (bagItem != null)
        {
            num = bagItem.num;
        }
        txtEggHave.text = string.Format(LocalLang.EGG_HAVE, num);
    }

    private void setEggSkin()
    {
        // The sprite stage follows the tap count: up to 10 shows 1, 11 to 20 shows 2, and anything
        // higher shows 3. The item is used only on the tap that makes the count exactly 31, and
        // later taps change nothing until Fresh runs.
        if (clickCnt <= 10)
        {
            uiSpriteEgg.spriteName = "1";
            
        }
        else if (clickCnt <= 20)
        {
            uiSpriteEgg.spriteName = "2";
        }
        else if (clickCnt <= 30)
        {
            uiSpriteEgg.spriteName = "3";
        }
        else if (clickCnt == 31)
        {
            uiSpriteEgg.spriteName = "3";            
            GameUtils.UseBagItem(bagItem, string.Empty, 0);
        }
        else
        {
            uiSpriteEgg.spriteName = "3";
        }

        resetTextEgg();
    }
    
    public void CloseUI()
    {
        Tool.Destroy(this.gameObject);
        _i = null;
    }

    public void OnClickClose(GameObject go)
    {
        CloseUI();
    }

    private int cnt;

    private float startTime;

    public void OnClickEgg(GameObject go)
    {
        // Only the first tap of a round needs an egg in the bag. If there is none, the alert is
        // skipped when the last accepted tap was less than one second ago.
        if (clickCnt == 0)
        {
            if (bagItem == null || bagItem.num <= 0)
            {
                if (Time.realtimeSinceStartup - startTime < 1)
                {
                    return;
                }
                TipDlg.i.AlertMsg(LocalLang.EGG_NO_ENOUGH);
                return;
            }
        }
        startTime = Time.realtimeSinceStartup;
        // Sets up ten swings for Update to play.
        cnt = 10;
        angle = 1;
        flag = 1;
        clickCnt++;

        setEggSkin();
    }


    private int flag = 1;

    private float angle = 1;
    public void Update()
    {
        if (cnt <= 0)
        {
            return;
        }
        
        
        Vector3 eulerAngle = tfEgg.eulerAngles;
        // Swing limit in degrees, computed with integer math, so it shrinks as swings run out: cnt
        // 10 gives 5, 9 gives 4, 3 gives 1 and 1 gives 0.
        float size1 = 5 * cnt / 10;
        bool changeFlag = false;
        float curAngle = eulerAngle.z;
        // Euler z lies between 0 and 360, so a tilt to the negative side reads as above 180.
        // Passing the limit on the current side clamps z just inside it, reverses the direction
        // and uses up one swing. The last swing sets the egg upright and stops it.
        if (flag == 1 && curAngle < 180 && curAngle >= size1)
        {
            curAngle = size1 - 0.01f;
            changeFlag = true;
        }
        else if (flag == -1 && curAngle > 180 && curAngle < 360 - size1)
        {
            curAngle = 360 - size1 + 0.01f;
            changeFlag = true;
        }
        Vector3 rotationPoint = Vector3.forward;
        eulerAngle.z = curAngle;
        if (changeFlag)
        {
            flag *= -1;
            angle *= -1;
            --cnt;
            
            if (cnt <= 0)
            {
                eulerAngle = Vector3.zero;
                angle = 0;
            }
        }
        tfEgg.eulerAngles = eulerAngle;
        tfEgg.RotateAround(rotationPoint, Time.deltaTime * angle);

    }

}
