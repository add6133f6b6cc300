// Stand-in for the Google Play games service types that the interfaces in src/GooglePlayGames and
// src/Com name: empty types, so those interfaces compile. No games service runs here.
namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration { }

    public enum CommonStatusCodes
    {
        Success
    }

    public class PlayerStats { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }

    public class TokenClient { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class GoogleApiClient { }

    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class PlayerStats { }

    public class Stats_LoadPlayerStatsResultObject { }
}
