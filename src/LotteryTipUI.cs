using UnityEngine;

public class LotteryTipUI {
}
