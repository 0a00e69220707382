/// <summary>
/// Maps an item code to its kind. Certain negative codes map to single kinds such as Gold or Coin1,
/// and positive codes fall into ranges whose bounds are excluded. Codes outside every case return
/// None, for example 0, -6, 1000 to 2000, exactly 3000, 4000 to 20000, 60000, 70000, and 80000 or
/// more. By contrast, 2500 gives Avatar and 20001 gives Equip.
/// </summary>
public class TYPE_COMMON
{
    public static eItemKind FindType(int iVnum)
    {
        if (iVnum == -1)
        {
            return eItemKind.Gold;
        }
        else if (iVnum == -2)
        {
            return eItemKind.Gem;
        }
        else if (iVnum == -3)
        {
            return eItemKind.Shoes;
        }
        else if (iVnum == -4)
        {
            return eItemKind.LordExp;
        }
        else if (iVnum == -5)
        {
            return eItemKind.SkillGem;
        }
        else if (iVnum == -10)
        {
            return eItemKind.Coin1;
        }
        else if (iVnum == -11)
        {
            return eItemKind.Coin2;
        }
        else if (iVnum == -12)
        {
            return eItemKind.Coin3;
        }
        else if (iVnum == -13)
        {
            return eItemKind.Coin4;
        }
        else if (iVnum == -14)
        {
            return eItemKind.Coin5;
        }
        else if (iVnum > 0 && iVnum < 1000)
        {
            return eItemKind.Hero;
        }
        else if (iVnum > 2000 && iVnum < 3000)
        {
            return eItemKind.Avatar;
        }
        else if (iVnum > 3000 && iVnum < 4000)
        {
            return eItemKind.Monster;
        }
        else if (iVnum > 20000 && iVnum < 60000)
        {
            return eItemKind.Equip;
        }
        else if (iVnum > 60000 && iVnum < 70000)
        {
            return eItemKind.Item;
        }
        else if (iVnum > 70000 && iVnum < 80000)
        {
            return eItemKind.SoulStone;
        }

        return eItemKind.None;
    }
};
