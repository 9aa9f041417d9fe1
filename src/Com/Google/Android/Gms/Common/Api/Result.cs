/*
 * Result types expose the status of a completed API call.
 */
using Google.Developers;
using UnityEngine;

namespace Com.Google.Android.Gms.Common.Api
{
	public interface Result
	{
		Status getStatus();
	}
}
