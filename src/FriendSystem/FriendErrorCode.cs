/*
 * Friend error codes: Ok is 0, the friend and gift failures run from AlreadyFriend 1 to
 * SendGiftFail 16 in declaration order, the server-side codes jump to 102, 103 and 104, and None
 * is 125.
 */
namespace FriendSystem
{
    /// <summary>
    /// 친구 관련 에러코드
    /// </summary>
    public enum FriendErrorCode
    {
        Ok = 0,

        AlreadyFriend,

        NotFriend,

        NotReqFriend,

        MaxDelCount,

        CantDoItForMe,

        NotExist,

        AlreadyHave,

        MaxFriendMine,

        MaxFriendOthers,

        AlreadyDeleted,

        TakeGiftFail,

        MaxRequestFriend,

        TooShortTerm,

        NotExistGift,

        MaxFriendShip,

        SendGiftFail,

        // DB Error
        DBError = 102,

        ServerError = 103,

        InitRestart = 104,

        None = 125,
    }
}
