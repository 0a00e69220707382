namespace LeagueSystem
{
	/// <summary>
	/// 리그 관련 에러코드
	/// </summary>
	public enum LeagueErrorCode
	{
		// 황금섬 일일 갱신
		dailyRefresh = (int)ErrorCode.GoldenIslandRefresh,
	}
}
