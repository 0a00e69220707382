using Locus.NetMessage;
using System;
using System.Collections.Generic;

namespace GuildSystem
{
    public class GuildReward : SyncInfo
    {
        public GuildReward()
        {
            // Created here so soulStoneInfo is never null on a freshly built reward.
            soulStoneInfo = new SvrSoulStone();
        }
        /// <summary>
        /// 보상
        /// </summary>
        [LidParam]
        public virtual int itemVnum { get; set; }
        /// <summary>
        /// 보상 수량,
        /// Type이 Soulstone일 경우 grade 정보,
        /// Type이 LordIcon일 경우 서브타입에 셋  1.Stand 2.Cavalry 3.Agri 4.Industry 5.Trade 6.Academics 7.Arts 8.Army 9.Religion 10.Peaceful
        /// </summary>
        [LidParam]
        public virtual int itemCnt { get; set; }
        [LidParam]
        public virtual SvrSoulStone soulStoneInfo { get; set; }

        public virtual string getLog()
        {
            // Logs only vnum and count; soulStoneInfo is left out.
            return string.Format("vnum:{0} cnt:{1}", itemVnum, itemCnt);
        }
    }

    public class GuildUserInfo : SyncInfo
    {
        public GuildUserInfo()
        {
            // Goes through the ConTime setter, so even the default join time is normalised.
            ConTime = DateTime.UtcNow;
            reqJoinGuildDic = new Dictionary<int, Guild>();
        }

        /// <summary>
        /// 길드원 ID(SvrPlayer.Id)
        /// </summary>
        [LidParam]
        public virtual long Id { get; set; }
        /// <summary>
        /// 가입 길드 ID(Guild.GId)
        /// </summary>
        [LidParam]
        public virtual int GId { get; set; }

        /// <summary>
        /// 길드원 닉네임
        /// </summary>
        [LidParam]
        public virtual string PlayerName { get; set; }

        /// <summary>
        /// 길드 이름, client 연산을 위한 임시 변수
        /// </summary>
        public virtual string GName { get; set; }

        /// <summary>
        /// 길드원 레벨
        /// </summary>
        [LidParam]
        public virtual int LordLevel { get; set; }
        /// <summary>
        /// 길드원 봉신 아이콘
        /// </summary>
        [LidParam]
        public virtual int LordIcon { get; set; }

        /// <summary>
        /// 길드 가입 날짜
        /// </summary>
        [LidParam]
        public virtual DateTime ConTime
        {
            get
            {
                // Normalised on both set and get, so the backing property already holds the
                // CheckDate result.
                return Common.Util.DateUtil.CheckDate(_conTime, false);
            }
            set
            {
                _conTime = Common.Util.DateUtil.CheckDate(value, false);
            }
        }
        public virtual DateTime _conTime { get; set; }

        /// <summary>
        /// 길드 회의 참가 날짜
        /// </summary>
        [LidParam]
        public virtual DateTime MeetingTime
        {
            get
            {
                return Common.Util.DateUtil.CheckDate(_MeetingTime, false);
            }
            set
            {
                _MeetingTime = Common.Util.DateUtil.CheckDate(value, false);
            }
        }
        public virtual DateTime _MeetingTime { get; set; }

        /// <summary>
        /// 길드 출석 날짜
        /// </summary>
        [LidParam]
        public virtual DateTime AttendTime
        {
            get
            {
                return Common.Util.DateUtil.CheckDate(_AttendTime, false);
            }
            set
            {
                _AttendTime = Common.Util.DateUtil.CheckDate(value, false);
            }
        }
        public virtual DateTime _AttendTime { get; set; }

        /// <summary>
        /// 길드출석 보상 체크
        /// </summary>
        [LidParam]
        public virtual byte AttendReward { get; set; }

        /// <summary>
        /// 길드 기여금
        /// </summary>
        [LidParam]
        public virtual int GMoney { get; set; }

        public virtual Dictionary<int, Guild> reqJoinGuildDic { get; set; }     // 보호(외부에 공개해선 안됨)

        public virtual void printLog()
        {
        }

        /// <summary>
        /// SetGuildSyncDelegate을 호출하여 delegate로 넘긴 값을 client에서 응용하여 사용.
        /// </summary>
        /// <param name="syncFunc">
        /// 3가지 경우
        /// 1. apply(반려), confirm(수락) 시 :: reqMemeber 중 내 정보가 있다면 내 reqMemberDic정보를 초기화하는 값을 넘김 (reqJoinGuildDic.Clear(); return true;)
        /// 2. ReqRefuseMember(가입 신청 반려), ReqUpdateReqGuildMember(길드 가입 신청 리스트) 시 :: reqMemeber 중 내 정보가 없다면 내 reqMemberDic정보를 등록데이터로 초기화하는 값을 넘김
        /// 3. 2번과 1번 케이스 모두 해당함.
        ///     1,2번 둘 다 SetGuildSyncDelegate가 get으로만 세팅되어있고, set은 리턴받은 SetGuildSyncDelegate를 set.
        /// </param>
        public virtual bool SetGuildSyncDelegate(Func<GuildUserInfo, bool> syncFunc)
        {
            // Hands this object to the callback and returns its result; any change to
            // reqJoinGuildDic happens inside the callback, not here.
            return syncFunc(this);
        }
        /// <summary>
        /// 길드 가입 여부를 확인하는 함수
        /// </summary>
        /// <returns>
        /// true  : 가입 길드 O
        /// false : 가입 길드 X
        /// </returns>
        public virtual bool IsJoinGuild()
        {
            // A GId of 0 means no guild; any other value, negative included, counts as joined.
            if (GId == 0) { return false; }
            else { return true; }
        }

        public virtual GuildUserInfoDTO MakeGuildUserInfoDTO()
        {
            // Copies only name, icon and level; the DTO has no Id, so attend and meeting lists
            // cannot be matched back to members by it.
            return new GuildUserInfoDTO()
            {
                PlayerName = PlayerName,
                LordIcon = LordIcon,
                LordLevel = LordLevel
            };
        }
    }

    public class Guild : SyncInfo
    {
        public Guild()
        {
            GLevel = 1;
            AutoJoin = true;
            MemberDic = new Dictionary<long, GuildUserInfo>();
            ReqMemberDic = new Dictionary<long, GuildUserInfo>();
            LeaveMemberTickDic = new Dictionary<long, long>();
            AttendPlayer = new List<GuildUserInfoDTO>();
            MeetingPlayer = new List<GuildUserInfoDTO>();
            // The member serial starts at 1 while the request serial stays 0; GLevel starts at 1
            // and AutoJoin at true.
            serialUpdateGuildMember = 1;
        }
        /// <summary>
        /// Chains to the default constructor first, so collections and defaults exist before the
        /// arguments overwrite AutoJoin and the rest.
        /// </summary>
        public Guild(string GName, short GMark, bool AutoJoin, int JoinLevel, long MasterId) : this()
        {
            this.GName = GName;
            this.GMark = GMark;
            this.AutoJoin = AutoJoin;
            this.JoinLevel = JoinLevel;
            this.MasterId = MasterId;
        }

        /// <summary>
        /// 길드 ID
        /// </summary>
        [LidParam]
        public virtual int GId { get; set; }
        /// <summary>
        /// 길드 이름
        /// </summary>
        [LidParam]
        public virtual string GName { get; set; }

        /// <summary>
        /// 길드 마크
        /// </summary>
        [LidParam]
        public virtual short GMark { get; set; }
        /// <summary>
        /// 길드 레벨
        /// </summary>
        [LidParam]
        public virtual short GLevel { get; set; }
        /// <summary>
        /// 길드 경험치
        /// </summary>
        [LidParam]
        public virtual int GPoint { get; set; }
        /// <summary>
        /// 길드 공지
        /// </summary>
        [LidParam]
        public virtual string Notice { get; set; }
        /// <summary>
        /// 길드 자동 가입 여부
        /// </summary>
        [LidParam]
        public virtual bool AutoJoin { get; set; }
        /// <summary>
        /// 길드 가입 조건 (10, 15, 20, 25)
        /// </summary>
        [LidParam]
        public virtual int JoinLevel { get; set; }
        /// <summary>
        /// 길드장 ID(SvrPlayer.Id)
        /// </summary>
        [LidParam]
        public virtual long MasterId { get; set; }
        /// <summary>
        /// 길드장 관리 퇴장 기간 동안 부길드장
        /// </summary>
        public virtual long RMasterId { get; set; }
        /// <summary>
        /// 길드 삭제 여부
        /// </summary>
        public virtual bool Deleted { get; set; }
        /// <summary>
        /// 길드원 정보 serial값
        /// </summary>
        public virtual int serialUpdateGuildMember { get; set; }
        /// <summary>
        /// 길드원 신청 정보 serial값
        /// </summary>
        public virtual int serialUpdateReqGuildMember { get; set; }
        /// <summary>
        /// 길드 회의 참가 처리시간 (체크시간)
        /// </summary>
        [LidParam]
        public virtual DateTime MeetingTime
        {
            get
            {
                // Both get and set pass through CheckDate with true, while member times use false,
                // so the stored and returned values are both normalised before the equality checks
                // above.
                return Common.Util.DateUtil.CheckDate(_MeetingTime, true);
            }
            set
            {
                _MeetingTime = Common.Util.DateUtil.CheckDate(value, true);
            }
        }
        public virtual DateTime _MeetingTime { get; set; }
        /// <summary>
        /// 길드 출석 처리시간 (체크시간)
        /// </summary>
        [LidParam]
        public virtual DateTime AttendTime
        {
            get
            {
                return Common.Util.DateUtil.CheckDate(_AttendTime, true);
            }
            set
            {
                _AttendTime = Common.Util.DateUtil.CheckDate(value, true);
            }
        }
        public virtual DateTime _AttendTime { get; set; }
        /// <summary>
        /// 길드 출석 횟수
        /// </summary>
        [LidParam]
        public virtual byte AttendCount { get; set; }
        /// <summary>
        /// 길드회의 참가 명단
        /// </summary>
        public virtual List<GuildUserInfoDTO> MeetingPlayer { get; set; }
        /// <summary>
        /// 길드출석 명단
        /// </summary>
        public virtual List<GuildUserInfoDTO> AttendPlayer { get; set; }

        public virtual Dictionary<long, GuildUserInfo> MemberDic { get; set; }              // 보호(외부에 공개해선 안됨)
        public virtual Dictionary<long, GuildUserInfo> ReqMemberDic { get; set; }           // 보호(외부에 공개해선 안됨)
        public virtual Dictionary<long, long> LeaveMemberTickDic { get; set; }              // 보호(외부에 공개해선 안됨)

        public virtual int recomRowIdx { get; set; }

        [LidParam]
        public virtual string MasterName
        {
            get
            {
                // Rereads MemberDic on every get: when the master is a loaded member, that
                // member's name replaces the stored value, otherwise the last assigned name is
                // returned.
                if (MemberDic.ContainsKey(MasterId)) { _MasterNameStr = MemberDic[MasterId].PlayerName; }
                return _MasterNameStr;
            }
            set { _MasterNameStr = value; }
        }

        [LidParam]
        public virtual int MemberCnt
        {
            get
            {
                // An empty MemberDic falls back to the assigned count, so a count received without
                // the member list still shows; once members are loaded, their count overwrites it.
                if (MemberDic.Count > 0) { _MemberCnt = MemberDic.Count; }
                return _MemberCnt;
            }
            set { _MemberCnt = value; }
        }

        private string _MasterNameStr;
        private int _MemberCnt;

        /// <summary>
        /// 길드 가입 여부를 확인하는 함수
        /// </summary>
        /// <returns>
        /// true  : 길드원, 
        /// false : 길드원 X
        /// </returns>
        public virtual bool IsGuildMember(long myId)
        {
            if (MemberDic.ContainsKey(myId)) { return true; }
            else { return false; }
        }

        /// <summary>
        /// 길드 가입신청 여부를 확인하는 함수
        /// </summary>
        /// <returns>
        /// true  : 길드 가입신청한 길드, 
        /// false : 길드원 신청 X
        /// </returns>
        public virtual bool IsReqJoin(long myId)
        {
            if (ReqMemberDic.ContainsKey(myId)) { return true; }
            else { return false; }
        }

        /// <summary>
        /// 길드 가입신청인원 full 여부를 확인하는 함수
        /// </summary>
        /// <returns>
        /// true  : 길드 가입신청인원 full : 가입신청 불가능,
        /// false : 길드 가입신청인원 not full : 가입신청 가능
        /// </returns>
        public virtual bool IsReqMemberFull()
        {
            // Only more than 50 counts as full: with exactly 50 pending requests this still
            // returns false and another request is accepted.
            if (ReqMemberDic.Count > 50) { return true; }
            else { return false; }
        }

        /// <summary>
        /// 길드회의 출석 상태를 확인하는 함수
        /// </summary>
        /// <returns>
        /// -1 : 길드원 외 (회의참여 불가)
        /// 0  : 길드원 : 회의참여 가능
        /// 1  : 길드원 - 출석 완료
        /// </returns>
        public virtual int GetStateJoinMeeting(long myId)
        {
            if (MemberDic.ContainsKey(myId))
            {
                // A member has attended only when their MeetingTime equals the guild's check time
                // exactly; moving the guild's MeetingTime puts every member back to 0.
                if (MemberDic[myId].MeetingTime == MeetingTime) { return 1; }
                else { return 0; }
            }
            else { return -1; }
        }

        public virtual void AddMeetingPlayer(GuildUserInfo guildUserInfo)
        {
            // Stores a snapshot, so later changes to the member are not reflected, and adding the
            // same member twice gives two entries.
            MeetingPlayer.Add(guildUserInfo.MakeGuildUserInfoDTO());
        }

        public virtual void ClearMeetingPlayer()
        {
            // Assigns a new list rather than clearing, so anyone holding the old list keeps its
            // entries.
            MeetingPlayer = new List<GuildUserInfoDTO>();
        }

        public virtual void AddAttendPlayer(GuildUserInfo guildUserInfo)
        {
            AttendPlayer.Add(guildUserInfo.MakeGuildUserInfoDTO());
        }

        public virtual void ClearAttendPlayer()
        {
            AttendPlayer = new List<GuildUserInfoDTO>();
        }

        /// <summary>
        /// 길드 출석 상태를 확인하는 함수
        /// </summary>
        /// <returns>
        /// -1 : 길드원 외 (출석 불가)
        /// 0  : 길드원 : 출석 가능
        /// 1  : 길드원 - 출석 완료
        /// </returns>
        public virtual int GetStateAttend(long myId)
        {
            if (MemberDic.ContainsKey(myId))
            {
                // Same exact-equality rule as the meeting check, comparing the member's AttendTime
                // with the guild's.
                if (MemberDic[myId].AttendTime == AttendTime) { return 1; }
                else { return 0; }
            }
            else { return -1; }
        }
    }
}
