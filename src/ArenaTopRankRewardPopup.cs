/*
 * Shows the player's previous and new best arena rank. When either reward is nonzero, it also
 * shows the gem and gold amounts and credits the gold through EpicTales.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaTopRankRewardPopup : UIPopup
{
    public RectTransform PopupContent;
    public RectTransform TopRankReward;

    public Text topRankText;
    public Text currentRankText;
    public Text diaAmountText;
    public Text goldAmountText;
    public GameObject diaIcon;
    public GameObject goldIcon;

    public void SetRewardValue(int beforeRank, int topRank, int rewardDia, int rewardGold)
    {
        // -1 is handled as a sentinel and shown as localized string 2022 rather than as a number.
        if (beforeRank == -1)
        {
            topRankText.text = Translation.GetStr(2022);
        }
        else
        {
            topRankText.text = beforeRank.ToString();
        }
        currentRankText.text = topRank.ToString();

        // The reward block appears when either amount is nonzero. Inside it, the gem row hides
        // when its amount is zero or less, while the gold row always shows.
        if (rewardDia != 0 || rewardGold != 0)
        {
            TopRankReward.gameObject.SetActive(true);

            if (Mathf.FloorToInt(rewardDia) <= 0)
            {
                diaAmountText.gameObject.SetActive(false);
                diaIcon.SetActive(false);
            }
            else
            {
                diaAmountText.gameObject.SetActive(true);
                diaIcon.SetActive(true);
            }

            diaAmountText.text = "x " + Mathf.FloorToInt(rewardDia);
            goldAmountText.text = Mathf.FloorToInt(rewardGold).ToString();
            // Gold is credited here as the popup is filled; the gem amount is only displayed.
            EpicTales.s_Instance.AddGold(rewardGold);
        }
        else
        {
            TopRankReward.gameObject.SetActive(false);
        }
    }

    public void HidePopup()
    {
        Hide(true);
    }
}
