/*
 * Shows one cat portrait cell. Awake styles the name and level labels and clears them. InitItem
 * fills them from a GameData and sets the sex icon and the portrait texture on a private material
 * copy. Selected toggles the highlight.
 */
using UnityEngine;

public class PhotoItem : MonoBehaviour
{
				public TextMesh txt_Name;
				public TextMesh txt_Lv;
				public UISprite sex;
				public UITexture photo;
				public Material photoMat;
				public Transform selected;
                [HideInInspector]
                public GameData curCatData ;

				// Use this for initialization
				void Awake ()
				{
								InitFont ();
                           
	
				}

				public void InitFont()
				{

								txt_Name.font = Global.i.nFont;
								txt_Name.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Name.text = string.Empty;

								txt_Lv.font = Global.i.nFont;
								txt_Lv.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Lv.text = string.Empty;
				}
	
				// Update is called once per frame
				void Update ()
				{
				}

				public void InitItem (GameData gd)
				{
								// Instantiating gives a copy, so setting mainTexture changes only
								// this cell and not the shared photoMat asset.
								Material tempMat = Instantiate (photoMat) as Material;
								photo.material = tempMat;

								txt_Name.text = gd.Name;
								txt_Lv.text = gd.Level.ToString ();

								if (gd.IsBoy) {
												// Any GameData whose IsBoy is false gets the girl
												// icon.
												sex.spriteName = "boy";
								} else {
												sex.spriteName = "girl";
								}

								photo.material.mainTexture =ResRef.i.dogPics (gd.type);
								
								// Each freshly filled item starts unselected until Selected turns
								// the marker on.
								NGUITools.SetActive (selected.gameObject, false);
								
                             // curCatData keeps the last GameData passed in.
                             if(gd!=null)
                             {
                                 curCatData = gd;
                             }
                              

				
				}

				public void Selected (bool isSelect)
				{
								NGUITools.SetActive (selected.gameObject, isSelect);
				}
}
