using System;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// 스토리 모드에서 사용하는 Hero 정보
	/// </summary>
	[Serializable]
	public class ArenaStoryHero : ArenaStoryHeroBase
	{
		public ArenaStoryHero() { }

		public ArenaStoryHero(ArenaStoryHeroBase item)
			: base(item)
		{
		}

		[LidParam]
		public virtual long OwnerId { get; set; }

		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			// A safe cast, so passing any other type yields null and returns false.
			var item = obj as ArenaStoryHero;

			if (item == null)
			{
				return false;
			}
			// The key is OwnerId, Id and Slot; stats and skills are not compared.
			if (OwnerId == item.OwnerId && Id == item.Id && Slot == item.Slot)
			{
				return true; ;
			}

			return false;
		}

		public override int GetHashCode()
		{
			return (OwnerId + "|" + Id + "|" + Slot).GetHashCode();
		}

	}
}
