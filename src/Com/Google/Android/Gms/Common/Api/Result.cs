namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Google API results that can be consumed by a {@link ResultCallback}.
	/// </summary>
	public interface Result
	{
		/// <summary>The status returned by the operation.</summary>
		Status getStatus();
	}
}
