/*
 * Switches a tab between the tab sprite at depth 1 and tab2 at depth -1, then resizes it to fit
 * the sprite.
 */
using UnityEngine;

public class TabItemAttr : MonoBehaviour {
	public UISprite m_tabBg;
	public UISprite m_tabIcon;
	
	public void Enable(bool bAble){
		if(bAble){
			
			m_tabBg.spriteName = "tab";
			m_tabBg.depth = 1;
		}else{
			
			m_tabBg.spriteName = "tab2";
			m_tabBg.depth = -1;
		}
		m_tabBg.MakePixelPerfect();
	}
}
