/*
 * Holds one hero's persisted stats, keeps its five skill levels in a growable list behind
 * fixed-slot properties, and raises the hero's level from experience under caps set by
 * transcendence count and lord level. Heroes compare and hash by Id and HeroId only. They can push
 * their identity and level fields onto an arena hero record and report whether anything changed.
 */
#region using

using System.Collections.Generic;
using Locus.NetMessage;
using System.Security.Cryptography;
using ArenaSystem;

#endregion

// 영웅 정보
public class HeroInfo : BaseDBInfo, IArenaHeroUser
{
    /// <summary>
    /// Leaves HeroSkill null, so every skill slot reads as 1 until one is set.
    /// </summary>
    public HeroInfo()
    {
        this.HeroHp = 100;
        HeroMp = 0;
        HeroTraining = 0;
        TrainingPt = 0;
    }

    public HeroInfo(long Id, short HeroId, byte HeroGrade,
                byte HeroUpGrade, short HeroLevel, int HeroExp,
                byte Absorption, byte Transcendence, int SoulStone, int TranscendenceStone)
    {
        this.Id = Id;
        this.HeroId = HeroId;
        this.HeroGrade = HeroGrade;
        this.HeroUpGrade = HeroUpGrade;
        this.HeroLevel = HeroLevel;
        this.HeroExp = HeroExp;
        this.Absorption = Absorption;
        this.Transcendence = Transcendence;
        // Chained assignment runs from HeroSkill0 outward, so SetData creates the list and appends
        // in order, giving five entries of 1.
        this.HeroSkill4 = this.HeroSkill3 = this.HeroSkill2 = this.HeroSkill1 = this.HeroSkill0 = 1;
        this.SoulStone = SoulStone;
        this.TranscendenceStone = TranscendenceStone;
        this.HeroHp = 100;
        HeroMp = 0;
        HeroTraining = 0;
        TrainingPt = 0;
        UseGoldenIsland = false;
    }

    [LidParam]
    public virtual long Id { get; set; }                 // 영웅아이디   (아이디, 정렬자, 국가 등 구별됨)    필수
    [LidParam]
    public virtual short HeroId { get; set; }            // 영웅아이템 번호
    [LidParam]
    public virtual byte HeroGrade { get; set; }          // 영웅의 등급(공통)
    [LidParam]
    public virtual byte HeroUpGrade { get; set; }        // 개별등급             필수
    [LidParam]
    public virtual short HeroLevel { get; set; }         // 영웅레벨           필수
    [LidParam]
    public virtual int HeroExp { get; set; }             // 영웅경험치 (lord 경험치가 100% , short 넘어감)   필수

    [LidParam]
    public virtual byte Absorption { get; set; }         // 흡수횟수
    [LidParam]
    public virtual byte Transcendence { get; set; }      // 초월횟수

    /// <summary>
    /// Backing store for the HeroSkill0 to HeroSkill4 slots; it may be null or shorter than five,
    /// and missing slots read as 1.
    /// </summary>
    [LidParam]
    public virtual List<short> HeroSkill { get; set; }

    public virtual short HeroSkill0 { get { return GetData(0); } set { SetData(0, value); } }
    public virtual short HeroSkill1 { get { return GetData(1); } set { SetData(1, value); } }
    public virtual short HeroSkill2 { get { return GetData(2); } set { SetData(2, value); } }
    public virtual short HeroSkill3 { get { return GetData(3); } set { SetData(3, value); } }
    public virtual short HeroSkill4 { get { return GetData(4); } set { SetData(4, value); } }

    [LidParam]
    public virtual short HeroHp { get; set; }            // 다음 전투에 적용
    [LidParam]
    public virtual short HeroMp { get; set; }            // 다음 전투에 적용

    [LidParam]
    public virtual int SoulStone { get; set; }           // 현재 영웅 승급 Point
    [LidParam]
    public virtual int TranscendenceStone { get; set; }  // 현재 영웅 초월 Point

    [LidParam]
    public virtual short HeroTraining { get; set; }      // 현재 수련레벨
    [LidParam]
    public virtual short TrainingPt { get; set; }        // 수련에서 영웅 육성 Point

    [LidParam]
    public virtual bool UseGoldenIsland { get; set; }    // 황금섬 버프 사용 여부


    /// <summary>
    /// Returns the stored level at idx, or 1 when the list is null or too short, so a read past the
    /// end gives a default instead of an index error.
    /// </summary>
    private short GetData(int idx)
    {
        if (HeroSkill != null)
        {
            if (HeroSkill.Count > idx)
            {
                return HeroSkill[idx];
            }
        }

        return 1;
    }

    /// <summary>
    /// Writes a slot, creating the list if needed and padding any gap with 1s; for example [5] with
    /// SetData(3, 7) becomes [5, 1, 1, 7]. A 0 for a slot past the end is not stored, so that slot
    /// keeps reading 1.
    /// </summary>
    private void SetData(int idx, short val)
    {
        if (HeroSkill == null)
        {
            HeroSkill = new List<short>();
        }

        if (HeroSkill.Count <= idx)
        {
            if (val == 0)
            {
                return;
            }

            while (HeroSkill.Count <= idx - 1)
            {
                HeroSkill.Add(1);
            }

            HeroSkill.Add(val);
        }
        else
        {
            HeroSkill[idx] = val;
        }
    }

    /// <summary>
    /// Copies Id, HeroId, both grades and level onto the arena hero only where they differ, and
    /// returns true if any copy happened; a BattlePower of 0 also counts as a change even when
    /// nothing was copied.
    /// </summary>
    public virtual bool SyncMyInfoToArenaHero(ArenaSystem.ArenaHero user)
    {
        bool bChange = false;
        if (user.Id != Id)
        {
            user.Id = this.Id;
            bChange = true;
        }

        if (user.HeroId != HeroId)
        {
            user.HeroId = HeroId;
            bChange = true;
        }

        if (user.HeroGrade != HeroGrade)
        {
            user.HeroGrade = HeroGrade;
            bChange = true;
        }

        if (user.HeroUpGrade != HeroUpGrade)
        {
            user.HeroUpGrade = HeroUpGrade;
            bChange = true;
        }

        if (user.HeroLevel != HeroLevel)
        {
            user.HeroLevel = HeroLevel;
            bChange = true;
        }

        if (user.BattlePower == 0)
        {
            bChange = true;
        }

        return bChange;
    }

    public virtual void PrintHeroInfo()
    {
        DBG.Log(" --- HeroInfo --- ");
        DBG.Log("id :" + this.Id);
        DBG.Log("HeroId :" + this.HeroId);
        DBG.Log("HeroGrade :" + this.HeroGrade);
        DBG.Log("HeroUpGrade :" + this.HeroUpGrade);
        DBG.Log("HeroLevel :" + this.HeroLevel);
        DBG.Log("HeroExp :" + this.HeroExp);
        DBG.Log("Absorption :" + this.Absorption);
        DBG.Log("Transcendence :" + this.Transcendence);
        DBG.Log("SoulStone :" + this.SoulStone);
        DBG.Log("TranscendenceStone :" + this.TranscendenceStone);
        DBG.Log("HeroTraining :" + this.HeroTraining);
        DBG.Log("TrainingPt :" + this.TrainingPt);
        DBG.Log("HeroHp :" + this.HeroHp);
        DBG.Log("HeroMp :" + this.HeroMp);
    }

    /// <summary>
    /// Two heroes are equal when both Id and HeroId match; level, grade and the other stats are
    /// ignored.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
            return false;

        HeroInfo result = obj as HeroInfo;
        if (result == null)
            return false;

        if (this.Id == result.Id && this.HeroId == result.HeroId)
            return true;

        return false;
    }

    public override int GetHashCode()
    {
        // Hashes the same two fields joined as a string such as "42|7", so equal heroes always
        // hash alike.
        return (this.Id + "|" + this.HeroId).GetHashCode();
    }

    // 영웅 경험치 증가

    // @return true -> 영웅 레벨업 했음
    // @param  AddExp -> 증가할 경험치
    // @param  LordLevel -> 최대 레벨은 군주 레벨에 따른다. 
    public virtual bool AddHeroExp(int AddExp, int lordLevel)
    {
        int add_exp = AddExp;

        // Zero or negative amounts change nothing and report no level-up.
        if (add_exp <= 0)
            return false;
        int nNeedHeroExp = 0;

        HeroExp += add_exp;

        // Copies the level table from entry 1; index HeroLevel + 1 holds the experience needed to
        // go from HeroLevel to the next level.
        List<int> heroLevelTable = new List<int>(EpicTales.s_Instance.m_protoDataMgr.levelElementDic[1].level);
        bool bLevelUp = false;

        // 영웅 레벨 적정 여부 체크
        while (true)
        {
            // 레벨 상한제헤 걸리면 종료
            if (HeroLevel == Const.c_iMaxLordLevel)
            {
                // At the lord-level constant or the transcendence cap, leftover experience is
                // discarded and the loop ends.
                HeroExp = 0;
                return bLevelUp;
            }

            if (HeroLevel == GetTranscendencMaxLevel())
            {
                HeroExp = 0;
                return bLevelUp;
            }

            // At the cap for the current lord level, experience is clamped to one level's
            // requirement rather than discarded, so it is kept until the cap rises.
            if (HeroLevel == GetRealMaxLevel(lordLevel) && HeroExp >= heroLevelTable[HeroLevel + 1])
            {
                HeroExp = heroLevelTable[HeroLevel + 1];
                return bLevelUp;
            }

            // Otherwise each full requirement buys one level; at level 3 with 250 exp, table[4] =
            // 100 and table[5] = 200 give level 4 with 150 left, then the loop stops since 150 <
            // 200.
            nNeedHeroExp = heroLevelTable[HeroLevel + 1];

            if (HeroExp >= nNeedHeroExp)
            {
                HeroLevel++;
                bLevelUp = true;
                HeroExp -= nNeedHeroExp;
            }
            else
            {
                break;
            }
        } // while

        return bLevelUp;
    }    // AddHeroExp >>



    /// <summary>
    /// With any transcendence the cap is c_iMaxHeroLevel plus 4 per transcendence, limited to
    /// lordLevel. Without it the cap is 15, or lordLevel once the hero is at 15 or above and
    /// lordLevel exceeds 15.
    /// </summary>
    public virtual int GetRealMaxLevel(int lordLevel)
    {
        if (Transcendence > 0)
        {
            int c_transMaxLevel = Const.c_iMaxHeroLevel + (Transcendence * 4);
            if (c_transMaxLevel >= lordLevel)
                return lordLevel;

            return c_transMaxLevel;
        }

        if (HeroLevel >= 15)
        {
            if (lordLevel > 15)
                return lordLevel;

            return 15;
        }


        return 15;
    }

    /// <summary>
    /// Same transcendence cap without the lord-level limit; with Transcendence 0 it equals
    /// c_iMaxHeroLevel.
    /// </summary>
    public virtual int GetTranscendencMaxLevel()
    {
        int c_transMaxLevel = Const.c_iMaxHeroLevel + (Transcendence * 4);

        return c_transMaxLevel;
    }




}
