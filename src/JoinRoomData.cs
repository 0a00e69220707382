/// <summary>
/// The chat server's answer to joining a room: how it went, the room the user is in, and the room limits.
/// </summary>
public class JoinRoomData
{
    public JoinRoomResult joinRoomResult;
    public int newRoomNumber;
    public int maxChannel;
    public int maxUser;

    public JoinRoomData(JoinRoomResult joinRoomResult, int newRoomNumber, int maxChannel, int maxUser)
    {
        this.joinRoomResult = joinRoomResult;
        this.newRoomNumber = newRoomNumber;
        this.maxChannel = maxChannel;
        this.maxUser = maxUser;
    }
}
