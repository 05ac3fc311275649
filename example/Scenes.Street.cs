using UnityEngine;

/// <summary>
/// Scenes of the street and paint areas as their scene files hold them: the market screen with its
/// buttons wired to it.
/// </summary>
public static partial class GameStart
{
    private static void RegisterScenes_Street()
    {
        Application.RegisterScene("MarketUI", BuildMarketWired);
    }

    // The market: four tabs, buttons with a label and a sprite under them, each button sending
    // OnBtnClick to the screen as the scene's button messages do.
    private static void BuildMarketWired()
    {
        GameObject root = new GameObject("MarketUI");
        Obj(root.transform, "MarketUI", typeof(MarketUI), true, c =>
        {
            MarketUI m = (MarketUI)c;
            for (int n = 0; n < m.m_tabs.Length; n++) m.m_tabs[n] = m.transform.Find("tab" + n).gameObject;
            foreach (GameObject b in m.m_tabs) Button(b);
            foreach (GameObject b in new[] { m.m_btnAdd, m.m_btnAddObj, m.m_btnAddPet, m.m_gLockTip }) Button(b);
            foreach (GameObject b in new[] { m.m_btnClose, m.m_btnLeft, m.m_btnRight, m.m_btnAdd, m.m_btnAddObj, m.m_btnAddPet, m.m_gAddBg,
                m.m_tabs[0], m.m_tabs[1], m.m_tabs[2], m.m_tabs[3] })
                SendsTo(b, m.gameObject, "OnBtnClick");
        });
    }

    // A button whose click sends functionName (with the button) to target.
    private static void SendsTo(GameObject button, GameObject target, string functionName)
    {
        button.GetComponent<BoxCollider>();
        UIButtonMessage msg = button.GetComponent<UIButtonMessage>();
        msg.target = target;
        msg.functionName = functionName;
    }
}
