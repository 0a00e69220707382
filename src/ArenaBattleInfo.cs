/*
 * Fills the arena battle header for both sides. InitArenaGage takes the player's name, rank and
 * battle power from EpicTales, uses the current stage name as the enemy name, and takes the
 * enemy's rank and power from the given Arena.
 */
using UnityEngine;
using UnityEngine.UI;
using ArenaSystem;


public class ArenaBattleInfo : MonoBehaviour
{
	public Text		mt_OurLordName;
	public Text		mt_EnemyLordName;

	public Text		mt_OurLordRank;
	public Text		mt_EnemyLordRank;

	public Text		mt_OurLordPower;
	public Text		mt_EnemyLordPower;

	void Start()
	{
	}

	void Update()
	{
	}

	public	void	InitArenaGage( Arena ArenaInfo )
	{
		mt_OurLordName.text = EpicTales.s_Instance.m_playerName;
		mt_EnemyLordName.text = EpicTales.s_Instance.stageInfo.stageName;

		// A rank of 0 is shown as a localized string instead of the digit.
		if(EpicTales.s_Instance.m_MyArenaRank == 0)
		{
			mt_OurLordRank.text = Translation.GetStr(4185);
		}
		else
		{
			mt_OurLordRank.text = EpicTales.s_Instance.m_MyArenaRank.ToString();
		}
		
		mt_EnemyLordRank.text = ArenaInfo.Rank.ToString();

		mt_OurLordPower.text = EpicTales.s_Instance.m_iArenaBattlePower.ToString();
		mt_EnemyLordPower.text = ArenaInfo.BattlePower.ToString();
	}
}
