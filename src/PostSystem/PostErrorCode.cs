namespace PostSystem
{
	/// <summary>
	/// 우편 관련 에러코드. The post requests answer with the same numbers that EpicTales.PostErrorCheck
	/// reads as PostRetCode_E.
	/// </summary>
	public enum PostErrorCode
	{
		Ok = (int)PostRetCode_E.Ret_Success,

		// 없는 우편
		NotExist = (int)PostRetCode_E.No_Post,

		// 이미 받은 우편
		AlreadyTaken = (int)PostRetCode_E.Already_Get_Post,
	}
}
