using UnityEngine;

/// <summary>
/// The screens around the battle bag, one shown at a time: for now the gear upgrade screen
/// (BattleStregthUI, a StrengthUI). Made on first use under Global.
/// </summary>
public class BattleBeforeUI : MonoBehaviour
{
    public enum BattleUIType { BattleStregth }

    private static BattleBeforeUI _i;
    public static BattleBeforeUI i
    {
        get
        {
            if (_i == null)
            {
                GameObject go = new GameObject("BattleBeforeUI");
                if (Global.i != null)
                {
                    go.transform.parent = Global.i.transform;
                }
                go.AddComponent<BattleBeforeUI>();
            }
            return _i;
        }
    }

    public GameObject BattleStregthUI;

    public void Awake()
    {
        _i = this;
        if (BattleStregthUI == null)
        {
            BattleStregthUI = new GameObject("BattleStregthUI");
            BattleStregthUI.transform.parent = transform;
            BattleStregthUI.AddComponent<StrengthUI>();
        }
        NGUITools.SetActive(BattleStregthUI, false);
    }

    /// <summary>Shows the screen of type, the others hidden.</summary>
    public void OpenUI(BattleUIType type)
    {
        switch (type)
        {
            case BattleUIType.BattleStregth:
                NGUITools.SetActive(BattleStregthUI, true);
                BattleStregthUI.GetComponent<StrengthUI>().Show();
                break;
        }
    }

    public void OnDestroy()
    {
        if (_i == this)
        {
            _i = null;
        }
    }
}
