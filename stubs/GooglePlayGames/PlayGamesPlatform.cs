// Stand-in for the Play Games plugin (GooglePlayGames, .BasicApi, .BasicApi.SavedGame), a sign-in
// service and a game's server. Sign-in takes the user named by the PLAY_GAMES_USER setting (no
// setting: the sign-in fails). Leaderboard scores and achievements are kept for the run and
// printed by the UIs; saved games are files in the folder named by PLAY_GAMES_SAVE_DIR, one folder
// per user, so they outlive a run as the server's would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource { ReadCacheOrNetwork }

	public class PlayGamesClientConfiguration
	{
		public class Builder
		{
			/// <summary>
			/// Each option is ignored in this stub, and Build returns an empty configuration,
			/// whereas the plugin's builder records every option.
			/// </summary>
			public Builder EnableSavedGames() => this;
			public Builder AddOauthScope(string scope) => this;
			public Builder RequestServerAuthCode(bool forceRefresh) => this;
			public PlayGamesClientConfiguration Build() => new PlayGamesClientConfiguration();
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	/// <summary>
	/// The plugin also has TimeoutError, InternalError and BadInputError, which this stub never
	/// reports.
	/// </summary>
	public enum SavedGameRequestStatus { Success, AuthenticationError }

	public enum SelectUIStatus { SavedGameSelected, UserClosedUI, AuthenticationError }

	public enum ConflictResolutionStrategy { UseLongestPlaytime }

	public interface ISavedGameMetadata
	{
		string Filename { get; }
	}

	public class SavedGameMetadataUpdate
	{
		public class Builder
		{
			public SavedGameMetadataUpdate Build() => new SavedGameMetadataUpdate();
		}
	}

	public interface ISavedGameClient
	{
		void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback);
		void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
			Action<SavedGameRequestStatus, ISavedGameMetadata> callback);
		void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
			Action<SelectUIStatus, ISavedGameMetadata> callback);
	}
}

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		static PlayGamesPlatform instance;
		static readonly HashSet<string> issuedAuthCodes = new HashSet<string>();

		readonly Dictionary<string, long> leaderboards = new Dictionary<string, long>();
		readonly Dictionary<string, double> achievements = new Dictionary<string, double>();
		string signedInUser, serverAuthCode;

		public static PlayGamesPlatform Instance => instance ?? (instance = new PlayGamesPlatform());

		public static bool DebugLogEnabled { get; set; }

		/// <summary>
		/// The configuration is discarded in this stub; the plugin builds its client from it, for
		/// example enabling saved games.
		/// </summary>
		public static void InitializeInstance(PlayGamesClientConfiguration configuration)
		{
		}

		/// <summary>Makes Play Games the social platform that Social calls.</summary>
		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		internal static void Reset()
		{
			instance = null;
			issuedAuthCodes.Clear();
		}

		/// <summary>A login server takes each code that sign-in issued, once.</summary>
		internal static bool RedeemServerAuthCode(string code) => code != null && issuedAuthCodes.Remove(code);

		public ILocalUser localUser => this;

		public bool authenticated => signedInUser != null;

		public string userName => signedInUser ?? string.Empty;

		public bool IsAuthenticated() => authenticated;

		public void Authenticate(Action<bool> callback)
		{
			string user = Environment.GetEnvironmentVariable("PLAY_GAMES_USER");
			if (!string.IsNullOrEmpty(user))
			{
				signedInUser = user;
				serverAuthCode = Guid.NewGuid().ToString("N");
				issuedAuthCodes.Add(serverAuthCode);
			}
			callback(authenticated);
		}

		public void SignOut()
		{
			signedInUser = serverAuthCode = null;
		}

		/// <summary>The code that the last sign-in issued; null while nobody is signed in.</summary>
		public string GetServerAuthCode() => serverAuthCode;

		/// <summary>A leaderboard keeps the best score reported to it.</summary>
		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (authenticated)
			{
				leaderboards[board] = Math.Max(score, leaderboards.TryGetValue(board, out long best) ? best : long.MinValue);
			}
			callback(authenticated);
		}

		/// <summary>Progress of 100 or more unlocks the achievement; progress never goes back.</summary>
		public void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			if (authenticated)
			{
				achievements[achievementID] = Math.Max(progress, achievements.TryGetValue(achievementID, out double old) ? old : 0d);
			}
			callback(authenticated);
		}

		public void IncrementAchievement(string achievementID, int steps, Action<bool> callback)
		{
			if (authenticated)
			{
				// Here steps simply add up, and 100 counts as unlocked. In the plugin, each
				// incremental achievement unlocks at its own step total.
				achievements[achievementID] = (achievements.TryGetValue(achievementID, out double old) ? old : 0d) + steps;
			}
			callback(authenticated);
		}

		public void ShowLeaderboardUI()
		{
			ShowUI("Leaderboards", leaderboards.Select(board => board.Key + ": " + board.Value));
		}

		public void ShowAchievementsUI()
		{
			ShowUI("Achievements", achievements.Select(a => a.Key + ": " + (a.Value >= 100d ? "unlocked" : a.Value + " steps")));
		}

		void ShowUI(string title, IEnumerable<string> lines)
		{
			Console.WriteLine(authenticated ? title + " of " + signedInUser + ":" : title + ": not signed in");
			foreach (string line in authenticated ? lines : Enumerable.Empty<string>())
			{
				Console.WriteLine("  " + line);
			}
		}

		public ISavedGameClient SavedGame => new SavedGameFiles(this);

		class SavedGameFiles : ISavedGameClient
		{
			readonly PlayGamesPlatform platform;

			public SavedGameFiles(PlayGamesPlatform platform)
			{
				this.platform = platform;
			}

			/// <summary>The signed-in user's folder under PLAY_GAMES_SAVE_DIR (by default play-games-saves in the temp folder).</summary>
			string Folder
			{
				get
				{
					string root = Environment.GetEnvironmentVariable("PLAY_GAMES_SAVE_DIR");
					return Path.Combine(string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "play-games-saves") : root, platform.signedInUser);
				}
			}

			/// <summary>Opening creates an empty save when there is none of that name.</summary>
			public void OpenWithAutomaticConflictResolution(string filename, DataSource source, ConflictResolutionStrategy resolutionStrategy,
				Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				if (!platform.authenticated)
				{
					callback(SavedGameRequestStatus.AuthenticationError, null);
					return;
				}
				string path = Path.Combine(Folder, filename);
				Directory.CreateDirectory(Path.GetDirectoryName(path));
				if (!File.Exists(path))
				{
					File.WriteAllBytes(path, new byte[0]);
				}
				callback(SavedGameRequestStatus.Success, new Metadata(filename));
			}

			public void ReadBinaryData(ISavedGameMetadata metadata, Action<SavedGameRequestStatus, byte[]> completedCallback)
			{
				if (!platform.authenticated)
				{
					completedCallback(SavedGameRequestStatus.AuthenticationError, null);
					return;
				}
				completedCallback(SavedGameRequestStatus.Success, File.ReadAllBytes(Path.Combine(Folder, metadata.Filename)));
			}

			public void CommitUpdate(ISavedGameMetadata metadata, SavedGameMetadataUpdate updateForMetadata, byte[] updatedBinaryData,
				Action<SavedGameRequestStatus, ISavedGameMetadata> callback)
			{
				if (!platform.authenticated)
				{
					callback(SavedGameRequestStatus.AuthenticationError, null);
					return;
				}
				File.WriteAllBytes(Path.Combine(Folder, metadata.Filename), updatedBinaryData);
				callback(SavedGameRequestStatus.Success, metadata);
			}

			/// <summary>Lists the user's saves by name and picks the first; with none, the picker closes.</summary>
			public void ShowSelectSavedGameUI(string uiTitle, uint maxDisplayedSavedGames, bool showCreateSaveUI, bool showDeleteSaveUI,
				Action<SelectUIStatus, ISavedGameMetadata> callback)
			{
				if (!platform.authenticated)
				{
					callback(SelectUIStatus.AuthenticationError, null);
					return;
				}
				string[] saves = Directory.Exists(Folder)
					? Directory.GetFiles(Folder).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal).Take((int)maxDisplayedSavedGames).ToArray()
					: new string[0];
				Console.WriteLine(uiTitle + ": " + string.Join(", ", saves));
				if (saves.Length == 0)
				{
					callback(SelectUIStatus.UserClosedUI, null);
				}
				else
				{
					callback(SelectUIStatus.SavedGameSelected, new Metadata(saves[0]));
				}
			}
		}

		class Metadata : ISavedGameMetadata
		{
			public Metadata(string filename)
			{
				Filename = filename;
			}

			public string Filename { get; }
		}
	}
}
