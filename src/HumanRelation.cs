/// <summary>
/// Human 종족 관계.
/// </summary>
[System.Serializable]
public class HumanRelation : RaceRelations
{
	public static RaceRelations CastBuffTo(CharObj target)
	{
		return CastBuffTo(target, new HumanRelation());
	}
}
