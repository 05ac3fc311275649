using UnityEngine;

public class DownLoadData {
}
