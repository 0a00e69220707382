/// <summary>
/// Hero start grades; from Hero (5) up a hero uses its own entry's icon and tooltip.
/// </summary>
public enum eHeroGrade
{
    Hero = 5,
}
