// Stands in for the Google Play services binding's Status, which
// src/Com/Google/Android/Gms/Common/Api/Result names; no Play services run here.
namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}
}
