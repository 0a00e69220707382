/*
 * Static Java call wrapper: one generic overload returns a value, the other takes arguments.
 */
namespace Facebook.Unity.Mobile.Android
{
    internal interface IAndroidJavaClass
    {
        T CallStatic<T>(string methodName);

        void CallStatic(string methodName, params object[] args);
    }
}
