/// <summary>
/// 종족 관계. Each race's relation is put on its characters when they start in battle.
/// </summary>
[System.Serializable]
public class RaceRelations
{
	protected static RaceRelations CastBuffTo(CharObj target, RaceRelations relation)
	{
		target.raceRelation = relation;
		return relation;
	}
}
