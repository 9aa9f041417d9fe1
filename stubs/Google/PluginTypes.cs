// Stand-ins for types of the Google Play services and Google Mobile Ads plugins that the plugin
// interfaces in src/ name. Nothing calls them; they only let those interfaces compile.
using System;

namespace Google.Developers
{
	// The interfaces only name this namespace; a type keeps it in the assembly.
	class NamespaceMarker
	{
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status
	{
	}

	public class PendingResult<R>
	{
	}

	public class GoogleApiClient
	{
	}
}

namespace Com.Google.Android.Gms.Games.Stats
{
	public class Stats_LoadPlayerStatsResultObject
	{
	}
}

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class CustomNativeEventArgs : EventArgs
	{
	}
}
