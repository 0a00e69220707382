/// <summary>
/// Four button click sound kinds, numbered 0 to 3 by order.
/// </summary>
public enum eButtonSoundType
{
    DefaultClick,
    InventoryClick,
    MainButtonClick,
    MainButtonClick2
}
