using Google.Developers;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// The static entry point to Stats related Api features.
	/// </summary>
	public interface Stats
	{
		/// <summary>Retrieve the local player's stats.</summary>
		/// <param name="arg_GoogleApiClient_1">Api client to use.</param>
		/// <param name="arg_bool_2">
		/// If true this method will never return cached data, but instead will always fetch
		/// fresh data from the server.
		///
		/// Use this flag with caution as it can consume a large amount of network and device
		/// resources. This method is only available in condition that the player has logged in
		/// in the last 30 days.
		/// </param>
		/// <returns>A Task yielding a LoadPlayerStatsResult on success.</returns>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
