/*
 * Hero cells for the battle setup list, each showing one BattleSettingHeroInfo. Assigning
 * VisibleInfo lays out the icon, frame, level, grade and class, or shows the empty block for null.
 * A tap goes through Click to the info's clickAction, which may refuse the change. The cell then
 * redraws its highlight from mb_isSelect.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleSettingHeroInfo
{
    /// <summary>
    /// Receives the hero and the requested selection; returning false keeps the current state.
    /// </summary>
    public delegate bool onClickEvent(BaseObj selectHero, bool isSelect);

    public int ml_id;
    public int HeroGrade;
    public BaseObj m_HeroElement;
    public bool mb_isSelect;
    public bool mb_Deactive;
    public eStageType showingStageType;

    public onClickEvent clickAction;

    /// <summary>
    /// Returns true whenever a delegate is set, even if it refused the change, so the result only
    /// tells whether a handler exists.
    /// </summary>
    public bool OnClick()
    {
        if (clickAction != null)
        {
            bool toSelect = !mb_isSelect;

            if(clickAction(m_HeroElement, toSelect))
            {
                mb_isSelect = toSelect;
            }
            return true;
        }

        return false;
    }

}

public class BattleSettingHeroCell : MonoBehaviour
{
    public Image mi_HeroIcon;
    public Image mi_Frame;
    public GameObject mg_SelectBG;

    protected BattleSettingHeroInfo visibleInfo = null;

    public Image classIcon;
    public Text gradeText;

    public GameObject emtpyBlock;

    public AutoMakeSpriteNumber levelNumSprite;

    public BattleSettingHeroInfo VisibleInfo
    {
        set
        {
            OnVisible(value);
        }
        get
        {
            return visibleInfo;
        }
    }

    void Awake()
    {
    }

    public void Click()
    {
        if (visibleInfo == null)
        {
            return;
        }

        // Deactivated cells ignore taps.
        if( visibleInfo.mb_Deactive == true )
        {
            return;
        }

        if( visibleInfo.OnClick()== false)
        {
            DBG.LogWarning("not has onclick delegate");
            return;
        }

        if (visibleInfo == null)
        {
            SelectCell(false);
        }
        else
        {
            SelectCell(visibleInfo.mb_isSelect);
        }
    }

    public void Reset()
    {
        LayoutTexture();
    }

    protected virtual void LayoutTexture()
    {
        // Only ids below 1000 get hero art; other ids keep whatever sprites the cell already had.
        if( visibleInfo.ml_id < 1000 )
        {
            BaseObj tempHero = visibleInfo.m_HeroElement;

            mi_HeroIcon.sprite = EpicTales.s_Instance.getHeroIcon(tempHero.heroElement.heroIcon);

            int grade = tempHero.m_iGrade;
            int upgrade = tempHero.m_iUpgrade;

            mi_Frame.sprite = EpicTales.s_Instance.getHeroUpgradeFrameBG(upgrade);

            int heroLevel = tempHero.m_iHeroLevelValue;
            // Offline, the level shown is random from 1 to 99, because the integer form of
            // Random.Range excludes its upper bound.
            if (NetworkMgr.IsConnected() == false)
            {
                heroLevel = Random.Range(1, 100);
            }

            levelNumSprite.SetSpriteNumber(heroLevel, false);

            gradeText.text = grade.ToString();

            classIcon.sprite = EpicTales.s_Instance.getHeroClassIcon(tempHero.heroElement.heroClass);
        }
    }

    public void OnVisible(BattleSettingHeroInfo info)
    {
        if (info == null)
        {
            emtpyBlock.SetActive(true);
            visibleInfo = null;
            return;
        }
        emtpyBlock.SetActive(false);
        visibleInfo = info;

        LayoutTexture();
        SelectCell(info.mb_isSelect);
    }

    public void SelectCell(bool state)
    {
        mg_SelectBG.SetActive(state);

        // Writes the state back so the info and the highlight stay in agreement.
        if (visibleInfo != null) visibleInfo.mb_isSelect = state;
    }

}
