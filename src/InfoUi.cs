using UnityEngine;

/// <summary>
/// The dog information panel of the house scene (NGUI): a click on one of the player's pets shows
/// its name and level, with a button that opens the pet's battle bag and one that closes the panel;
/// one on a pet of the user visited opens that pet's relation panel (InterUI).
/// Unact closes it wherever it is open. Made on first use under Global.
/// </summary>
public class InfoUi : MonoBehaviour
{
    public static InfoUi i;

    public UILabel txtName;
    public UILabel txtLvl;
    public GameObject btnBattleBag;
    public GameObject btnClose;

    private GameData data;

    public void Awake()
    {
        i = this;
        txtName = Tool.BldLabel("txtName", transform, string.Empty);
        txtLvl = Tool.BldLabel("txtLvl", transform, string.Empty);
        btnBattleBag = Tool.BldBtn("btnBattleBag", transform, LocalLang.Battle.Battle_Bag);
        UIEventListener.Get(btnBattleBag).onClick = OnClickBattleBag;
        btnClose = Tool.BldBtn("btnClose", transform, LocalLang.UITxtConst.BTNCLOSE);
        UIEventListener.Get(btnClose).onClick = OnClickClose;
    }

    /// <summary>
    /// Shows the panel for the pet clicked: only the player's own pets, in the house, and not while
    /// a ball round runs.
    /// </summary>
    public static void Act(Transform dog)
    {
        if (dog == null || Ball.playBall)
        {
            return;
        }
        if (Global.i.loc != Locale.Room && Global.i.loc != Locale.Yard)
        {
            return;
        }
        GameData gd = DataFactory.GetData<GameData>(dog.name);
        if (gd == null || gd.UserId != DataFactory.MyUserId)
        {
            // a pet of the user visited opens its relation panel
            InterUI.Act(gd);
            return;
        }
        if (i == null)
        {
            GameObject go = new GameObject("InfoUi");
            go.transform.parent = Global.i.transform;
            go.AddComponent<InfoUi>();
        }
        i.Show(gd);
    }

    public static void Unact()
    {
        if (i == null)
        {
            return;
        }
        i.gameObject.SetActive(false);
    }

    void Show(GameData gd)
    {
        data = gd;
        txtName.text = gd.Name;
        txtLvl.text = LocalLang.PhbConst.PHB_LEVEL + " " + gd.Level;
        gameObject.SetActive(true);
    }

    void OnClickBattleBag(GameObject go)
    {
        Unact();
        BattleBagUI.OpenUI(data);
    }

    void OnClickClose(GameObject go)
    {
        Unact();
    }

    public void OnDestroy()
    {
        if (i == this)
        {
            i = null;
        }
    }
}
