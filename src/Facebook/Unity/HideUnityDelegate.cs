/*
 * Callback that receives a single bool, isUnityShown, and returns nothing.
 */
namespace Facebook.Unity
{
    public delegate void HideUnityDelegate(bool isUnityShown);
}
