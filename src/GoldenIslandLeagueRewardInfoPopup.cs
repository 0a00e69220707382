/*
 * Closes the golden island league reward info popup through UIManager.
 */
using UnityEngine;

public class GoldenIslandLeagueRewardInfoPopup : UIPopup
{
    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.GoldenIslandLeagueRewardInfoPopup);
    }
}
