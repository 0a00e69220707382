/// <summary>
/// Beast 종족 관계.
/// </summary>
[System.Serializable]
public class BeastRelation : RaceRelations
{
	public static RaceRelations CastBuffTo(CharObj target)
	{
		return CastBuffTo(target, new BeastRelation());
	}
}
