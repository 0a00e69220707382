// Stands in for the Kakao SDK's KakaoService. No Kakao account is signed in here, so there is no
// access token.
public class KakaoService
{
	public static readonly KakaoService instance = new KakaoService();

	public string GetAccessToken()
	{
		return string.Empty;
	}
}
