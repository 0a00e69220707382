/// <summary>
/// 친구 결과 코드, read by EpicTales.FriendErrorCheck from an sbyte: the names its checks give to
/// FriendSystem.FriendErrorCode's numbers (0, 1 to 15 and 125, as its log lines give them).
/// </summary>
public enum FriendRetCode_E
{
    RC_Success = (int)FriendSystem.FriendErrorCode.Ok,
    RC_Aleady_Friend = (int)FriendSystem.FriendErrorCode.AlreadyFriend,
    RC_Not_Exist_Friend = (int)FriendSystem.FriendErrorCode.NotFriend,
    RC_Not_Exist_Req_Friend = (int)FriendSystem.FriendErrorCode.NotReqFriend,
    RC_Disposal_Friend_Over = (int)FriendSystem.FriendErrorCode.MaxDelCount,
    RC_Cant_Respond_Server = (int)FriendSystem.FriendErrorCode.CantDoItForMe,
    RC_No_Exist_Info = (int)FriendSystem.FriendErrorCode.NotExist,
    RC_Diff_Friend_Kind = (int)FriendSystem.FriendErrorCode.AlreadyHave,
    RC_Mine_Full_List = (int)FriendSystem.FriendErrorCode.MaxFriendMine,
    RC_Relative_User_Full_List = (int)FriendSystem.FriendErrorCode.MaxFriendOthers,
    RC_Send_Present = (int)FriendSystem.FriendErrorCode.AlreadyDeleted,
    RC_Not_Recv_Present = (int)FriendSystem.FriendErrorCode.TakeGiftFail,
    RC_Mine_Full_Req_List = (int)FriendSystem.FriendErrorCode.MaxRequestFriend,
    RC_Aleady_Send_Present = (int)FriendSystem.FriendErrorCode.TooShortTerm,
    RC_Not_Exist_Present = (int)FriendSystem.FriendErrorCode.NotExistGift,
    RC_Limit_FriendPoint = (int)FriendSystem.FriendErrorCode.MaxFriendShip,
    RC_Expired_Time = (int)FriendSystem.FriendErrorCode.None,
}
