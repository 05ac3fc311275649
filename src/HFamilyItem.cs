/*
 * One row of the family list. HomePageUI sets data and calls InitUI, which fills the texts, picks
 * a background and starts loading the family photo into a per-row material.
 */
using UnityEngine;

public class HFamilyItem : MonoBehaviour
{
    public Transform t_selectedbg;
    public TextMesh txt_lv;
    public TextMesh txt_name;
    public TextMesh txt_leadername;
    public TextMesh txt_dognum;
    public TextMesh txt_money;
    public UITexture photo;

    public UISprite bg;

    [HideInInspector]
    public FamilyInfo data;

    public Material mat;

    // Use this for initialization
    void Awake()
    {
        // Cloned so that each row's photo texture does not change the shared material used by
        // other rows.
        photo.material = Material.Instantiate(mat) as Material;
    }
    void Start()
    {
        InitFont();
    }
    public void Select(bool isSelected)
    {
        NGUITools.SetActive(t_selectedbg.gameObject, isSelected);
    }

    void InitFont()
    {
        txt_lv.font = Global.i.nFont;
        txt_lv.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_name.font = Global.i.nFont;
        txt_name.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_money.font = Global.i.nFont;
        txt_money.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_dognum.font = Global.i.nFont;
        txt_dognum.GetComponent<Renderer>().material = Global.i.nFontMat;
        txt_leadername.font = Global.i.nFont;
        txt_leadername.GetComponent<Renderer>().material = Global.i.nFontMat;
        
    }

    /// <summary>
    /// The background cycles every three rows by index: 0 gives "paizi", 1 gives "paizi1", 2 gives
    /// "paizi2" and 3 gives "paizi" again. data must be set first, and the row starts deselected.
    /// </summary>
    public void InitUI(int i)
    {
        int j = i % 3;
        string spriteName = "paizi";
        if (j > 0)
        {
            spriteName += j;
        }
        bg.spriteName = spriteName;

        Select(false);
        txt_lv.text = data.f_level.ToString();
        txt_name.text = data.f_name;
        txt_dognum.text = data.f_num.ToString();
        txt_leadername.text = data.f_leaderName;
        txt_money.text = data.f_money.ToString();

        SetPhoto();
    }
    void SetPhoto()
    {
        SetPhoto(data);
    }
    public void SetPhoto(FamilyInfo data)
    {
        GameUtils.GetWWW(new ImgData() { HeadUrl = data.headURL, ImgVer = data.imgVer },
            new LoadCallback(GetResCallback), data);
    }

    public void GetResCallback(WWW www, object param)
    {
        // A failed or empty download leaves the previous photo, so a reused row can keep an
        // earlier family's picture.
        if (www == null || string.IsNullOrEmpty(www.error) == false || www.texture == null)
            return;

        photo.material.mainTexture = www.texture;
    }

}
