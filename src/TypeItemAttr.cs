/*
 * Runs one category tab. Its icon gets its own material copy, and its background sprite switches
 * between the default and selected names as selection changes; InitUI resets it to the default.
 */
using UnityEngine;

public class TypeItemAttr : MonoBehaviour {


	private const string TYPE_DFT = "typebg";
	private const string TYPE_SLT = "typeslt";

	public UITexture type_tag;

	public UISprite sprite_selectedbg;

	[HideInInspector]
	public int type = 0;

    public Material mat;

	void Awake()
	{
        type_tag.material = (Material)Instantiate(mat);
    }
	
	public void InitUI()
	{
        sprite_selectedbg.spriteName = TYPE_DFT;
	}
	
	public void Selected(bool isSelected)
	{
		if(isSelected)
        {
            sprite_selectedbg.spriteName = TYPE_SLT;
		}
		else
		{
            sprite_selectedbg.spriteName = TYPE_DFT; 
		}
	}
}
