/*
 * Applies Global.i's font and material and the localized battle text to the buy and check labels.
 * Start does not call InitFont, so a caller must.
 */
using UnityEngine;

public class BuyItem : MonoBehaviour
{
				public TextMesh txt_Buy;
				public TextMesh txt_Check;
				// Use this for initialization
				void Start ()
				{
								 
				}

				/// <summary>
				/// Each renderer gets the font's material so the text draws with that font's
				/// texture.
				/// </summary>
				public void InitFont()
				{
								txt_Check.font = Global.i.nFont;
								txt_Check.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Check.text = LocalLang.Battle.Battle_Check;

								txt_Buy.font = Global.i.nFont;
								txt_Buy.GetComponent<Renderer>().material = Global.i.nFontMat;
								txt_Buy.text = LocalLang.Battle.Battle_Buy;
				}
	
				// Update is called once per frame
				void Update ()
				{
	
				}

				public void OnClickBuy()
				{
				}

				public void OnClickCheck()
				{
								
				}
}
