using UnityEngine;

public class GuideUI {
}
