using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A button of the skill viewer: idx is the hero key on a character button and the animation index
/// on an animation button, and the button's onClick is wired to the matching Click method.
/// </summary>
public class BtnClickListener : MonoBehaviour
{
	public int idx;
	public Text text;

	public void ClickChar()
	{
		SkillMgr.s_Instance.CharSelected(idx);
	}

	public void ClickAni()
	{
		SkillMgr.s_Instance.AniAttack(idx);
	}
}
