/*
 * Transfer form of ArenaStory, holding flat owner, id and lord fields plus a list of hero DTOs.
 * The constructor copies the scalars and converts each entry of heroListTarget into an
 * ArenaStoryHeroDTO, keeping the order. getLog reports only the scalar fields, not the heroes.
 */
using System.Collections.Generic;
using Locus.NetMessage;

namespace ArenaSystem
{
	/// <summary>
	/// Arena Story Mode에 관련된 Main 정보
	/// </summary>
	public class ArenaStoryDTO
	{
		public ArenaStoryDTO() { }

		public ArenaStoryDTO(ArenaStory arena)
		{
			OwnerId = arena.OwnerId;
			Id = arena.Id;
			PlayerName = arena.PlayerName;
			LordLevel = arena.LordLevel;
			LordIcon = arena.LordIcon;
			BattlePower = arena.BattlePower;

			// Built fresh so the DTO holds its own converted list, independent of the source
			// record.
			heroList = new List<ArenaStoryHeroDTO>();
			for (int i = 0; i < arena.heroListTarget.Count; i++)
			{
				heroList.Add(new ArenaStoryHeroDTO(arena.heroListTarget[i]));
			}
		}

		[LidParam]
		public virtual long OwnerId { get; set; }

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

		[LidParam]
		public virtual List<ArenaStoryHeroDTO> heroList { get; set; }

		public virtual string getLog()
		{
			return string.Format("ArenaStoryDTO getLog. OwnerId:{0}\r\nId:{1},PlayerName:{2},LordLevel:{3},LordIcon:{4},BattlePower:{5}", OwnerId, Id, PlayerName, LordLevel, LordIcon, BattlePower);
		}

	}
}
