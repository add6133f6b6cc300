/*
 * Internal platform hooks build a PlatformConfiguration from client settings, create a token
 * client, fetch player stats through a status-and-stats callback, and set popup gravity;
 * ReportProgress types progress reporting for an id.
 */
using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration(PlayGamesClientConfiguration clientConfig);

        TokenClient CreateTokenClient(bool reset);

        void GetPlayerStats(IntPtr apiClientPtr, Action<CommonStatusCodes, PlayerStats> callback);

        void SetGravityForPopups(IntPtr apiClient, Gravity gravity);
    }

    internal delegate void ReportProgress(string id, double progress, Action<bool> callback);
}
