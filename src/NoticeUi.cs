using UnityEngine;

public class NoticeUi {
}
