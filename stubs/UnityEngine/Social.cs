// Stand-in for Unity's social API (UnityEngine.Social and UnityEngine.SocialPlatforms). Until a
// platform is activated (Play Games' Activate), nobody is signed in and every report fails.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		string userName { get; }
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform
	{
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievementID, double progress, Action<bool> callback);
		void ShowAchievementsUI();
	}
}

namespace UnityEngine
{
	public static class Social
	{
		static ISocialPlatform active;

		public static ISocialPlatform Active
		{
			get => active ?? (active = new NobodySignedIn());
			set => active = value;
		}

		public static ILocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);

		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);

		public static void ShowAchievementsUI() => Active.ShowAchievementsUI();

		class NobodySignedIn : ISocialPlatform, ILocalUser
		{
			public ILocalUser localUser => this;
			public bool authenticated => false;
			public string userName => string.Empty;
			/// <summary>
			/// Authentication always fails in this stub, while Unity's default local platform signs
			/// in a local user and reports success.
			/// </summary>
			public void Authenticate(Action<bool> callback) => callback(false);
			public void ReportScore(long score, string board, Action<bool> callback) => callback(false);
			public void ReportProgress(string achievementID, double progress, Action<bool> callback) => callback(false);
			public void ShowAchievementsUI() => Debug.Log("No social platform is active.");
		}
	}
}
