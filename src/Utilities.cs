/*
 * Returns false only when Unity reports the network as not reachable.
 */
using UnityEngine;

public static class Utilities
{
	public static bool CheckIfInternetConnection()
	{
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			return false;
		}

		return true;
	}
}
