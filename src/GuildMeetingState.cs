/// <summary>
/// Results of S_New.GetStateJoinMeeting: -1 for a non-member, 0 when the member may still attend,
/// 1 once attended.
/// </summary>
public enum GuildMeetingState
{
    Impossile = -1,
    Over = 1,
}
