// Stands in for the Facebook Unity SDK's IFacebookCallbackHandler, the base that
// src/Facebook/Unity/Mobile/IMobileFacebookCallbackHandler extends; nothing calls its members.
namespace Facebook.Unity
{
    public interface IFacebookCallbackHandler
    {
    }
}
