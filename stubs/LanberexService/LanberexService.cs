// Stands in for the Lanberex sign-in SDK: Google, Facebook, Kakao and guest sign-in, Google Play
// achievements and leaderboards, local notifications and sharing. No Google, Facebook or Kakao
// account and no Google Play services are here, so those sign-ins fail and their calls do
// nothing. The guest account is kept on this device: its id is made here once and kept in the
// service's own store (for the run; not the game's PlayerPrefs, which the game clears itself),
// and a guest who has not signed out is signed in again by AutoSignIn.
using System;
using System.Collections;

public static class LanberexService
{
	// The order is the game's eUserType, which the server is sent as the user type.
	public enum AuthType
	{
		None,
		Google,
		Facebook,
		Guest,
		Kakao,
	}

	// the service's own store on the device
	private static AuthType s_SavedAuthType = AuthType.None;
	private static string s_GuestId = string.Empty;

	private static AuthType s_CurrentAuthType = AuthType.None;
	private static string s_CurrentPlayerUniqueId = string.Empty;

	public static AuthType CurrentAuthType { get { return s_CurrentAuthType; } }

	public static string CurrentPlayerUniqueId { get { return s_CurrentPlayerUniqueId; } }

	// A guest has no third-party profile, so no name and no third-party id.
	public static string CurrentPlayerName { get { return string.Empty; } }

	public static string CurrentThirdPartyId { get { return string.Empty; } }

	public static bool GooglePlayServiceAvailable { get { return false; } }

	public static void SignIn(AuthType type, Action<bool> callback)
	{
		if (type != AuthType.Guest)
		{
			callback(false);
			return;
		}

		SignInGuest();
		callback(true);
	}

	public static IEnumerator AutoSignIn(Action<AuthType> callback)
	{
		if (s_SavedAuthType == AuthType.Guest)
		{
			SignInGuest();
		}

		callback(s_CurrentAuthType);
		yield break;
	}

	// The guest id stays on the device after a sign-out, so the same guest comes back.
	public static void SignOut()
	{
		s_CurrentAuthType = AuthType.None;
		s_CurrentPlayerUniqueId = string.Empty;
		s_SavedAuthType = AuthType.None;
	}

	// The server names a new user; a guest keeps that id for the next sign-in.
	public static void ChangeCurrentPlayerUniqueId(string uniqueId)
	{
		s_CurrentPlayerUniqueId = uniqueId;

		if (s_CurrentAuthType == AuthType.Guest)
			s_GuestId = uniqueId;
	}

	static void SignInGuest()
	{
		if (string.IsNullOrEmpty(s_GuestId))
			s_GuestId = Guid.NewGuid().ToString("N");

		s_CurrentAuthType = AuthType.Guest;
		s_CurrentPlayerUniqueId = s_GuestId;
		s_SavedAuthType = AuthType.Guest;
	}

	// No Kakao account is linked here, so there is nothing to unlink.
	public static IEnumerator Kakao_Unlink()
	{
		yield break;
	}

	public static void Google_UnlockAchievement(string achievementId, Action<bool> callback = null)
	{
		if (callback != null)
			callback(false);
	}

	public static void Google_PostScore(string leaderboardId, long score, Action<bool> callback)
	{
		if (callback != null)
			callback(false);
	}

	// No Google Play UI opens here.
	public static void Google_ShowAchievementUI(Action onClosed)
	{
	}

	public static void Google_ShowLeaderboardUI(Action onClosed)
	{
	}

	// No device notifications or share sheet here.
	public static void SendNotification(int id, string title, string subTitle, string message, int afterSeconds)
	{
	}

	public static void SendClearNotification(int id)
	{
	}

	public static void SendAllClearNotification()
	{
	}

	public static void SendGeneralShare()
	{
	}
}
