/*
 * Holds one wheel slot: it stores an item id and shows that item's icon. The icon loads through a
 * callback and is applied only if a texture arrives.
 */
using UnityEngine;
public class NActivityItem : MonoBehaviour
{
    public UITexture itemIcon;
    private string mDataId;
    public int id;
    public void SetItem(int id, string sid)
    {
        this.id = id;
        mDataId = sid;
        StdItem item = ItemMgr.i[sid];
        // An unknown id is still stored, but the icon is left as it was, which is hidden after
        // ClearItem.
        if (item == null)
        {
            return;
        }

        Store.i.GetIconTt(item.iconId, (string path, object ret, object param1)=>{
            Texture2D t = ret as Texture2D;
            if(t!=null){ 
                itemIcon.mainTexture=t;
            }
        }, null);
        
        ((Transform)itemIcon.transform).gameObject.SetActive(true);
    }
    public void ClearItem()
    {
        mDataId = string.Empty;
        itemIcon.mainTexture = null;
        ((Transform)itemIcon.transform).gameObject.SetActive(false);
    }
    public string GetItemId()
    {
        return mDataId;
    }
    public int GetId()
    {
        return id;
    }
}
