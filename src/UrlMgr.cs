using UnityEngine;

public class UrlMgr {
}
