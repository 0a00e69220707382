public enum eItemKind
{
    None,
    Hero,
    Avatar,
    Monster,
    Equip,
    Item,
    SoulStone,
    Gold,
    Gem,
    Shoes,
    LordExp,
    SkillGem,
    FriendShip,
    Coin1,
    Coin2,
    Coin3,    
    Coin4,
    Coin5,
    Point,
    HeroTeam,
    Box,
    Etc,

    /// <summary>
    /// Cash is pinned at 255, which leaves the values between Etc (21) and 255 free for new
    /// kinds.
    /// </summary>
    Cash = 255,
}
//<Summary>
//limitCount 10 이 넘을시 Row 매수를 늘려주셔야 합니다. 
//</Summary>
public enum eItemType 
{
    /// <summary>
    /// Grouped by range: weapons 1-5, armour 11-15, accessories 21-24, then the other types in
    /// hundreds.
    /// </summary>
    None = 0,
    Sword = 1,
    Blunt = 2,
    Bow = 3,
    Wand = 4,
    Stick = 5,
    Helmet = 11,
    Armor = 12,
    Bottom = 13,
    Boots = 14,
    Gloves = 15,
    Necklace = 21,
    Ring = 22,
    Belt = 23,
    Earring = 24,
    LegendEquip = 31,
    ExpMaterial = 100,
    BookPiece = 200,
    EquipUpgradeMaterial = 300,
    Crystal = 400,
    AutoBattleTicket = 500,
    BuyItem = 600,
    RandomSoulStone = 700,
    RandomHero = 800,
	LegendEquipMaterial = 900,
    LegendEquipItem = 1000,
    LegendEquipUpgradeMaterial = 1100,
    RandomItem=1200,
}
