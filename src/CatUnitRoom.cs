using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One house of the cat park street (and one seat of the beauty contest, which reuses it): its
/// number and ticket labels, its message box, the pet shown in it and its furniture. The furniture
/// is kept by house category (the keys of User.houseInfoDic): each category's part of the house,
/// a child "house/&lt;key&gt;", wears the picture of the piece in use; windows and fences are pieces
/// of their own, placed at the (h, v) the owner gave them.
/// </summary>
public class CatUnitRoom : MonoBehaviour {

	// house categories of the movable pieces
	private const int KEY_WINDOW = 0x70300000;
	private const int KEY_FENCE = 0x70700000;

	public Transform msgBox;
	public TextMesh numNum;
	public TextMesh tktNum;
	public Transform bDog;
	public DogSkin bSkin;

	/// <summary>Whether a house piece can be moved around (windows and fences); others fill their part.</summary>
	public static bool CanMove(string sId) {
		int key = BeautyParkUnitRoom.GetHouseItemKeyByID(sId);
		return key == KEY_WINDOW || key == KEY_FENCE;
	}

	/// <summary>Dresses the house with the owner's furniture in use.</summary>
	public void DecoratHouse(User u) {
		if (u == null || u.houseInfoDic == null) return;
		Transform house = transform.Find("house");
		foreach (KeyValuePair<int, List<BagItem>> pair in u.houseInfoDic) {
			Transform part = house.Find(pair.Key.ToString("x"));
			// pieces of the last owner go first
			for (int n = part.childCount - 1; n >= 0; n--) {
				Transform c = part.GetChild(n);
				c.parent = null;
				Destroy(c.gameObject);
			}
			foreach (BagItem item in pair.Value) {
				if (!item.isUse) continue;
				Texture tt = Store.i.GetRes<Texture>(GameUtils.GetResPathById(item.sId));
				if (pair.Key == KEY_WINDOW || pair.Key == KEY_FENCE) {
					GameObject go = new GameObject(item.sId);
					go.transform.parent = part;
					go.transform.localPosition = Vector3.zero;
					// a piece never placed (h -1) stays at its part's place
					if (item.h >= 0) {
						go.transform.localPosition = pair.Key == KEY_WINDOW
							? new Vector3(item.h, item.v, 0f) : new Vector3(item.h, 0f, item.v);
					}
					go.GetComponent<Renderer>().material.mainTexture = tt;
				} else {
					part.GetComponent<Renderer>().material.mainTexture = tt;
				}
			}
		}
	}
}
