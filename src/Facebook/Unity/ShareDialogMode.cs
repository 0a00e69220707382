/*
 * Four dialog modes numbered from 0: AUTOMATIC, NATIVE, WEB, FEED.
 */
namespace Facebook.Unity
{
    public enum ShareDialogMode
    {
        AUTOMATIC,
        NATIVE,
        WEB,
        FEED
    }
}
