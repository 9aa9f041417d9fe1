using Google.Developers;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>The Result of a Stats.loadPlayerStats request</summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		/// Result adds getStatus(), so each load carries both its status and the stats.
		/// </summary>
		PlayerStats getPlayerStats();
	}
}
