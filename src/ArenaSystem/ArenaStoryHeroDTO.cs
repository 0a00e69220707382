/*
 * Transfer form of a story hero. It carries identity, location number, hero id, grade, upgrade,
 * level, battle power and skills, but none of the combat stats. The HeroSkill0 to HeroSkill4
 * accessors behave like those on ArenaStoryHeroBase: missing entries read as 1, and writes past
 * the end pad the list.
 */
using System.Collections.Generic;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 스토리 모드에서 사용하는 Hero DTO
	/// </summary>
	public class ArenaStoryHeroDTO
	{
		public ArenaStoryHeroDTO() { }

		public ArenaStoryHeroDTO(ArenaStoryHero arena)
		{
			Id = arena.Id;
			Slot = arena.Slot;
			LocNo = arena.LocNo;
			HeroId = arena.HeroId;
			HeroGrade = arena.HeroGrade;
			HeroUpGrade = arena.HeroUpGrade;
			HeroLevel = arena.HeroLevel;
			BattlePower = arena.BattlePower;
			// Copies the skill list so the DTO and the source hero do not share it.
			HeroSkill = new List<short>(arena.HeroSkill);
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
		public virtual List<short> HeroSkill { get; set; }

		/// <summary>
		/// Reads index 0 of HeroSkill, or 1 when the list is null or empty.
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

		private short GetData(int idx)
		{
			if (HeroSkill != null && HeroSkill.Count > idx)
			{
				return HeroSkill[idx];
			}
			return 1;
		}

		/// <summary>
		/// A null list is created on first write.
		/// </summary>
		private void SetData(int idx, short val)
		{
			if (HeroSkill == null)
			{
				HeroSkill = new List<short>();
			}

			// For a write past the end, a 0 is ignored. Any other value is placed at idx after
			// padding the gap with 1s. For example, an empty list with idx 2 and val 5 becomes [1,
			// 1, 5].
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
	}
}
