/*
 * Friend record types built on FriendBase, each with a copy constructor that runs copy. ReqFriend
 * adds nothing of its own. MyFriend adds two LidParam timestamps, each backed by a public
 * underscore property, whose reads and writes both pass through DateUtil.CheckDate.
 */
using UnityEngine;
using System;
using Common.Util;


using Locus.NetMessage;

namespace FriendSystem
{
    public class ReqFriend : FriendBase
    {
        public ReqFriend()
        {

        }

        public ReqFriend(long Id, long fId) : base(Id, fId)
        {

        }

        public ReqFriend(FriendBase reqFriend)
        {
            copy(reqFriend);
        }



    }

    public class MyFriend : FriendBase
    {
        public MyFriend()
        {

        }

        public MyFriend(long Id, long fId) : base(Id, fId)
        {

        }

        public MyFriend(FriendBase reqFriend)
        {
            copy(reqFriend);
        }

        [LidParam]
        public virtual DateTime useTime//for lossless serialize time 
        {
            get
            {
                return DateUtil.CheckDate(_useTime);
            }
            set
            {
                _useTime = DateUtil.CheckDate(value);
            }
        }
        public virtual DateTime _useTime { get; set; }


        [LidParam]
        public virtual DateTime sendTime//for lossless serialize time 
        {
            get
            {
                return DateUtil.CheckDate(_sendTime);
            }
            set
            {
                _sendTime = DateUtil.CheckDate(value);
            }
        }
        public virtual DateTime _sendTime { get; set; }


        /// <summary>
        /// Copies the base fields, then the two timestamps only when the source is a MyFriend; a
        /// null source changes nothing.
        /// </summary>
        public override void copy(FriendBase theFriend)
        {
            if (theFriend == null)
            {
                return;
            }
            base.copy(theFriend);

            MyFriend mFriend = theFriend as MyFriend;
            if (mFriend != null)
            {
                useTime = mFriend.useTime;
                sendTime = mFriend.sendTime;
            }
        }






    }



}
