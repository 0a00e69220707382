// Stands in for the Facebook Unity SDK's AccessToken, which the result interfaces in src/Facebook
// name. No Facebook account is here, so no token is ever made.
namespace Facebook.Unity
{
    public class AccessToken
    {
    }
}
