/*
 * Delegate with no parameters and no return value, for a plain callback.
 */
namespace Facebook.Unity
{
    public delegate void InitDelegate();
}
