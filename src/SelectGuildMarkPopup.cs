/*
 * Lets the player pick one of 15 guild marks, numbered 1 to 15, from a scrolling list. The popup
 * keeps the choice in currentSelectMarkNum. Each cell reads that value through UIManager to show
 * its highlight, and writes it through SetCurrentClickIdx, which redraws every visible cell.
 * ClickSelectBtn hands an in-range number to the alliance creation menu and closes the popup;
 * otherwise it shows a notice.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildMarkCell : MonoBehaviour
{
    public Image markImage;
    public Image selectImage;

    GuildMarkCellInfo myInfo;

    public void OnVisible(GuildMarkCellInfo info)
    {
        myInfo = info;

        SettingCell();
        CheckMySeleced();
    }

    void SettingCell()
    {
        markImage.sprite = EpicTales.s_Instance.getGuildMarkIcon(myInfo.markNum);
    }

    void CheckMySeleced()
    {
        if (UIManager.s_Instance.m_SelectGuildMarkPopup.currentSelectMarkNum == myInfo.markNum)
            selectImage.gameObject.SetActive(true);

        else
            selectImage.gameObject.SetActive(false);

    }

    public void ClickMark()
    {
        // Clicking the mark that is already selected does nothing, which skips a full refresh.
        if (UIManager.s_Instance.m_SelectGuildMarkPopup.currentSelectMarkNum == myInfo.markNum)
            return;

        UIManager.s_Instance.m_SelectGuildMarkPopup.SetCurrentClickIdx(myInfo.markNum);
    }
}

public class GuildMarkCellInfo
{
    public int markNum;
}

public class SelectGuildMarkPopup : UIPopup
{
    public ReuseableScroller markScoller;

    [HideInInspector]
    public int currentSelectMarkNum = 1;

    public void SettingPopup(int markNum)
    {
        currentSelectMarkNum = markNum;
        SettingScoller();
    }

    public void HidePopup()
    {
        UIManager.s_Instance.HidePopup(POPUPNAME_E.SelectGuildMarkPopup);
    }

    public void SetCurrentClickIdx(int markNum)
    {
        currentSelectMarkNum = markNum;

        // The refresh redraws every cell, so the old highlight clears and the new one shows.
        markScoller.RefreshAll();
    }

    void SettingScoller()
    {
        markScoller.Clear();

        // Each entry's mark number is its index plus one, so index 0 holds mark 1 and index 14
        // holds mark 15.
        for (int i = 0; i < 15; ++i)
        {
            var mark = new GuildMarkCellInfo();
            mark.markNum = i + 1;
            markScoller.Add(mark);
        }

        markScoller.FocusIndex(currentSelectMarkNum);
    }

    public void ClickSelectBtn()
    {
        // Only marks 1 to 15 are accepted, matching the entries built in SettingScoller.
        if (currentSelectMarkNum < 1 || currentSelectMarkNum > 15)
        {
            UIManager.s_Instance.ShowPopup(POPUPNAME_E.NoticePopup);
            UIManager.s_Instance.m_NoticePopup.Setting(Translation.GetStr(4212));
        }
        else
        {
            UIManager.s_Instance.m_AllianceMenu.createAlliaceMenu.SelectGuildMark(currentSelectMarkNum);
            HidePopup();
        }
    }
}
