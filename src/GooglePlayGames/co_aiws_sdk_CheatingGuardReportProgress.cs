/*
 * A progress-report delegate taking an id, a double and a bool callback, and a token client for
 * email, access token and id token.
 */
using System;

namespace GooglePlayGames
{
    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);

	internal interface TokenClient
	{
		string GetEmail();
		
		string GetAccessToken();
		
		void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		void SetRationale(string rationale);
	}
}
