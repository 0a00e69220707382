/*
 * Links a hero-place menu manager to a hero upgrade click handler.
 */
using UnityEngine;

public class HeroPlaceHeroUpgrade : MonoBehaviour {
	public HeroPlaceMenuManager m_HeroPlaceMenuManager;

	public void ClickHeroUpgrade(){
	}

}
