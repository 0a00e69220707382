/*
 * Story-mode arena record that adds an owner id to ArenaStoryBase and keeps its heroes in a typed
 * ArenaStoryHero list. The base heroList property is overridden to read from and write into
 * heroListTarget, so base-class code reaches the heroes through it. Equality and hashing combine
 * OwnerId with Id.
 */
using System;
using System.Collections.Generic;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 스토리 모드의 정보
	/// </summary>
	[Serializable]
	public class ArenaStory : ArenaStoryBase
	{
		public ArenaStory() { }

		public ArenaStory(ArenaStoryDTO arena)
			: base(arena)
		{
			OwnerId = arena.OwnerId;
		}

		/// <summary>
		/// The base copy constructor assigns heroList through the override below, which fills
		/// heroListTarget; this loop then stamps each hero with the new owner id.
		/// </summary>
		public ArenaStory(long ownerId, ArenaStoryBase arena)
			: base(arena)
		{
			OwnerId = ownerId;
			for (int i = 0; i < heroListTarget.Count; i++)
			{
				heroListTarget[i].OwnerId = ownerId;
			}
		}


		[LidParam]
		public virtual long OwnerId { get; set; }

		/// <summary>
		/// The getter creates the list lazily. The setter copies the given sequence, and null
		/// becomes an empty list.
		/// </summary>
		public virtual IList<ArenaStoryHero> _heroListTarget
		{
			get
			{
				if (heroListTarget == null)
				{
					heroListTarget = new List<ArenaStoryHero>();
				}
				return heroListTarget;
			}
			set
			{
				if (value != null)
				{
					heroListTarget = new List<ArenaStoryHero>(value);
				}
				else
				{
					heroListTarget = new List<ArenaStoryHero>();
				}
			}
		}

		[LidParam]
		public virtual List<ArenaStoryHero> heroListTarget { get; set; }

		[LidParam]
		public override List<ArenaStoryHeroBase> heroList
		{
			get
			{
				List<ArenaStoryHeroBase> t = new List<ArenaStoryHeroBase>();
				if (heroListTarget != null)
				{
					for (int i = 0; i < heroListTarget.Count; i++)
					{
						t.Add(heroListTarget[i]);
					}
				}
				return t;
			}
			set
			{
				if (value == null)
				{
					heroListTarget = null;
					return;
				}

				heroListTarget = new List<ArenaStoryHero>();
				foreach (var i in value)
				{
					ArenaStoryHero target = i as ArenaStoryHero;
					if (target != null)
					{
						heroListTarget.Add(target);
					}
					else
					{
						target = new ArenaStoryHero(i);
						heroListTarget.Add(target);
					}
					target.Id = Id;
				}
			}
		}

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			var item = obj as ArenaStory;

			if (item == null)
			{
				return false;
			}
			if (OwnerId == item.OwnerId && Id == item.Id)
			{
				return true; ;
			}

			return false;
		}

		public override int GetHashCode()
		{
			// For example, OwnerId 5 and Id 12 hash the string "5|12", matching the two fields
			// Equals compares.
			return (OwnerId + "|" + Id).GetHashCode();
		}
	}
}
