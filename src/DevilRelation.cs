/// <summary>
/// Devil 종족 관계.
/// </summary>
[System.Serializable]
public class DevilRelation : RaceRelations
{
	public static RaceRelations CastBuffTo(CharObj target)
	{
		return CastBuffTo(target, new DevilRelation());
	}
}
