namespace PostSystem
{
	/// <summary>
	/// 우편 결과 코드, read by EpicTales.PostErrorCheck from an sbyte. The numbers are the ones its
	/// log lines give (Expired_Post 125, No_Item to Not_Get_Post_Item 4 to 12, Error_Post_Info 99);
	/// the guild mail codes follow at 13 to 17.
	/// </summary>
	public enum PostRetCode_E
	{
		Ret_Success = 0,
		No_Item = 4,
		No_Post = 5,
		No_Post_Info = 6,
		Expired_Post_Term = 7,
		Full_Item_Max = 8,
		Already_Get_Post = 9,
		Cash_Limit_Info_Fail = 10,
		Raw_Item_Get_Fail = 11,
		Not_Get_Post_Item = 12,
		Overlap_Guild_Post_Name = 13,
		Overlap_Guild_Invite_Name = 14,
		Over_Refuse_Invite_Guild = 15,
		Ignore_Guild = 16,
		May_Not_Join_Guild = 17,
		Error_Post_Info = 99,
		Expired_Post = 125,
	}
}
