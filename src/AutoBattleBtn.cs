/*
 * Auto-battle toggle button, alongside a PaidBuff struct of four buff flags that Reset clears. A
 * static flag mirrors BattleMgr.m_bAutoBattle and drives the button sprite and light. Start hides
 * the button in tutorials and syncs with the BattleMgr state. Update forces auto on in arena
 * stages and off in adventure stages with battle type 2 or more; elsewhere it keeps the sprite and
 * light in line with the flag. OnClick toggles the flag where allowed, shows a help text, may
 * begin the game end when the round is already clear, and saves the choice.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public struct PaidBuff
{
	public bool IncHp;
	public bool IncAttackPower;
	public bool IncDefPower;
	public bool AutoCritical;


	/// <summary>
	/// 버프 리셋
	/// </summary>
	public void Reset()
	{
		IncHp = false;
		IncAttackPower = false;
		IncDefPower = false;
		AutoCritical = false;
	}
}



public class AutoBattleBtn : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it. Start reassigns it from BattleMgr each time a button
	/// starts.
	/// </summary>
	private static bool bAutoBattle = false;

	public Image	autoBtn;
	public Sprite	autoOnImg;
	public Sprite	autoOffImg;
	public GameObject	lightImg;

	public BattleHelpInfo	descObj;
	public Text				descText;

	void Start()
	{
		if( EpicTales.s_Instance.stageInfo.stageType == eStageType.tutorial )
		{
			gameObject.SetActive( false );
		}

		if(BattleMgr.s_Instance.m_bAutoBattle == true)
		{
			bAutoBattle = BattleMgr.s_Instance.m_bAutoBattle;
			autoBtn.sprite = autoOnImg;
			lightImg.SetActive(true);
		}
		else
		{
			bAutoBattle = BattleMgr.s_Instance.m_bAutoBattle;
			autoBtn.sprite = autoOffImg;
			lightImg.SetActive(false);
		}
	}

	void Update()
	{
		if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
		{
			if(BattleMgr.s_Instance.m_bAutoBattle == false)
			{
				BattleMgr.s_Instance.m_bAutoBattle = true;
				autoBtn.sprite = autoOnImg;
				lightImg.SetActive(true);
			}
		}

		// Adventure battles of type 2 or higher force auto battle off.
		if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure &&
			EpicTales.s_Instance.stageInfo.iBattleType >= 2  )
		{
			if( BattleMgr.s_Instance.m_bAutoBattle == true )
			{
				BattleMgr.s_Instance.m_bAutoBattle = false;
				autoBtn.sprite = autoOffImg;
				lightImg.SetActive( false );
			}
		}

		// In the two forced modes, the flag tracking below is skipped.
		if( EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena ||
			( EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure && EpicTales.s_Instance.stageInfo.iBattleType >= 2 ) )
		{
			return;
		}

		// The light's active state stands for what is shown. Each branch only changes visuals when
		// the flag and the light disagree.
		if( bAutoBattle == false && lightImg.activeSelf == true )
		{
			autoBtn.sprite = autoOffImg;
			lightImg.SetActive( false );
		}
		else if( bAutoBattle == true && lightImg.activeSelf == false )
		{
			bAutoBattle					= true;
			BattleMgr.s_Instance.m_bAutoBattle	= bAutoBattle;
			autoBtn.sprite				= autoOnImg;
			lightImg.SetActive( true );
		}

	}

	public void OnClick()
	{
		// In forced modes a click only explains the fixed setting and leaves the flag unchanged.
		if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Arena)
		{
			ShowDesc2(true);
			return;
		}
		else if(EpicTales.s_Instance.stageInfo.stageType == eStageType.Adventure
			&& EpicTales.s_Instance.stageInfo.iBattleType >= 2)
		{
			ShowDesc2(false);
			return;
		}

		// Once the battle is finished, clicks no longer toggle anything.
		if(BattleMgr.s_Instance.IsFinish()) return;

		if(bAutoBattle == true)
		{
			bAutoBattle = false;
			BattleMgr.s_Instance.m_bAutoBattle = bAutoBattle;
			autoBtn.sprite = autoOffImg;
			lightImg.SetActive(false);
			ShowDesc(false);
		}
		else
		{
			bAutoBattle = true;
			BattleMgr.s_Instance.m_bAutoBattle = bAutoBattle;
			autoBtn.sprite = autoOnImg;
			lightImg.SetActive(true);
			ShowDesc(true);

			if( BattleMgr.s_Instance != null )
			{
				// Turning auto on after the round is already clear starts the game end
				// immediately.
				if( BattleMgr.s_Instance.IsRoundClear() == true )
				{
					BattleMgr.s_Instance.StartGameEnd();
				}
			}
		}
		// Stored as 1 for on and 0 for off.
		PlayerPrefsMgr.SaveValue("AutoBattle", Convert.ToInt32(bAutoBattle));
	}

	/// <summary>
	/// 자동전투 관련 설명
	/// </summary>
	/// <param name="bOn">ON/OFF 확인</param>
	private void ShowDesc(bool bOn)
	{
		if( descObj == null ) return;

		if(bOn == true)
		{
			descText.text = Translation.GetStr(6103);
		}
		else
		{
			descText.text = Translation.GetStr(6104);
		}
		descObj.ShowHelpInfo(1f);
	}

	/// <summary>
	/// bAuto true shows the arena's forced-auto text. false shows the text for adventure battles
	/// where auto is off.
	/// </summary>
	private void ShowDesc2(bool bAuto = true)
	{
		if( descObj == null ) return;

		if( bAuto == true )
		{
			descText.text = Translation.GetStr(6105);
		}
		else
		{
			descText.text = Translation.GetStr(4299);
		}
		descObj.ShowHelpInfo( 1f );
	}

}
