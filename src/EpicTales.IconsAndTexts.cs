/*
 * Supplies shared UI lookups and helpers: sprite getters that load a texture from a path built out
 * of an integer key and keep it in a per-kind dictionary, switch-based mappings from grades, enums
 * and ids to Translation strings or colors, and formatters that turn a count of seconds into text
 * by its largest nonzero unit. It also forwards navigation requests to the SceneManager singleton,
 * stores server-reported counters against a local clock reference, and pays out pending battle
 * reward drops from the m_iRCnt counter. SetRewardSetting ties these together by classifying a
 * vnum and filling an icon, frame, star and count widget with the getters above. State that lasts
 * across calls lives in the cache dictionaries, the counters and the timestamps.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


public partial class EpicTales : MonoBehaviour
{    
    #region  액트 아이콘
    /// <summary>
    /// Lazy cache: on the first request for a key the sprite is loaded and stored, and every later
    /// call with the same key returns the stored entry without loading again. The other sprite
    /// getters below follow this pattern, each with its own dictionary, so equal integer keys in
    /// different getters never collide.
    /// </summary>
    public Sprite getActIcon(int actNum)
    {
        if (m_ActIconDic.ContainsKey(actNum) == false)
        {
            // The key is appended as plain text, so actNum 3 gives "Texture/ActIcon/3".
            m_ActIconDic.Add(actNum, BundleResources.Load<Sprite>("Texture/ActIcon/" + actNum));
        }
        return m_ActIconDic[actNum];
    }

    #endregion

    #region  아이템 프레임
    /// <summary>
    /// The "0" is a literal prefix, not zero padding: Grade 3 gives "ItemFrame_03", but Grade 12
    /// would give "ItemFrame_012". SetRewardSetting asks for grade 1 for heroes and avatars.
    /// </summary>
    public Sprite getItemFrame(int Grade)
    {
        if (m_ItemFrameDic.ContainsKey(Grade) == false)
        {
            // Whatever BundleResources.Load returns is what gets cached, so a failed load is not
            // retried on later calls with the same grade.
            m_ItemFrameDic.Add(Grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/ItemFrame_0" + Grade));
        }
        return m_ItemFrameDic[Grade];
    }
    #endregion

    #region  등급 리본
    /// <summary>
    /// No padding here, unlike getItemFrame: Grade 2 gives "GradeRibbon_2".
    /// </summary>
    public Sprite getGradeRibbon(int Grade)
    {
        if (m_GradeRibbonDic.ContainsKey(Grade) == false)
        {
            m_GradeRibbonDic.Add(Grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/GradeRibbon_" + Grade));
        }
        return m_GradeRibbonDic[Grade];
    }
    #endregion
    #region 승급 가능 표시
    /// <summary>
    /// Same caching scheme, keyed by grade, with the path "NonDecoFrame_" followed by the plain
    /// grade number.
    /// </summary>
    public Sprite getUpGradeNonFrame(int Grade)
    {
        if (m_GradeNonFrameDic.ContainsKey(Grade) == false)
        {
            m_GradeNonFrameDic.Add(Grade, BundleResources.Load<Sprite>("Texture/UI/CommonUI/NonDecoFrame_" + Grade));
        }
        return m_GradeNonFrameDic[Grade];
    }
    #endregion
    #region 길드 마크
    /// <summary>
    /// Guild marks are cached by their mark number; markNum 12 loads "Texture/GuildIcon/12".
    /// </summary>
    public Sprite getGuildMarkIcon(int markNum)
    {
        if (m_GuildMarkDic.ContainsKey(markNum) == false)
        {
            m_GuildMarkDic.Add(markNum, BundleResources.Load<Sprite>("Texture/GuildIcon/" + markNum));
        }
        return m_GuildMarkDic[markNum];
    }
    #endregion

    #region 등급 텍스트
    /// <summary>
    /// Grades 0 and 1 share one text and grades 2 to 6 each get their own. Any other value,
    /// negative or above 6, matches no case and returns an empty string.
    /// </summary>
    public string getGradeText(int grade)
    {
        string grageTxt = string.Empty;
        switch(grade)
        {
            case 0:
            case 1:
                grageTxt = Translation.GetStr(10064);
                break;
            case 2:
                grageTxt = Translation.GetStr(10065);
                break;
            case 3:
                grageTxt = Translation.GetStr(10066);
                break;
            case 4:
                grageTxt = Translation.GetStr(10067);
                break;
            case 5:
                grageTxt = Translation.GetStr(10068);
                break;
            case 6:
                grageTxt = Translation.GetStr(10069);
                break;
        }
        return grageTxt;
    }
    #endregion

    #region 등급 색깔
    /// <summary>
    /// The initial color is the same as the grade 0/1 color, so any grade outside 0 to 6 falls back
    /// to it. Each channel is a byte divided by 255f to get the 0 to 1 float range Unity's Color
    /// expects; the three-argument constructor leaves alpha at 1.
    /// </summary>
    public Color getGradeColor(int grade)
    {
        Color color = new Color(0xD7 / 255f, 0xC6 / 255f, 0xA1 / 255f);
        switch (grade)
        {
            case 0:
            case 1:
                color = new Color(0xD7 / 255f, 0xC6 / 255f, 0xA1 / 255f);
                break;
            case 2:
                color = new Color(0x3F / 255f, 0xFF / 255f, 0x8c / 255f);
                break;
            case 3:
                color = new Color(0x00 / 255f, 0xcc / 255f, 0xff / 255f);
                break;
            case 4:
                color = new Color(0xd4 / 255f, 0x2a / 255f, 0xff / 255f);
                break;
            case 5:
                color = new Color(0xff / 255f, 0x90 / 255f, 0x00 / 255f);
                break;
            case 6:
                color = new Color(0xff / 255f, 0xD8 / 255f, 0x00 / 255f);
                break;
        }
        return color;
    }
    #endregion
    #region 챔피언 계급
    /// <summary>
    /// Literal "0" prefix again: Grade 5 loads "PVP_Emblem_05", and Grade 10 would load
    /// "PVP_Emblem_010".
    /// </summary>
    public Sprite getArenaRankerBadgeIcon(int Grade)
    {
        if (m_ArenaRankerBadgeDic.ContainsKey(Grade) == false) 
        {
            m_ArenaRankerBadgeDic.Add(Grade, BundleResources.Load<Sprite>("Texture/UI/ArenaUI/PVP_Emblem_0"+Grade.ToString()));
        }

        return m_ArenaRankerBadgeDic[Grade];
    }

    #endregion
    #region 소울 스톤 소속
    /// <summary>
    /// The id is treated as one-based: id 1 becomes SoulStoneSet_E value 0, and that enum member's
    /// name is used as the file name under CommonUI. The cast runs on every call, but the cache is
    /// keyed by the original id, not by the enum value.
    /// </summary>
    public Sprite getSoulStoneAffiliationIcon(int id)
    {
        SoulStoneSet_E type = (SoulStoneSet_E)(id - 1);
        if (m_SoulStoneAffiliationIconDic.ContainsKey(id) == false)
        {
            m_SoulStoneAffiliationIconDic.Add(id, BundleResources.Load<Sprite>("Texture/UI/CommonUI/" + EnumNames.GetName(type)));
        }
        return m_SoulStoneAffiliationIconDic[id];
    }
    #endregion
    #region 생산 스킬 레벨 Base
    /// <summary>
    /// The file suffix is the id plus one, while the cache keeps the original id: id 0 loads
    /// "Magic_List_01" and is stored under key 0.
    /// </summary>
    public Sprite getProductionSpellLvBG(int id)
    {
        if (m_ProductionSpeelLvBGDic.ContainsKey(id) == false)
        {
            m_ProductionSpeelLvBGDic.Add(id, BundleResources.Load<Sprite>("Texture/UI/ProductionUI/Magic_List_0" + (id+1).ToString()));
        }
        return m_ProductionSpeelLvBGDic[id];
    }
    #endregion 
    #region Item Icon
    /// <summary>
    /// Amulet icons are cached per soul-stone slot number; SetRewardSetting calls this only for
    /// slots greater than 0.
    /// </summary>
    public Sprite getAmuletIcon(int Slot)
    {
        if (m_SlotAmuletIconDic.ContainsKey(Slot) == false)
        {
            m_SlotAmuletIconDic.Add(Slot, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Amulet_" + Slot.ToString()));
        }
        return m_SlotAmuletIconDic[Slot];
    }

    /// <summary>
    /// Slot 4 loads "Crystal_4", with no padding.
    /// </summary>
    public Sprite getCrystalIcon(int num)
    {
        if (m_CrystalIconDic.ContainsKey(num) == false)
        {
            m_CrystalIconDic.Add(num, BundleResources.Load<Sprite>("Texture/UI/CommonUI/Crystal_" + num.ToString()));
        }

        return m_CrystalIconDic[num];
    }

    /// <summary>
    /// Literal "0" prefix: num 2 loads "AttributePiece_02".
    /// </summary>
    public Sprite getAttributeCrystalIcon(int num)
    {
        if ( m_AttributeCrystalIconDic.ContainsKey(num) == false)
        {
            m_AttributeCrystalIconDic.Add(num, BundleResources.Load<Sprite>("Texture/UI/CommonUI/AttributePiece_0"+num.ToString()));
        }

        return m_AttributeCrystalIconDic[num];
    }
    #endregion 

    #region 전투 후 보상 드랍 관련(Battle Scene에서 호출됨)
    /// <summary>
    /// Pays out pending reward drops. Each non-final call has a 20% chance to drop one unit, and a
    /// final call drops whatever is left at once. Example: with m_iRCnt at 5, if two non-final
    /// calls succeed the counter drops to 3, and the final call then asks BattleMgr for 3 in a
    /// single drop.
    /// </summary>
    public void CheckRewardItemDrop(Vector3 pos, bool bFinal=false)
    {
        // Battle types 2 and above return before the counter is read, so their pending count is
        // neither spent nor cleared.
        if (s_Instance.stageInfo.iBattleType >= 2)
            return;

        if (m_iRCnt > 0)
        {
            if (bFinal)
            {
                // The remaining count is copied out and the counter zeroed before dropping, so a
                // second final call finds 0 and drops nothing.
                int voxel = m_iRCnt;
                m_iRCnt = 0;
                BattleMgr.s_Instance.SetRewardItemDrop(pos, voxel);
            }
            else
            {
                // Random.Range with int arguments excludes the upper bound and yields 0 to 99. The
                // test below passes for 20 of those 100 values.
                int randTemp = UnityEngine.Random.Range(0,100);

                if (randTemp < 20)
                {
                    m_iRCnt--;
                    BattleMgr.s_Instance.SetRewardItemDrop(pos, 1);
                }
            }
        }
    }
    #endregion

    #region Go To Functions
    /// <summary>
    /// Each GoTo method only forwards to the matching SceneManager.s_Instance call and changes
    /// nothing here.
    /// </summary>
    public void GoToAbyss()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToAbyss();
    }

    public void GoToHeroStory()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToHeroStory();
    }
    
    public void GoToAdventure()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToAdventure();
    }

    /// <summary>
    /// A true isRepeat asks SceneManager to retry the adventure; false (the default) asks for the
    /// next stage.
    /// </summary>
    public void GoToAdventureAndStage(bool isRepeat = false)
    {
        if(isRepeat == true)
        {
            SceneManager.s_Instance.ChangeSceneAndGoToAdventureRetry();
        }
        else
        {
            SceneManager.s_Instance.ChangeSceneAndGotoAdventureNextStage();
        }
    }

    public void GoToDungeon()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToDungeon();
    }

    public void GoToArena()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToArena();
    }

    public void GoToHeroCheck()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToHeroCheck();
    }

    public void GoToShop()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToShop();
    }

    public void GoToPackage()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToPackage();
    }

    public void GoToSummon()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToSummon();
    }

    public void GoToEquip()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToEquip();
    }

    public void GoToSkill()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToSkill();
    }

    public void GoToTraining()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToTraining();
    }

    public void GoToUnity()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToUnity();
    }

    public void GoToGoldenIsland()
    {
        SceneManager.s_Instance.ChangeSceneAndGoToGoldenIsland();
    }
    #endregion

    #region Sync Black Stone
    /// <summary>
    /// 서버로부터 전달받은 블랙스톤 수량과 확인 시각 동기화
    /// </summary>
    public void SyncBlackStoneFromServer(LordInfo lordInfo)
    {
        // The count and the maximum are copied as-is from the server's LordInfo.
        m_iBlackStone           = lordInfo.BlackStone;
        m_iBasicBlackStone      = lordInfo.MaxBlackStone;
        // The stamp is moved back by the elapsed time the server reports. With
        // realtimeSinceStartup at 500 and BlackStoneTimePassed at 120, the stamp becomes 380, so
        // subtracting it from a later realtimeSinceStartup gives the time passed since the
        // server's reference point.
        m_fBlackStoneTimeStamp  = TimeManager.realtimeSinceStartup - lordInfo.BlackStoneTimePassed;       
    }
    #endregion

    #region Sync Black Stone 2
    /// <summary>
    /// Unlike the LordInfo overload, this leaves m_iBasicBlackStone unchanged; only the count and
    /// the time reference are updated.
    /// </summary>
    public void SyncBlackStoneFromServer(int BlackStoneCnt, float fTimePassed)
    {
        m_iBlackStone           = BlackStoneCnt;
        m_fBlackStoneTimeStamp  = TimeManager.realtimeSinceStartup - fTimePassed;
    }
    #endregion

    #region Sync SkillGem
    /// <summary>
    /// Same time-reference scheme as the black stone sync: the stamp is the current
    /// realtimeSinceStartup minus SkillGemTimePassed.
    /// </summary>
    public void SyncSkillGemFromServer(LordInfo lordInfo)
    {
        m_iSkillPoint = lordInfo.SkillGem;
        m_fSkillPointTimeStamp = TimeManager.realtimeSinceStartup - lordInfo.SkillGemTimePassed;

    }
    #endregion

    #region Sync SkillGem 2
    /// <summary>
    /// Overload for callers that have only the count and the elapsed time; the result is the same
    /// as the LordInfo version.
    /// </summary>
    public void SyncSkillGemFromServer(int SkillGemCnt, float fTimePassed)
    {
        m_iSkillPoint = SkillGemCnt;
        m_fSkillPointTimeStamp = TimeManager.realtimeSinceStartup - fTimePassed;
    }
    #endregion

    #region 남은 시간을 문자열로 반환
    /// <summary>
    /// Shows two fields chosen by the largest nonzero unit: day:hour, hour:minute, minute:second,
    /// or bare seconds. Example 90061 gives d=1, then (90061-86400)/3600 = 1, so "1:01"; 3725 gives
    /// "1:02"; 45 gives "45". The output alone does not show which unit pair was used.
    /// </summary>
    public string RemainTimeToString(int secTime)
    {
        // Integer division truncates toward zero, so every negative input fails all three tests
        // and ends in the last branch: -90 prints "-90".
        if ((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            int h = (secTime - (d * 60 * 60 * 24)) / 3600;
            return string.Format("{0}:{1:00}", d, h);
        }
        else if ((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            int m = (secTime - (h * 60 * 60)) / 60;
            return string.Format("{0}:{1:00}", h, m);
        }
        else if ((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            int s = (secTime) - (m * 60);
            return string.Format("{0}:{1:00}", m, s);
        }
        else
        {
            return string.Format("{0}", (secTime));
        }
    }
    #endregion
    #region 남은 시간을 문자열로 반환 2 (0일 X시간, 0시간 X분, 0분 X초)
    /// <summary>
    /// Same unit split as RemainTimeToString, but each branch fills a localized template. The day,
    /// hour and minute templates take two values and the seconds template takes one.
    /// </summary>
    public string RemainTimeToString2(int secTime)
    {
        if((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            int h = (secTime - (d * 60 * 60 * 24)) / 3600;
            return string.Format(Translation.GetStr(10060), d, h);
        }
        else if((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            int m = (secTime - (h * 60 * 60)) / 60;
            return string.Format(Translation.GetStr(10061), h,m);
        }
        else if((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            int s = (secTime) - (m * 60);
            return string.Format(Translation.GetStr(10062), m,s);
        }
        else
        {
            return string.Format(Translation.GetStr(10063), (secTime));
        }
    }
    #endregion
    #region 남은 시간을 문자열로 반환 3 (일:시간:분:초)
    /// <summary>
    /// Like RemainTimeToString, but every unit below the largest is shown. Example 90061: d=1, h=1,
    /// m=(90061-86400-3600)/60 = 1, s=1, giving "1:01:01:01". 3725 gives "1:02:05".
    /// </summary>
    public string RemainTimeToString3(int secTime)
    {
        if ((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            int h = (secTime - (d * 60 * 60 * 24)) / 3600;
            // Each smaller unit comes from subtracting the larger ones already found, which here
            // gives the same result as a modulo chain.
            int m = (secTime - (d * 60 * 60 * 24) - (h * 60 * 60)) / 60;
            int s = (secTime - (d * 60 * 60 * 24) - (h * 60 * 60) - (m * 60));
            return string.Format("{0}:{1:00}:{2:00}:{3:00}", d, h, m, s);
        }
        else if ((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            int m = (secTime - (h * 60 * 60)) / 60;
            int s = (secTime - (h * 60 * 60) - (m * 60));
            return string.Format("{0}:{1:00}:{2:00}", h, m, s);
        }
        else if ((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            int s = (secTime) - (m * 60);
            return string.Format("{0}:{1:00}", m, s);
        }
        else
        {
            return string.Format("{0}", (secTime));
        }
    }
    #endregion
    #region 남은 시간을 문자열로 반환 4 "h:m:s"
    /// <summary>
    /// "{0:0}" prints an int the same way as "{0}". The only change from RemainTimeToString is the
    /// last branch, which pads seconds under a minute with a leading "0:": 7 gives "0:07" instead
    /// of "7".
    /// </summary>
    public string RemainTimeToString4(int secTime)
    {
        if ((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            int h = (secTime - (d * 60 * 60 * 24)) / 3600;
            return string.Format("{0:0}:{1:00}", d, h);
        }
        else if ((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            int m = (secTime - (h * 60 * 60)) / 60;
            return string.Format("{0:0}:{1:00}", h, m);
        }
        else if ((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            int s = (secTime) - (m * 60);
            return string.Format("{0:0}:{1:00}", m, s);
        }
        else
        {
            return string.Format("{0:0}:{1:00}",0, secTime);
        }
    }
    #endregion
    #region 남은 시간을 문자열로 반환 2-1 (0:X:X)
    /// <summary>
    /// Localized counterpart of RemainTimeToString3. Day and hour use four- and three-value
    /// templates, while minute and second reuse the templates of RemainTimeToString2.
    /// </summary>
    public string RemainTimeToString5(int secTime)
    {
        if ((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            int h = (secTime - (d * 60 * 60 * 24)) / 3600;
            int m = (secTime - (d * 60 * 60 * 24) - (h * 60 * 60)) / 60;
            int s = (secTime - (d * 60 * 60 * 24) - (h * 60 * 60) - (m * 60));
            return string.Format(Translation.GetStr(10159), d, h, m, s);
        }
        else if ((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            int m = (secTime - (h * 60 * 60)) / 60;
            int s = (secTime - (h * 60 * 60) - (m * 60));
            return string.Format(Translation.GetStr(10160), h, m, s);
        }
        else if ((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            int s = (secTime) - (m * 60);
            return string.Format(Translation.GetStr(10062), m, s);
        }
        else
        {
            return string.Format(Translation.GetStr(10063), (secTime));
        }
    }
    #endregion

    #region 남은 시간을 문자열로 반환(1시간없이 두자리)
    /// <summary>
    /// Shows only the largest unit, truncated and not rounded: 7199 seconds gives 1 plus the hour
    /// text, and 86399 gives 23 plus the hour text.
    /// </summary>
    public string RemainTimeToString6(int secTime)
    {
        if ((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            return string.Format("{0}{1}", d, Translation.GetStr(10250));
        }
        else if ((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            return string.Format("{0}{1}", h, Translation.GetStr(10251));
        }
        else if ((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            return string.Format("{0}{1}", m, Translation.GetStr(10252));
        }
        else
        {
            return string.Format("{0}{1}", (secTime), Translation.GetStr(10253));
        }
    }
    #endregion

    //0일 X시간 X분
    public string RemainTimeToString7(int secTime)
    {
        // The day branch uses modulo to get the hours and minutes and leaves out seconds: 90061 %
        // 86400 = 3661, so h=1, then 3661 % 3600 = 61, so m=1. Below one day it matches
        // RemainTimeToString2, since it uses the same templates.
        if ((secTime) / 86400 > 0)//day
        {
            int d = (secTime) / 86400;
            int h = ((secTime) % 86400) / 3600;
            int m = (((secTime) % 86400) % 3600) / 60;
            return string.Format(Translation.GetStr(10297), d, h, m);
        }
        else if ((secTime) / 3600 > 0)//hour
        {
            int h = (secTime) / 3600;
            int m = (secTime - (h * 60 * 60)) / 60;
            return string.Format(Translation.GetStr(10061), h, m);
        }
        else if ((secTime) / 60 > 0)//min
        {
            int m = (secTime) / 60;
            int s = (secTime) - (m * 60);
            return string.Format(Translation.GetStr(10062), m, s);
        }
        else
        {
            return string.Format(Translation.GetStr(10063), (secTime));
        }
    }

    #region 접속 주간
    /// <summary>
    /// 접속 주간 텍스트 반환
    /// </summary>
    /// <param name="ts">현재로부터 어느 지점을 지났는지</param>
    /// <returns>자릿수별 반환 값</returns>
    public string GetConnectedTime(TimeSpan ts)
    {
        string t = string.Empty;
        
        // Picks one unit, from largest to smallest. Weeks are whole days divided by 7, so 13 days
        // gives 1 week and 6 days falls to the days branch. TimeSpan.Hours and Minutes are
        // components (0 to 23, 0 to 59), not totals.
        int w = ts.Days / 7;
        if (w > 0)
        {
            t = string.Format("{0}{1}", w, Translation.GetStr(10147));
        }
        else if (ts.Days > 0)
        {
            t = string.Format("{0}{1}", ts.Days, Translation.GetStr(10148));
        }
        else if (ts.Hours > 0)
        {
            t = string.Format("{0}{1}", ts.Hours, Translation.GetStr(10149));
        }
        else
        {
            t = string.Format("{0}{1}", ts.Minutes, Translation.GetStr(10150));
        }

        // The chosen value and unit are placed after a fixed localized label, separated by " : ".
        return string.Format("{0} : {1}", Translation.GetStr(10146), t);
    }

    #endregion
    #region 인벤토리 슬롯
    /// <summary>
    /// 인벤토리 슬롯 구분 텍스트    
    /// </summary>
    /// <param name="invenSlot">Inventory Slot by eInvenSlot</param>    
    public string getInvenSlot(eInvenSlot invenSlot)
    {
        // Only three slot kinds have text; any other eInvenSlot value returns an empty string.
        string invenSlotText = string.Empty;
        switch (invenSlot)
        {
            case eInvenSlot.EquipMaterials:
                invenSlotText = Translation.GetStr(10001);
                break;
            case eInvenSlot.SpellMaterials:
                invenSlotText = Translation.GetStr(10002);
                break;
            case eInvenSlot.FunctionItem:
                invenSlotText = Translation.GetStr(10003);
                break;            
        }

        return invenSlotText;
    }
    #endregion
    #region 아이템 종류
    /// <summary>
    /// 아이템 구분 텍스트
    /// </summary>
    /// <param name="itemType">아이템 종류 eItemType</param>
    public string getItemType(eItemType itemType)
    {
        // Each listed item type maps to one Translation id. Types not listed, including any added
        // to eItemType later, return an empty string.
        string itemTypeText = string.Empty;
        switch (itemType)
        {
            case eItemType.Sword:
                itemTypeText = Translation.GetStr(10008);
                break;

            case eItemType.Blunt:
                itemTypeText = Translation.GetStr(10009);
                break;

            case eItemType.Bow:
                itemTypeText = Translation.GetStr(10010);
                break;

            case eItemType.Wand:
                itemTypeText = Translation.GetStr(10011);
                break;

            case eItemType.Stick:
                itemTypeText = Translation.GetStr(10012);
                break;

            case eItemType.Helmet:
                itemTypeText = Translation.GetStr(10013);
                break;

            case eItemType.Armor:
                itemTypeText = Translation.GetStr(10014);
                break;

            case eItemType.Bottom:
                itemTypeText = Translation.GetStr(10015);
                break;

            case eItemType.Boots:
                itemTypeText = Translation.GetStr(10016);
                break;

            case eItemType.Gloves:
                itemTypeText = Translation.GetStr(10017);
                break;

            case eItemType.Necklace:
                itemTypeText = Translation.GetStr(10018);
                break;

            case eItemType.Ring:
                itemTypeText = Translation.GetStr(10019);
                break;

            case eItemType.Belt:
                itemTypeText = Translation.GetStr(10020);
                break;
            case eItemType.Earring:
                itemTypeText = Translation.GetStr(10021);
                break;

            //etc
            case eItemType.LegendEquip:
                itemTypeText = Translation.GetStr(10022);
                break;

            case eItemType.LegendEquipMaterial:
                itemTypeText = Translation.GetStr(10023);
                break;

            case eItemType.ExpMaterial:
                itemTypeText = Translation.GetStr(10024);
                break;

            case eItemType.BookPiece:
                itemTypeText = Translation.GetStr(10025);
                break;

            case eItemType.BuyItem:
                itemTypeText = Translation.GetStr(10026);
                break;
            case eItemType.EquipUpgradeMaterial:
                itemTypeText = Translation.GetStr(10027);
                break;
            case eItemType.Crystal:
                itemTypeText = Translation.GetStr(10028);
                break;
            case eItemType.LegendEquipItem:
                itemTypeText = Translation.GetStr(10304);
                break;
            case eItemType.LegendEquipUpgradeMaterial:
                itemTypeText = Translation.GetStr(10305);
                break;
        }

        return itemTypeText;
    }

    #endregion
    #region 영웅 종별
    /// <summary>
    /// 영웅 종별 (인간, 정령, 야수, 악마) 텍스트
    /// </summary>
    /// <param name="hr">enum eHeroRace</param>    
    public string getRaceText(eHeroRace hr)
    {
        // Covers the four races and All; any other eHeroRace value gives an empty string.
        string raceText = string.Empty;

        switch (hr)
        {
            case eHeroRace.Human:
                raceText = Translation.GetStr(10029);
                break;

            case eHeroRace.Spirit:
                raceText = Translation.GetStr(10030);
                break;

            case eHeroRace.Beast:
                raceText = Translation.GetStr(10031);
                break;

            case eHeroRace.Devil:
                raceText = Translation.GetStr(10032);
                break;
            case eHeroRace.All:
                raceText = Translation.GetStr(10033);
                break;
        }

        return raceText;
    }

    #endregion
    #region 영웅 CC Type
    /// <summary>
    /// 영웅 CC Type 텍스트
    /// </summary>
    /// <param name="cctype">CC Type by BasicCCType</param>
    public string getCCTypeText(BasicCCType cctype)
    {
        // Five crowd-control kinds are mapped; any other BasicCCType gives an empty string.
        string cctypeText = string.Empty;

        switch (cctype)
        {
            case BasicCCType.Stun:
                cctypeText = Translation.GetStr(10174);
                break;

            case BasicCCType.Paralyze:
                cctypeText = Translation.GetStr(10175);
                break;

            case BasicCCType.Freeze:
                cctypeText = Translation.GetStr(10176);
                break;

            case BasicCCType.Captivate:
                cctypeText = Translation.GetStr(10177);
                break;
            case BasicCCType.Silence:
                cctypeText = Translation.GetStr(10178);
                break;
        }

        return cctypeText;
    }
    #endregion
    #region 영웅 전력 위치
    /// <summary>
    /// 영웅 전력 위치 텍스트
    /// </summary>
    /// <param name="bp">enum eBattlePosition</param>    
    public string getBattlePosition(eBattlePosition bp)
    {
        // None has its own text instead of the empty default, which only applies to values not
        // listed here.
        string bpText = string.Empty;

        switch (bp)
        {
            case eBattlePosition.None:
                bpText = Translation.GetStr(10070);
                break;

            case eBattlePosition.Front:
                bpText = Translation.GetStr(10071);
                break;

            case eBattlePosition.Center:
                bpText = Translation.GetStr(10072);
                break;

            case eBattlePosition.Rear:
                bpText = Translation.GetStr(10073);
                break;

            case eBattlePosition.Free:
                bpText = Translation.GetStr(10074);
                break;
        }

        return bpText;
    }
    #endregion
    #region 영웅 전술
    /// <summary>
    /// 영웅 전술 텍스트
    /// </summary>
    /// <param name="bt">enum eHeroClass</param>    
    public string getClass(eHeroClass bt)
    {
        // All has its own text, just as in getRaceText; unlisted eHeroClass values give an empty
        // string.
        string btText = string.Empty;

        switch (bt)
        {
            case eHeroClass.Fight:
                btText = Translation.GetStr(10034);
                break;

            case eHeroClass.Defense:
                btText = Translation.GetStr(10035);
                break;

            case eHeroClass.Bombing:
                btText = Translation.GetStr(10036);
                break;

            case eHeroClass.Support:
                btText = Translation.GetStr(10037);
                break;

            case eHeroClass.Control:
                btText = Translation.GetStr(10038);
                break;
            case eHeroClass.All:
                btText = Translation.GetStr(10039);
                break;
        }

        return btText;
    }
    #endregion
    #region 영웅 직업
    /// <summary>
    /// 영웅의 직업 텍스트
    /// </summary>
    /// <param name="bp">enum eBattleType</param>    
    public string getBattleType(eBattleType bp)
    {
        // Only Short and Long are handled; any other eBattleType gives an empty string.
        string bpText = string.Empty;

        switch (bp)
        {
            case eBattleType.Short:
                bpText = Translation.GetStr(10040);
                break;

            case eBattleType.Long:
                bpText = Translation.GetStr(10041);
                break;
        }

        return bpText;
    }
    #endregion
    #region 영웅 능력치(보유한 능력치)
    /// <summary>
    /// 영웅 능력치(보유한 능력치. 강화 능력치가 아님) 텍스트
    /// </summary>
    /// <param name="at">enum eAbilityType</param>    
    public string getAbility(eAbilityType at)
    {
        // Fifteen ability kinds map in order to the consecutive ids 10042 to 10056; any other
        // eAbilityType gives an empty string.
        string atText = string.Empty;

        switch (at)
        {
            case eAbilityType.HitPoint:
                atText = Translation.GetStr(10042);
                break;

            case eAbilityType.AttackDamage:
                atText = Translation.GetStr(10043);
                break;

            case eAbilityType.AbilityPower:
                atText = Translation.GetStr(10044);
                break;

            case eAbilityType.Armor:
                atText = Translation.GetStr(10045);
                break;

            case eAbilityType.Resistance:
                atText = Translation.GetStr(10046);
                break;

            case eAbilityType.HPRecovery:
                atText = Translation.GetStr(10047);
                break;

            case eAbilityType.MPRecovery:
                atText = Translation.GetStr(10048);
                break;

            case eAbilityType.CriticalChance:
                atText = Translation.GetStr(10049);
                break;

            case eAbilityType.CriticalDamage:
                atText = Translation.GetStr(10050);
                break;

            case eAbilityType.ArmorPenetration:
                atText = Translation.GetStr(10051);
                break;

            case eAbilityType.ResistReduction:
                atText = Translation.GetStr(10052);
                break;

            case eAbilityType.Dodge:
                atText = Translation.GetStr(10053);
                break;
            case eAbilityType.HPSteal:
                atText = Translation.GetStr(10054);
                break;
            case eAbilityType.HPGrow:
                atText = Translation.GetStr(10055);
                break;
            case eAbilityType.Hit:
                atText = Translation.GetStr(10056);
                break;
        }

        return atText;
    }
    #endregion
    #region 영웅 소속
    /// <summary>
    /// 영웅 소속
    /// 1:암흑의 제국 2:황금촛대 3:정령 믿는교회 4:바사림 5:마족 6:법황청
    /// 7:숲과 정령계 8:빛의 뿔피리 9:정체불명
    /// </summary>
    /// <param name="Affiliation"></param>
    public string getAffiliation(int Affiliation)
    {
        // Values 1 to 9 map to the consecutive ids 10076 to 10084. Case 0 is listed, but it
        // returns an empty string just like any unmatched value.
        string str = string.Empty;
        switch(Affiliation)
        {
            case 0:
                break;
            case 1:
                str = Translation.GetStr(10076);
                break;
            case 2:
                str = Translation.GetStr(10077);
                break;
            case 3:
                str = Translation.GetStr(10078);
                break;
            case 4:
                str = Translation.GetStr(10079);
                break;
            case 5:
                str = Translation.GetStr(10080);
                break;
            case 6:
                str = Translation.GetStr(10081);
                break;
            case 7:
                str = Translation.GetStr(10082);
                break;
            case 8:
                str = Translation.GetStr(10083);
                break;
            case 9:
                str = Translation.GetStr(10084);
                break;
        }
        return str;
    }
    #endregion
    #region heroInfo 옵션 능력치 등급
    /// <summary>
    /// 보너스 능력치(general, normal, magic). by Grade
    /// </summary>
    public string getOptionAbilityGrade(int Grade)
    {
        // Grades 0, 1 and 2 map to ids 10057 to 10059; any other grade returns an empty string.
        string gradeTxt = string.Empty;

        switch (Grade)
        {
            case 0:
                gradeTxt = Translation.GetStr(10057);
                break;
            case 1:
                gradeTxt = Translation.GetStr(10058);
                break;
            case 2:
                gradeTxt = Translation.GetStr(10059);
                break;
        }

        return gradeTxt;
    }
    #endregion
    #region 크리스탈 명
    /// <summary>
    /// 크리스탈 명
    /// </summary>
    /// <returns>크리스탈 명</returns>
    public string getCrystalName(int Vnum)
    {
        // The five vnums 63001 to 63005 map to ids 275 to 279, so each id is the vnum minus 62726.
        // Any other vnum gives an empty string.
        string str = string.Empty;

        switch (Vnum)
        {
            case 63001:
                str = Translation.GetStr(275);
                break;
            case 63002:
                str = Translation.GetStr(276);
                break;
            case 63003:
                str = Translation.GetStr(277);
                break;
            case 63004:
                str = Translation.GetStr(278);
                break;
            case 63005:
                str = Translation.GetStr(279);
                break;
        }

        return str;
    }
    #endregion

    #region Reward Item Setting
    /// <summary>
    /// Fills one reward slot. Optional widgets are hidden first and the icon is shown, then
    /// TYPE_COMMON.FindType classifies the vnum and the matching branch sets the icon, frame, count
    /// and star. icon, frame, count and star are used without checks, so they must be supplied. A
    /// kind not listed here leaves only the initial toggles applied.
    /// </summary>
    public void SetRewardSetting(Image icon, Image frame, Image empty, Image star, Text count, int vnum, int cnt, Image Amulet = null)
    {           
        // A UnityEngine.Object converts to false when it is null or destroyed, so Amulet and empty
        // are optional.
        if(Amulet)
        {
            Amulet.gameObject.SetActive(false);
        }

        if (empty)
        {
            empty.gameObject.SetActive(false);
        }
        icon.gameObject.SetActive(true);


        eItemKind itemKind = TYPE_COMMON.FindType(vnum);

        switch (itemKind)
        {
            // Heroes below the Hero grade take their icon from the entry 2000 above the vnum (1005
            // would read 3005), while the star still uses the startGrade of the original vnum. The
            // count is hidden whatever cnt is.
            case eItemKind.Hero:
                //영웅 상태토 쳌크
                if (s_Instance.m_protoDataMgr.heroElementDic[vnum].startGrade >= (int)eHeroGrade.Hero)
                {
                    icon.sprite = s_Instance.getHeroIcon(s_Instance.m_protoDataMgr.heroElementDic[vnum].heroIcon);
                }
                else
                {
                    icon.sprite = s_Instance.getHeroIcon(s_Instance.m_protoDataMgr.heroElementDic[vnum + 2000].heroIcon);
                }

                frame.gameObject.SetActive(true);
                frame.sprite = s_Instance.getItemFrame(1);

                count.gameObject.SetActive(false);
                star.gameObject.SetActive(true);
                star.sprite = s_Instance.getHeroGradeIcon(s_Instance.m_protoDataMgr.heroElementDic[vnum].startGrade);
                break;

            // Avatars use the hero icon table and show the count only when cnt is positive, for
            // example "x3".
            case eItemKind.Avatar:
                icon.sprite = s_Instance.getHeroIcon(s_Instance.m_protoDataMgr.heroElementDic[vnum].heroIcon);
                frame.gameObject.SetActive(true);
                frame.sprite = s_Instance.getItemFrame(1);
                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}",cnt);
                }

                //아바타는 grade가 없으므로 별표시를 없애준다.
                star.gameObject.SetActive(false);
                break; 

            // Here cnt selects the soul stone frame rather than a quantity, which is why the count
            // label is hidden. The amulet overlay appears only when an Amulet widget was passed
            // and the stone's slot is above 0.
            case eItemKind.SoulStone:
                icon.sprite = s_Instance.getSoulStoneIcon(s_Instance.m_protoDataMgr.soulStoneElementDic[vnum].SoulStoneIcon);                
                frame.gameObject.SetActive(true);
                frame.sprite = s_Instance.getSoulStoneFrame(cnt);

                count.gameObject.SetActive(false);
                star.gameObject.SetActive(true);
                star.sprite = s_Instance.getMonsterGradeIcon(s_Instance.m_protoDataMgr.soulStoneElementDic[vnum].Quality);
                if(Amulet && s_Instance.m_protoDataMgr.soulStoneElementDic[vnum].SoulStoneSlot > 0)
                {
                    Amulet.sprite = s_Instance.getAmuletIcon(s_Instance.m_protoDataMgr.soulStoneElementDic[vnum].SoulStoneSlot);
                    Amulet.gameObject.SetActive(true);
                }
                break;

            case eItemKind.Item:
                //장비 아이템의 경우 등급별 프레임은 장비에서 처리되도록 재정의
                if(!m_protoDataMgr.equipElementDic.ContainsKey(m_protoDataMgr.itemElementDic[vnum].EquipId))
                {
                    icon.sprite = s_Instance.getItemIcon(s_Instance.m_protoDataMgr.itemElementDic[vnum].ItemIcon);
                }
                frame.gameObject.SetActive(false);                
                
                if(cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                }
                // The text is set even when the label is hidden, so cnt 0 leaves "x0" on an
                // inactive label. It uses no digit grouping: 1500 gives "x1500".
                count.text = string.Format("x{0}", cnt);
                

                star.gameObject.SetActive(false);
                break;

            case eItemKind.Gold:
                // Currency-like kinds load a fixed path directly with BundleResources.Load on
                // every call; they do not go through a cache dictionary.
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9999");
                frame.gameObject.SetActive(false);

                if(cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    // Gold has no "x" prefix; "n0" groups digits in the current culture, so 12345
                    // gives "12,345" under an English culture.
                    count.text = string.Format("{0}", cnt.ToString("n0"));
                }
                
                
                star.gameObject.SetActive(false);
                break;

            case eItemKind.Gem:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9998");
                frame.gameObject.SetActive(false);

                if(cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    // The "x" prefix with grouping: 1500 gives "x1,500". The SkillGem and Coin
                    // branches format the same way.
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            case eItemKind.Shoes:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9997");
                frame.gameObject.SetActive(false);

                if(cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            case eItemKind.LordExp:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9996");
                frame.gameObject.SetActive(false);

                if(cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    // Lord experience has neither a prefix nor grouping: 12345 gives "12345".
                    count.text = string.Format("{0}", cnt);
                }

                star.gameObject.SetActive(false);
                break;
            case eItemKind.SkillGem:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9990");
                frame.gameObject.SetActive(false);

                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            //Coin의 경우 Icon,Frame 정보는 기본 재화와 동일하므로 정보 통일화       
            case eItemKind.Coin1:
                // The five coin kinds differ only in their fixed icon path; frame, count and star
                // are handled as for gems.
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9995"); 
                frame.gameObject.SetActive(false);

                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            case eItemKind.Coin2:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9994"); 
                frame.gameObject.SetActive(false);

                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            case eItemKind.Coin3:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9993"); 
                frame.gameObject.SetActive(false);

                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            case eItemKind.Coin4:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9992"); 
                frame.gameObject.SetActive(false);

                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            case eItemKind.Coin5:
                icon.sprite = BundleResources.Load<Sprite>("Texture/ItemIcon/9991"); 
                frame.gameObject.SetActive(false);

                if (cnt <= 0)
                {
                    count.gameObject.SetActive(false);
                }
                else
                {
                    count.gameObject.SetActive(true);
                    count.text = string.Format("x{0}", cnt.ToString("n0"));
                }

                star.gameObject.SetActive(false);
                break;

            // Unlisted kinds get no further changes, so the icon stays active with whatever sprite
            // it had before.
            default:
                break;
        }
    }
    #endregion
}
