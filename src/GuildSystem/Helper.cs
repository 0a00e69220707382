namespace GuildSystem
{
    public static class Helper
    {
        /// <summary>
        /// 길드 출석 상태, as Guild.GetStateAttend returns it: -1 길드원 외, 0 출석 가능, 1 출석 완료.
        /// </summary>
        public static class AddictionAttendState
        {
            // 출석 가능 (아직 출석하지 않음)
            public const int Off = 0;
        }
    }
}
