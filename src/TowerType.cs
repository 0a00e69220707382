/// <summary>
/// Map keys of the towers in ProtoDataMgr.abyssElementDic. The abyss menus index the dictionary
/// with it directly, so it is an int constant.
/// </summary>
public class TowerType
{
    public const int ABYSS = 6001;
}
