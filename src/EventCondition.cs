/// <summary>
/// A tutorial id (a bit of the saved tutorial flags, 0 to 63) as the abyss menus pass it, cast
/// from the id's number.
/// </summary>
public enum EventCondition
{
}
