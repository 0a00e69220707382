/// <summary>
/// Marks the type as serializable, so serializers can store its public fields.
/// </summary>
[System.Serializable]
public class ShopReward 
{
    public int Vnum;
    public int Cnt;
    public int HeroPiece;
    public int TotalHeroPiece;
    public bool bHaveHero;
}
