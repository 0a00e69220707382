/*
 * IUser extended with a bool-returning sync into FriendBase and a sync into FriendGift.
 */
using Common.Database.Vo;

namespace FriendSystem
{
    public interface IFriendUser : IUser
    {
        bool SyncMyInfoToFriend(FriendBase friend);
        
        void SyncMyInfoToFriendGift(FriendGift gift);
    }
}
