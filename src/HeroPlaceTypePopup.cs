using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The small box HeroPlaceBaseInfo opens beside a hero's class, battle type or position icon,
/// naming what the icon stands for.
/// </summary>
public class HeroPlaceTypePopup : MonoBehaviour
{
	public Text mt_TypeMsg;

	public void ViewTypeMsg(eHeroClass heroClass)
	{
		mt_TypeMsg.text = EpicTales.s_Instance.getClass(heroClass);
	}

	public void ViewTypeMsg(eBattleType battleType)
	{
		mt_TypeMsg.text = EpicTales.s_Instance.getBattleType(battleType);
	}

	public void ViewTypeMsg(eBattlePosition battlePosition)
	{
		mt_TypeMsg.text = EpicTales.s_Instance.getBattlePosition(battlePosition);
	}
}
