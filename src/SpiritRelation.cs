/// <summary>
/// Spirit 종족 관계.
/// </summary>
[System.Serializable]
public class SpiritRelation : RaceRelations
{
	public static RaceRelations CastBuffTo(CharObj target)
	{
		return CastBuffTo(target, new SpiritRelation());
	}
}
