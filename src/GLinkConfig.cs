/// <summary>
/// Compile-time constants: a login client id, its secret, and an integer cafe id.
/// </summary>
static class GLinkConfig
{
    //KEY
    public const string NaverLoginClientId = "YOUR_NAVER_LOGIN_CLIENT_ID";
    public const string NaverLoginClientSecret = "YOUR_NAVER_LOGIN_CLIENT_SECRET";
    public const int CafeId = 0;
}
