using UnityEngine;

/// <summary>
/// The tip panel of the prize wheel screen (NActivity.m_tipUI), laid out in the scene.
/// </summary>
public class LotteryTipUI : MonoBehaviour {
}
