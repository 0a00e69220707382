/*
 * Holds one hero of an arena line-up with its stats and skill list for network transfer.
 * NetSerializers writes only the [LidParam] members, so HeroSkill0 to HeroSkill4 never go on the
 * wire and are recomputed from HeroSkill on the receiving side.
 */
using System;
using System.Collections.Generic;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 아레나에서 사용하는 Hero 정보. LocNo is the hero's place in the line-up.
	/// </summary>
	[Serializable]
	public class ArenaHero : BaseDBInfo
	{
		/// <summary>
		/// NetSerializers.CreateInstance runs this constructor when reading, so these defaults hold
		/// until the wire values overwrite them; the empty list keeps HeroSkill from being null on
		/// a hero built locally.
		/// </summary>
		public ArenaHero()
		{
			HeroLevel = 1;
			HeroGrade = 1;
			HeroSkill = new List<short>();
		}

		[LidParam]
		public virtual long Id { get; set; }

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

		/// <summary>
		/// Can arrive as null when the sender wrote a count of -1; GetData tolerates that.
		/// </summary>
		[LidParam]
		public virtual List<short> HeroSkill { get; set; }

		/// <summary>
		/// HeroSkill0 to HeroSkill4 read the first five entries of HeroSkill; a missing one reads as 1.
		/// </summary>
		public virtual short HeroSkill0
		{
			get { return GetData(0); }
		}

		public virtual short HeroSkill1
		{
			get { return GetData(1); }
		}

		public virtual short HeroSkill2
		{
			get { return GetData(2); }
		}

		public virtual short HeroSkill3
		{
			get { return GetData(3); }
		}

		public virtual short HeroSkill4
		{
			get { return GetData(4); }
		}

		/// <summary>
		/// Example: with HeroSkill {12, 30}, HeroSkill1 returns 30 and HeroSkill3 returns 1, since
		/// index 3 is past Count.
		/// </summary>
		private short GetData(int idx)
		{
			if (HeroSkill != null && HeroSkill.Count > idx)
			{
				return HeroSkill[idx];
			}
			return 1;
		}
	}
}
