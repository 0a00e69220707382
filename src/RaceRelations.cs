/// <summary>
/// 종족 관계. Each race's relation is put on its characters when they start in battle.
/// </summary>
[System.Serializable]
public class RaceRelations
{
	public eHeroRace race;

	protected RaceRelations(eHeroRace _race)
	{
		race = _race;
	}

	protected static RaceRelations CastBuffTo(CharObj target, RaceRelations relation)
	{
		target.raceRelation = relation;
		return relation;
	}
}
