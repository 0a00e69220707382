/*
 * Pairs a plain data holder with a cell that shows a joiner's name and an icon looked up through
 * heroElementDic by lordIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuildEventJoinerCellInfo
{
    public string name;
    public int lordIcon;
}

public class GuildEventJoinerCell : MonoBehaviour {

    public Image frame;
    public Image icon;
    public LocalizedText nameText;
    private GuildEventJoinerCellInfo myInfo;

    public void OnVisible(GuildEventJoinerCellInfo info)
    {
        myInfo = info;
        SettingCell();
    }

    void SettingCell() {
        nameText.text = myInfo.name;

        // A non-positive icon is replaced in the shared info object itself, so the default stays
        // on the scroller's stored data.
        if (myInfo.lordIcon <= 0)
        {
            myInfo.lordIcon = 2001;
        }

        // The dictionary indexer throws KeyNotFoundException when lordIcon has no entry in
        // heroElementDic.
        icon.sprite = EpicTales.s_Instance.getHeroIcon(EpicTales.s_Instance.m_protoDataMgr.heroElementDic[myInfo.lordIcon].heroIcon);
    }
}
