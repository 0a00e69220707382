namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Provides a mechanism to deliver the result of an operation to a callback function.
	/// </summary>
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// Called when the Result is ready.
		/// </summary>
		void onResult(R arg_Result_1);
	}
}
