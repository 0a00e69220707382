/*
 * Plain data for one friend row, passed to a cell's OnVisible.
 */
using UnityEngine;

public class CooperativeMemberCellInfo 
{
	public FriendSystem.MyFriend 	myFriend;
	public int 						index;
	public FriendSystem.FriendGift	myFriendGift;

	public bool 					bTakeState;
}
