/*
 * Hero cell for arena selection that stores the given info and applies its selected flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArenaSelectHeroCell : BattleSettingHeroCell
{
    public ArenaSelectHeroCell()
    {
    }
    
    public void OnVisible(BattleSettingHeroInfo info)
    {
        visibleInfo = info;
        SelectCell(info.mb_isSelect);
    }
    
}
