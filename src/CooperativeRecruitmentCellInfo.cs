/*
 * Plain data holder pairing a friend request with a boolean flag.
 */
using UnityEngine;

public class CooperativeRecruitmentCellInfo 
{
	public FriendSystem.ReqFriend 	reqFriend;
	public bool 					bRecomCell;
}
