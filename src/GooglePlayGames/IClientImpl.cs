/*
 * Lists the platform hooks the Play Games client relies on: building a PlatformConfiguration,
 * creating a TokenClient and fetching player stats. Being internal, it can only be implemented or
 * used inside its own assembly.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    /// <summary>
    /// Interface that encapsulates the native client implementation. This allows us to
    /// the basic form of the requests the native client makes and allows us
    /// to adjust parameters and such without changing the interface that our calling
    /// code uses.
    /// </summary>
    internal interface IClientImpl
    {
        GooglePlayGames.Native.PInvoke.PlatformConfiguration CreatePlatformConfiguration();
        /// <summary>
        /// apiClient is a raw native pointer, and the stats arrive through the callback with a
        /// status code, not as a return value.
        /// </summary>
        void GetPlayerStats(IntPtr apiClient, Action<CommonStatusCodes, PlayGamesLocalUser.PlayerStats> callback);
        TokenClient CreateTokenClient();
    }
}
