/*
 * Per-slot hero record for arena story mode. It holds identity (record Id and Slot), hero id,
 * grade, level, battle power, combat stats and a list of skill values. HeroSkill0 to HeroSkill4
 * expose the first five list entries as fixed properties through GetData and SetData. Those
 * helpers treat missing entries as 1 and grow the list on write. Equality and hashing use only Id
 * and Slot, so two heroes in the same slot of the same record compare equal whatever their stats.
 * The copy constructor copies every field and takes its own copy of the skill list.
 */
using System;
using System.Collections.Generic;
using Locus.NetMessage;

namespace ArenaSystem
{
    /// <summary>
    /// 스토리 mode에서 사용하는 Hero 정보(Base)
    /// </summary>
    [Serializable]
    public class ArenaStoryHeroBase : BaseDBInfo
    {
        public ArenaStoryHeroBase()
        {
            // Defaults for a new hero: level 1, grade 1 and an empty skill list.
            HeroLevel = 1;
            HeroGrade = 1;
            HeroSkill = new List<short>();
        }

        public ArenaStoryHeroBase(ArenaStoryHeroBase item)
            : this()
        {
            Id = item.Id;
            Slot = item.Slot;
            LocNo = item.LocNo;
            HeroId = item.HeroId;
            HeroGrade = item.HeroGrade;
            HeroUpGrade = item.HeroUpGrade;
            HeroLevel = item.HeroLevel;
            BattlePower = item.BattlePower;

            HitPoint = item.HitPoint;
            AttackDamage = item.AttackDamage;
            AbilityPower = item.AbilityPower;
            Armor = item.Armor;
            Resistance = item.Resistance;
            CriticalChance = item.CriticalChance;
            CriticalDamage = item.CriticalDamage;
            ArmorPenetration = item.ArmorPenetration;
            ResistReduction = item.ResistReduction;
            HPRecovery = item.HPRecovery;
            MPRecovery = item.MPRecovery;
            HPSteal = item.HPSteal;
            HPGrow = item.HPGrow;
            Dodge = item.Dodge;
            Hit = item.Hit;
            // A new list, so editing this hero's skills leaves the source hero's list unchanged.
            HeroSkill = new List<short>(item.HeroSkill);
        }

        public ArenaStoryHeroBase(long id, byte slot)
            : this()
        {
            Id = id;
            Slot = slot;
        }


        [LidParam]
        public virtual long Id { get; set; }

        [LidParam]
        public virtual byte Slot { get; set; }

        [LidParam]
        public virtual byte LocNo { get; set; }

        [LidParam]
        public virtual short HeroId { get; set; }

        [LidParam]
        public virtual byte HeroGrade { get; set; }

        [LidParam]
        public virtual byte HeroUpGrade { get; set; }

        [LidParam]
        public virtual short HeroLevel { get; set; }

        [LidParam]
        public virtual int BattlePower { get; set; }

        [LidParam]
        public virtual float HitPoint { get; set; }

        [LidParam]
        public virtual float AttackDamage { get; set; }

        [LidParam]
        public virtual float AbilityPower { get; set; }

        [LidParam]
        public virtual float Armor { get; set; }

        [LidParam]
        public virtual float Resistance { get; set; }

        [LidParam]
        public virtual float CriticalChance { get; set; }

        [LidParam]
        public virtual float CriticalDamage { get; set; }

        [LidParam]
        public virtual float ArmorPenetration { get; set; }

        [LidParam]
        public virtual float ResistReduction { get; set; }

        [LidParam]
        public virtual float HPRecovery { get; set; }

        [LidParam]
        public virtual float MPRecovery { get; set; }

        [LidParam]
        public virtual float HPSteal { get; set; }

        [LidParam]
        public virtual float HPGrow { get; set; }

        [LidParam]
        public virtual float Dodge { get; set; }

        [LidParam]
        public virtual float Hit { get; set; }

        [LidParam]
        public virtual List<short> HeroSkill { get; set; }

        /// <summary>
        /// A fixed-index view of HeroSkill. Reading an index the list does not reach returns 1.
        /// </summary>
        public virtual short HeroSkill0
        {
            get { return GetData(0); }
            set { SetData(0, value); }
        }

        public virtual short HeroSkill1
        {
            get { return GetData(1); }
            set { SetData(1, value); }
        }

        public virtual short HeroSkill2
        {
            get { return GetData(2); }
            set { SetData(2, value); }
        }

        public virtual short HeroSkill3
        {
            get { return GetData(3); }
            set { SetData(3, value); }
        }

        public virtual short HeroSkill4
        {
            get { return GetData(4); }
            set { SetData(4, value); }
        }

        /// <summary>
        /// A null or too-short list yields 1. For example, with two entries, index 4 reads as 1.
        /// </summary>
        private short GetData(int idx)
        {
            if (HeroSkill != null && HeroSkill.Count > idx)
            {
                return HeroSkill[idx];
            }
            return 1;
        }

        private void SetData(int idx, short val)
        {
            if (HeroSkill == null)
            {
                HeroSkill = new List<short>();
            }

            // When writing past the end, a 0 is dropped and the list is left unchanged. Otherwise,
            // gaps are padded with 1s and val lands exactly at idx. For example, with Count 1, idx
            // 3 and val 7, the method adds 1 at indexes 1 and 2, then 7 at index 3, giving Count
            // 4.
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
                // In-range writes always overwrite, including with 0.
                HeroSkill[idx] = val;
            }
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }
            var item = (ArenaStoryHeroBase)obj;

            if (item == null)
            {
                return false;
            }
            if (Id == item.Id && Slot == item.Slot)
            {
                return true; ;
            }

            return false;
        }

        public override int GetHashCode()
        {
            // For example, Id 12 and Slot 3 hash the string "12|3", the same fields Equals
            // compares.
            return (Id + "|" + Slot).GetHashCode();
        }

        /// <summary>
        /// 실행 결과 로그에 대한 관리
        /// </summary>
        /// <returns>로그에 출력할 스트링</returns>
        public virtual string getLog()
        {
            // Produces the slot, then the hero id, then grade, upgrade, level, power and five
            // combat stats separated by spaces.
            return string.Format("{0}-HeroId:{1},{2} {3} {4} {5} {6} {7} {8} {9} {10}",
                                 Slot,
                                 HeroId,
                                 HeroGrade,
                                 HeroUpGrade,
                                 HeroLevel,
                                 BattlePower,
                                 HitPoint,
                                 AttackDamage,
                                 AbilityPower,
                                 Armor,
                                 Resistance);
        }
    }
}
