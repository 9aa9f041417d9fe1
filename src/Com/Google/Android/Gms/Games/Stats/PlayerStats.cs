using Google.Developers;
using UnityEngine;

namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Several float getters here return NaN when data is lacking. Test them with float.IsNaN,
	/// because NaN compares unequal to every value, itself included, and spreads silently through
	/// any sum or average. The integer counts cover the past 90 days, so a value of zero can simply
	/// mean no recent play.
	/// </summary>
	public interface PlayerStats
	{
		///<summary> 
		///Gets the player's average session length. Will return Float.NaN if the player has had
		///less than 3 sessions in the past 90 days.
		///@return The average length of the player's five most recent sessions
		///</summary>
		float getAverageSessionLength();

		///<summary> 
		///Gets the probability that this player will not return to the game in the next
		///one day. Will return Float.NaN for brand new player without any data.
		///@return Probability that this player will not return to the game in the next one
		///day
		///</summary>
		float getChurnProbability();

		///<summary> 
		///Gets the number of calendar days since the local player last played this game as
		///of when the snapshot was retrieved.
		///</summary>
		int getDaysSinceLastPlayed();

		///<summary> 
		///Gets the total number of purchases this player has made in the past 90 days.
		///</summary>
		int getNumberOfPurchases();

		///<summary> 
		///Gets the total number of sessions the player has had in the past 90 days.
		///</summary>
		int getNumberOfSessions();

		///<summary> 
		///Gets the player's Session Percentile. The value indicates a player's session
		///count relative to other players in the game in the same category. Normalized to
		///range between 0 and 1. Will return Float.NaN if the player has had less than 3
		///sessions in the past 90 days.
		///</summary>
		///<return>Percentile of the player's session count. Will return Float.NaN if the
		///player has had less than 3 sessions in the past 90 days.
		///</return>
		float getSessionPercentile();

		///<summary> 
		///Gets the player's Spend Percentile. The value indicates a player's likelihood
		///to spend money .Normalized to range between 0 and 1. Will return Float.NaN if
		///the player has had less than 3 sessions in the past 90 days.
		///@return Percentile of the player count vs. other players. Will return
		///Float.NaN if the player has had less than 3 sessions in the past 90 days.
		///</summary>
		float getSpendPercentile();

		///<summary> 
		///Gets the probability that the player will spend money on an in-app purchase or
		///game item in the next one day. Will return Float.NaN for brand new player
		///without any data.
		///@return Probability that the player will make an in-app purchase or an item
		///</summary>
		float getSpendProbability();
		/// <summary>
		/// Apply the same float.IsNaN check to these floats before comparing or summing them.
		/// </summary>
		float getHighSpenderProbability();
		float getTotalSpendNext28Days();
	}
}
