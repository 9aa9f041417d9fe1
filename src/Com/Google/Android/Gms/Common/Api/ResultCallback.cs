using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>A callback to be notified of the completion of a ApiClient invokation.</summary>
	public interface ResultCallback<R> where R : Result
	{
		/// <summary>
		/// The constraint R : Result lets onResult call getStatus() on any result.
		/// </summary>
		void onResult(R arg_Result_1);
	}
}
