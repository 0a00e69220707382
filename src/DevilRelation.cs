/// <summary>
/// Devil 종족 관계.
/// </summary>
[System.Serializable]
public class DevilRelation : RaceRelations
{
	DevilRelation() : base(eHeroRace.Devil)
	{
	}

	public static RaceRelations CastBuffTo(CharObj target)
	{
		return CastBuffTo(target, new DevilRelation());
	}
}
