/*
 * Fills the Golden Island result panel. SetPoint shows the remaining challenge count and then
 * either a denied-play panel with the day's total and zero gold, or the battle's point breakdown
 * read from BattleMgr. Both branches write points only when BattleMgr.s_Instance exists.
 */
using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

using SimpleJson;
using JsonObject = System.Collections.Generic.Dictionary<string, object>;

public class RewardGoldenIsland : MonoBehaviour
{
    public AutoMakeSpriteNumber totalPointText;
    public AutoMakeSpriteNumber gainPointText;

    public LocalizedText basicPointText;
    public LocalizedText addPointText;
    public LocalizedText killPointText;
    public LocalizedText leftChallengeText;
    public LocalizedText gainGoldText;

    public GameObject deniedPlay;
    public void SetPoint(bool playSuccess = true)
    {
        // deniedPlay is hidden first, so a panel reused after a failed run does not keep showing
        // it on success.
        deniedPlay.SetActive(false);
        if (EpicTales.s_Instance != null)
            leftChallengeText.text = string.Format("{0}/{1}", EpicTales.s_Instance.m_GoldenIslandChallengeCount, 3);

        //not play
        if (!playSuccess)
        {
            deniedPlay.gameObject.SetActive(true);
            if (BattleMgr.s_Instance != null)
            {
                totalPointText.SetSpriteLong(EpicTales.s_Instance.m_goldenIslandTodayPoint, false);
                gainGoldText.text = "0";
            }
        }
        else
        {
            if (BattleMgr.s_Instance != null)
            {
                basicPointText.text = BattleMgr.s_Instance.normalMonsterKillPoint.ToString();
                addPointText.text = BattleMgr.s_Instance.pointMonsterKillPoint.ToString();
                killPointText.text = BattleMgr.s_Instance.BonusKillPoint.ToString();
                gainPointText.SetSpriteNumber(BattleMgr.s_Instance.ResultKillPoint, false);
                totalPointText.SetSpriteLong(EpicTales.s_Instance.m_goldenIslandTodayPoint, false);
                // The gold shown equals ResultKillPoint formatted with group separators, so 12345
                // becomes "12,345" under an English culture.
                gainGoldText.text = BattleMgr.s_Instance.ResultKillPoint.ToString("n0");
            }
        }
    }
}
