namespace ArenaSystem
{
    /// <summary>
    /// 아레나 관련 에러코드
    /// </summary>
    public enum ArenaErrorCode
    {
        /// <summary>
        /// Ok is 0 and LockAttackToMe to MaxPlayCount take 1 to 5; no member has 6, since Expired
        /// is pinned at 7.
        /// </summary>
        Ok = 0,

        /// <summary>
        /// 공격 잠금
        /// </summary>
        LockAttackToMe,
        
        /// <summary>
        /// 다른 사람한테 잠겨있음
        /// </summary>
        LockAttackToYou,
        
        /// <summary>
        /// 서버 Lock이 풀림(나한테 잠겨 있었는데 풀림)
        /// </summary>
        NotLockedForMe,

        /// <summary>
        /// 쿨타임중
        /// </summary>
        CoolTime,

        /// <summary>
        /// 최대 잠금 수
        /// </summary>
        MaxPlayCount,

        // 세션 키 만료
        Expired = 7,

        // 영웅수가 3미만일때
        InvalidHeroCount = 8,

        // 같은 영웅을 등록했을 때
        DuplicateLocNo = 9,

        // 전투승리후 랭커가 바뀌었을때
        RankChanged = 10,

        // 보상 받을 수 있는지
        NotRanked = 20,

        //이미 보상을 받았다
        AlreadyRewarded = 21,

        /// <summary>
        /// InvalidArenaType is 22; DBError (102), InitRestart (104) and None (125) share their
        /// numbers with FriendErrorCode and ArenaStoryErrorCode.
        /// </summary>
        InvalidArenaType = 22,
        
        // DB Error
        DBError = 102,

        // Arena 서버는 초기화중 
        InitRestart = 104,

        /// <summary>
        /// 에러과 없다.....
        /// </summary>
        None = 125,
    }

    /// <summary>
    /// 아레나에서 사용하는 로그의 종류
    /// </summary>
    public enum ArenaLogType : byte
    {
        /// <summary>
        /// 감옥 전투 시작로그
        /// </summary>
        StartArena,

        /// <summary>
        /// 감옥 전투 승리
        /// </summary>
        ClearArena,

        /// <summary>
        /// 감옥 전투 패배
        /// </summary>
        FailArena
    }

    /// <summary>
    /// Byte-backed, with En 0 and Ko 1, the same order as eLanguage.
    /// </summary>
    public enum ArenaLang : byte
    {
        En,
        Ko,
    }
}
