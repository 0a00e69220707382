/// <summary>
/// Who a chat user is, as the chat server is told on joining (see SerializersChat).
/// </summary>
public class ChatUserInfo
{
    public ChatUserInfo(long id, string userName, string lang, string playerName)
    {
        Id = id;
        UserName = userName;
        Lang = lang;
        PlayerName = playerName;
    }

    public long Id { get; set; }
    public string UserName { get; set; }
    public string Lang { get; set; }
    public string PlayerName { get; set; }
}
