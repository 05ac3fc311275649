using UnityEngine;

public class IconViewMng {
}
