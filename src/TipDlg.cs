using UnityEngine;

public class TipDlg {
}
