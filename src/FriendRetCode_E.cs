/// <summary>
/// 친구 결과 코드, read by EpicTales.FriendErrorCheck from an sbyte. The numbers are the ones its
/// log lines give: RC_Success 0, RC_Aleady_Friend to RC_Limit_FriendPoint 1 to 15, RC_Expired_Time
/// 125.
/// </summary>
public enum FriendRetCode_E
{
    RC_Success = 0,
    RC_Aleady_Friend = 1,
    RC_Not_Exist_Friend = 2,
    RC_Not_Exist_Req_Friend = 3,
    RC_Disposal_Friend_Over = 4,
    RC_Cant_Respond_Server = 5,
    RC_No_Exist_Info = 6,
    RC_Diff_Friend_Kind = 7,
    RC_Mine_Full_List = 8,
    RC_Relative_User_Full_List = 9,
    RC_Send_Present = 10,
    RC_Not_Recv_Present = 11,
    RC_Mine_Full_Req_List = 12,
    RC_Aleady_Send_Present = 13,
    RC_Not_Exist_Present = 14,
    RC_Limit_FriendPoint = 15,
    RC_Expired_Time = 125,
}
