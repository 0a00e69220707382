namespace ArenaSystem
{
    /// <summary>
    /// 아레나 관련 에러코드
    /// </summary>
    public enum ArenaStoryErrorCode
    {
        /// <summary>
        /// Keeps ArenaErrorCode's numbers for the shared names: 8, 9, 102, 104 and 125.
        /// </summary>
        Ok = 0,

        // 영웅수가 3미만일때
        InvalidHeroCount = 8,

        // 같은 영웅을 등록했을 때
        DuplicateLocNo = 9,

        // DB Error
        DBError = 102,

        // Arena 서버는 초기화중 
        InitRestart = 104,

        /// <summary>
        /// 에러과 없다.....
        /// </summary>
        None = 125,
    }
}
