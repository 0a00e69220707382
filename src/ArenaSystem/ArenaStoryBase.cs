/*
 * Core arena-story record holding the lord's name, level, icon, total battle power and a
 * slot-ordered list of heroes. AddArenaStoryHero stamps a hero with the record Id and the next
 * slot number, and caps the list at six. SetArenaStoryHero and GetArenaStoryHero then address
 * heroes by slot index and reject slots past the end. SumBattlePower recomputes the stored
 * BattlePower from the heroes. The DTO constructor copies the scalar fields only, leaving the hero
 * list empty.
 */
using System;
using System.Collections.Generic;
using Locus.NetMessage;
using Common.Database.Vo;

namespace ArenaSystem
{
	/// <summary>
	/// Arena Story Mode에 관련된 Main 정보(Base)
	/// </summary>
	[Serializable]
	public class ArenaStoryBase : SyncInfo
	{
		public ArenaStoryBase()
		{
			heroList = new List<ArenaStoryHeroBase>();
		}

		public ArenaStoryBase(long id)
			: this()
		{
			Id = id;
		}

		public ArenaStoryBase(ArenaStoryDTO arena)
			: this()
		{
			Id = arena.Id;
			PlayerName = arena.PlayerName;
			LordLevel = arena.LordLevel;
			LordIcon = arena.LordIcon;
			BattlePower = arena.BattlePower;
		}

		/// <summary>
		/// This constructor skips the default one. heroList takes whatever the source's getter
		/// returns, which for a plain ArenaStoryBase is the same list object, so both records share
		/// it.
		/// </summary>
		public ArenaStoryBase(ArenaStoryBase arena)
		{
			Id = arena.Id;
			PlayerName = arena.PlayerName;
			LordLevel = arena.LordLevel;
			LordIcon = arena.LordIcon;
			BattlePower = arena.BattlePower;
			heroList = arena.heroList;
		}

		[LidParam]
		public virtual long Id { get; set; }

		[LidParam]
		public virtual string PlayerName { get; set; }

		[LidParam]
		public virtual int LordLevel { get; set; }

		[LidParam]
		public virtual int LordIcon { get; set; }

		[LidParam]
		public virtual int BattlePower { get; set; }


		/// <summary>
		/// The getter returns the live list. The setter stores a copy, and null becomes an empty
		/// list.
		/// </summary>
		public virtual IList<ArenaStoryHeroBase> _heroList
		{
			get { return heroList; }
			set
			{
				if (value != null)
				{
					heroList = new List<ArenaStoryHeroBase>(value);
				}
				else
				{
					heroList = new List<ArenaStoryHeroBase>();
				}
			}
		}

		[LidParam]
		public virtual List<ArenaStoryHeroBase> heroList { get; set; }

		public virtual eLanguage lang { get; set; }

		public virtual bool SetArenaStoryHero(ArenaStoryHeroBase hero)
		{
			// The slot must already exist. For example, with three heroes, slot 3 returns false
			// and nothing changes.
			if (heroList.Count <= hero.Slot)
			{
				return false;
			}
			heroList[hero.Slot] = hero;
			return true;
		}

		public virtual ArenaStoryHeroBase GetArenaStoryHero(byte slot)
		{
			if (heroList.Count <= slot)
			{
				return null;
			}
			return heroList[slot];
		}

		public virtual ArenaStoryHeroBase AddArenaStoryHero(ArenaStoryHeroBase hero)
		{
			// Once six heroes are stored, this returns null and leaves the hero untouched.
			if (heroList.Count >= 6)
			{
				return null;
			}
			hero.Id = Id;
			// The slot equals the list position, so later slot lookups can index the list
			// directly.
			hero.Slot = (byte)heroList.Count;
			heroList.Add(hero);
			return hero;
		}

		public virtual void printLog()
		{
			DBG.Log(" --- ArenaStory (" + Id + ") ---");
			DBG.Log("PlayerName : " + PlayerName);
			DBG.Log("LordLevel : " + LordLevel);
			DBG.Log("LordIcon : " + LordIcon);
			if (heroList != null)
			{
				for (int i = 0; i < heroList.Count; i++)
				{
					DBG.Log(heroList[i].getLog());
				}
			}
		}

		/// <summary>
		/// 실행 결과 로그에 대한 관리
		/// </summary>
		public virtual string getLog()
		{
			return string.Format("{0}({1}) Level:{2} Icon:{3}", PlayerName, Id, LordLevel, LordIcon);
		}

		/// <summary>
		/// Hero들의 Battle Power를 합하여 Main에 Set한다
		/// </summary>
		public virtual int SumBattlePower()
		{
			// Overwrites BattlePower with the sum of the hero powers. An empty list yields 0.
			int sum = 0;
			for (int i = 0; i < heroList.Count; i++)
			{
				sum += heroList[i].BattlePower;
			}
			BattlePower = sum;
			return BattlePower;
		}

	}
}
