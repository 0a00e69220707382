/// <summary>
/// Beast 종족 관계.
/// </summary>
[System.Serializable]
public class BeastRelation : RaceRelations
{
	BeastRelation() : base(eHeroRace.Beast)
	{
	}

	public static RaceRelations CastBuffTo(CharObj target)
	{
		return CastBuffTo(target, new BeastRelation());
	}
}
