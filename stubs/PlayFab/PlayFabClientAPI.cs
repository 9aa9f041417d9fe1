// Stand-in for the PlayFab client SDK (PlayFab, PlayFab.ClientModels), a game's server: a login
// takes a Play Games server auth code that sign-in issued, once; user data is kept for the run.
using System;
using System.Collections.Generic;
using PlayFab.ClientModels;

namespace PlayFab.ClientModels
{
	public enum UserDataPermission { Private, Public }

	public class LoginWithGoogleAccountRequest
	{
		public string TitleId;
		public string ServerAuthCode;
		public bool? CreateAccount;
	}

	public class LoginResult
	{
		public string PlayFabId;
	}

	public class UpdateUserDataRequest
	{
		public Dictionary<string, string> Data;
		public UserDataPermission? Permission;
	}

	public class UpdateUserDataResult
	{
	}
}

namespace PlayFab
{
	public static class PlayFabSettings
	{
		public static string TitleId;
	}

	public class PlayFabError
	{
		public string ErrorMessage;

		public string GenerateErrorReport() => ErrorMessage;
	}

	public static class PlayFabClientAPI
	{
		static string playFabId;

		/// <summary>The player's data as this run's uploads left it.</summary>
		public static readonly Dictionary<string, string> UserData = new Dictionary<string, string>();

		internal static void Reset()
		{
			playFabId = null;
			UserData.Clear();
		}

		public static bool IsClientLoggedIn() => playFabId != null;

		/// <summary>
		/// Here the callbacks run before this returns, and TitleId and CreateAccount are ignored.
		/// The PlayFab SDK answers later, over the network.
		/// </summary>
		public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!GooglePlayGames.PlayGamesPlatform.RedeemServerAuthCode(request.ServerAuthCode))
			{
				errorCallback(new PlayFabError { ErrorMessage = "InvalidGoogleToken: the server auth code was not issued or was used already." });
				return;
			}
			playFabId = Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();
			resultCallback(new LoginResult { PlayFabId = playFabId });
		}

		public static void UpdateUserData(UpdateUserDataRequest request, Action<UpdateUserDataResult> resultCallback, Action<PlayFabError> errorCallback)
		{
			if (!IsClientLoggedIn())
			{
				errorCallback(new PlayFabError { ErrorMessage = "NotAuthenticated: log in first." });
				return;
			}
			foreach (KeyValuePair<string, string> pair in request.Data)
			{
				UserData[pair.Key] = pair.Value;
			}
			resultCallback(new UpdateUserDataResult());
		}
	}
}
