using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The info window a long press on a reward, hero or monster opens. Each screen makes one from
/// EpicTales.ItemInfo under itself and calls InitTooltip, which makes it the window that
/// ToolTipWindowMgr hands out. The *Info methods fill it; ToolTipButton places and shows it, and
/// closes it on release.
/// </summary>
public class SubInfoTooltip : MonoBehaviour
{
	public RectTransform mt_Window;
	public Image mi_Icon;
	public Image mi_Grade;
	public Text mt_Name;
	public Text mt_Desc;
	public Text mt_Count;

	public void InitTooltip()
	{
		ToolTipWindowMgr.getInstance.toolTip = this;
		Close();
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Puts the window beside the pressed button, on the side anchorType names, moved by offset.
	/// </summary>
	public void LayoutCalculate(ToolTipButton.ToolTipAnchor anchorType, RectTransform target, Vector2 offset)
	{
		switch (anchorType)
		{
		case ToolTipButton.ToolTipAnchor.TopLeft:
			mt_Window.pivot = new Vector2(1f, 0f);
			break;
		case ToolTipButton.ToolTipAnchor.TopRight:
			mt_Window.pivot = new Vector2(0f, 0f);
			break;
		case ToolTipButton.ToolTipAnchor.BottomLeft:
			mt_Window.pivot = new Vector2(1f, 1f);
			break;
		case ToolTipButton.ToolTipAnchor.BottomRight:
			mt_Window.pivot = new Vector2(0f, 1f);
			break;
		}

		mt_Window.position = target.position;
		mt_Window.anchoredPosition += offset;
	}

	public void CommonHeroInfo(HeroElement he)
	{
		SetInfo(EpicTales.s_Instance.getHeroIcon(he.heroIcon), EpicTales.s_Instance.getHeroGradeIcon(he.startGrade),
			Translation.GetStr(he.heroNameID), Translation.GetStr(he.heroMainDescID), string.Empty);
	}

	public void StageMonsterInfo(HeroElement he)
	{
		SetInfo(EpicTales.s_Instance.getHeroIcon(he.heroIcon), EpicTales.s_Instance.getMonsterGradeIcon(he.startGrade),
			Translation.GetStr(he.heroNameID), Translation.GetStr(he.heroMainDescID), string.Empty);
	}

	/// <summary>
	/// Below grade 5 an arena hero is shown through the entry 2000 above its id, as the slots do.
	/// </summary>
	public void ArenaHeroInfo(ArenaSystem.ArenaHero hero)
	{
		HeroElement he;
		if (hero.HeroGrade >= 5)
			he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[hero.HeroId];
		else
			he = EpicTales.s_Instance.m_protoDataMgr.heroElementDic[hero.HeroId + 2000];

		SetInfo(EpicTales.s_Instance.getHeroIcon(he.heroIcon), EpicTales.s_Instance.getHeroGradeIcon(hero.HeroGrade),
			Translation.GetStr(he.heroNameID), Translation.GetStr(he.heroMainDescID), string.Format("Lv.{0}", hero.HeroLevel));
	}

	public void RewardSoulStoneInfo(SoulStoneElement se, int cnt)
	{
		SetInfo(EpicTales.s_Instance.getSoulStoneIcon(se.SoulStoneIcon), EpicTales.s_Instance.getMonsterGradeIcon(se.Quality),
			Translation.GetStr(se.SoulStoneNameID), string.Empty, string.Empty);
	}

	public void RewardRandomSoulStoneInfo(ItemElement ie)
	{
		RewardItemInfo(ie);
	}

	public void RewardItemInfo(ItemElement ie)
	{
		SetInfo(EpicTales.s_Instance.getItemIcon(ie.ItemIcon), EpicTales.s_Instance.getItemFrame(ie.ItemGrade),
			Translation.GetStr(ie.ItemNameID), Translation.GetStr(ie.ItemDescID), string.Empty);
	}

	/// <summary>
	/// Currencies show only their amount.
	/// </summary>
	public void NormalItemInfo(eItemKind kind, int cnt)
	{
		SetInfo(null, null, string.Empty, string.Empty, string.Format("x{0}", cnt.ToString("n0")));
	}

	void SetInfo(Sprite icon, Sprite grade, string name, string desc, string count)
	{
		mi_Icon.gameObject.SetActive(icon != null);
		mi_Icon.sprite = icon;
		mi_Grade.gameObject.SetActive(grade != null);
		mi_Grade.sprite = grade;
		mt_Name.text = name;
		mt_Desc.text = desc;
		mt_Count.text = count;
	}
}
