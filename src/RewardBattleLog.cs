/*
 * Builds the battle log rows. For each nonzero hero vnum in m_heroVnum, the first matching entry
 * in heroRecordList becomes one scroller row of damage, heal and kills.
 */
using UnityEngine;


public class RewardBattleLogCellInfo
{
	public int vNum = 0;
	public int dmg = 0;
	public int heal = 0;
	public int kill = 0;
}

public class RewardBattleLog : MonoBehaviour {
	public ReuseableScroller scroller;

	public RewardBattleLog() {
		
	}

	public void SettingPopup(){
		SettingScoller();
	}

	public void HidePopup(){
		gameObject.SetActive(false);
    }
	
	private void SettingScoller() {
		// Rows are built only once; a scroller that already holds rows is left as is.
		if( scroller.Count > 0 ) {
			return ;
		}

		scroller.Clear();
		int itemCount = 0;
		for( int i = 0; i < EpicTales.s_Instance.m_heroVnum.Length; i++ ) {
			if( EpicTales.s_Instance.m_heroVnum[itemCount] != 0 ) {
				for( int j = 0; j < BattleMgr.s_Instance.heroRecordList.Count; j++ ) {
					if( EpicTales.s_Instance.m_heroVnum[itemCount] != BattleMgr.s_Instance.heroRecordList[j].vnum ) {
						continue;
					}
		
	                RewardBattleLogCellInfo cli = new RewardBattleLogCellInfo();
	                cli.vNum = BattleMgr.s_Instance.heroRecordList[j].vnum;
					// Damage is stored as the negated totDmg, cast to int.
					cli.dmg = (int)(BattleMgr.s_Instance.heroRecordList[j].totDmg * -1);
	                cli.heal = (int)BattleMgr.s_Instance.heroRecordList[j].HealAmount;
	                cli.kill = BattleMgr.s_Instance.heroRecordList[j].KillCount;
	                scroller.Add( cli );
					break ;
				}
			}

			// itemCount steps by 3 and then wraps to the next offset; for nine slots it visits 0,
			// 3, 6, 1, 4, 7, 2, 5, 8.
			if( itemCount >= 6 ) {
				itemCount %= 3;
				itemCount += 1;
			}
			else {
				itemCount += 3;
			}
		}
	}
}
