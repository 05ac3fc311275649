using UnityEngine;

public class LotteryPanelCtrl {
}
