/*
 * Drives one main world map button whose behaviour is chosen by stageType. SettingCell shows the
 * lock unless the adventure stage tied to that kind is cleared, then syncs the notification badge.
 * Update repeats the badge sync every frame, so the badge follows UIManager's notify flags between
 * refreshes. WorldMapBtnManager calls SettingCell on every main cell during each refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldMapMainCell : MonoBehaviour
{
    public GameObject lockImage;
    public GameObject notiImage;
    public eStageType stageType;

    /// <summary>
    /// Runs every frame. Only Dungeon, Arena, Abyss and GoldenIslands have a badge, and a null
    /// notiImage skips it, so main cells without a badge need no notiImage.
    /// </summary>
    void Update()
    {
        switch (stageType)
        {
            case eStageType.Dungeon:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getDungeonNotify())
                    {
                        // SetActive is called only when the badge state differs from the flag. A
                        // steady flag therefore touches nothing but activeSelf.
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        // Clearing the flag also hides a badge shown earlier, so the badge tracks
                        // the flag in both directions.
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;

            case eStageType.Arena:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getAreanNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;

            case eStageType.Abyss:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getAbyssNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;

            case eStageType.GoldenIslands:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getGoldenIslandsNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;
        }
    }

    public void SettingCell()
    {
        // Without the EpicTales instance, neither the lock nor the badge is changed.
        if(EpicTales.s_Instance == null)
        {
            return;
        }
        switch (stageType)
        {
            // Each kind unlocks after one normal adventure stage: HeroStory 1004 with 100400 + 6,
            // Abyss 1005 with 100500 + 6, Dungeon 1002 with 100200 + 1, Arena 1002 with 100200 +
            // 6, and GoldenIslands 1006 with 100600 + 6. These must match the click checks in
            // WorldMapBtnManager, or a button could look open yet refuse entry.
            case eStageType.HeroStory:
                if (!EpicTales.s_Instance.GetNormalAdventureClear(1004, 100400 + 6))
                {
                    lockImage.SetActive(true);
                }
                else
                {
                    lockImage.SetActive(false);
                }
                break;

            case eStageType.Abyss:
                if (!EpicTales.s_Instance.GetNormalAdventureClear(1005, 100500 + 6))
                {
                    lockImage.SetActive(true);
                }
                else
                {
                    lockImage.SetActive(false);
                }
                break;

            case eStageType.Dungeon:
                if (!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100200 + 1))
                {
                    lockImage.SetActive(true);
                }
                else
                {
                    lockImage.SetActive(false);
                }
                break;

            case eStageType.Arena:
                if (!EpicTales.s_Instance.GetNormalAdventureClear(1002, 100200 + 6))
                {
                    lockImage.SetActive(true);
                }
                else
                {
                    lockImage.SetActive(false);
                }
                break;

            case eStageType.GoldenIslands:
                if (!EpicTales.s_Instance.GetNormalAdventureClear(1006, 100600 + 6))
                {
                    lockImage.SetActive(true);
                }
                else
                {
                    lockImage.SetActive(false);
                }
                break;
            // None has no unlock condition, so its lock is always on. Any kind not listed in this
            // switch leaves the lock as it was.
            case eStageType.None:
                lockImage.SetActive(true);
                break;
        }

        // This is the same badge logic as in Update, run right away so the badge is correct before
        // the next frame. HeroStory and None are not handled and keep their badge state.
        switch (stageType)
        {
            case eStageType.Dungeon:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getDungeonNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;

            case eStageType.Arena:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getAreanNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;

            case eStageType.Abyss:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getAbyssNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;

            case eStageType.GoldenIslands:
                if (notiImage != null)
                {
                    if (UIManager.s_Instance.getGoldenIslandsNotify())
                    {
                        if (!notiImage.activeSelf)
                        {
                            notiImage.SetActive(true);
                        }
                    }
                    else
                    {
                        if (notiImage.activeSelf)
                        {
                            notiImage.SetActive(false);
                        }
                    }
                }
                break;
        }
    }
}
