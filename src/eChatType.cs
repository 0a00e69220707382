/// <summary>
/// Byte-backed, so at most 256 kinds; the members run 0 to 10 in declaration order.
/// </summary>
public enum eChatType : byte
{
    // Normal
    Normal,

    // Guild
    Guild,

    // Shout
    Shout,

    // Directed Message
    Tagged,

    // NormalTagged
    NormalTagged,

    // GuildTagged
    GuildTagged,

    GM,

    Notice,

    Maintenance,

    Notify,

    System,
}
